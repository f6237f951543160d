/*
 * Edits per-room display names kept in a tab-separated text file beside the program, cached in one
 * static dictionary keyed by group*256+room. The file is read once, on the first lookup. Each save
 * or delete updates the cache and rewrites the whole file. Changing either number box refills the
 * name box from that lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RenroLor.Building.BriteVo
{
	/// <summary>
	/// 각방(그룹, 호실)에 보일 이름을 붙이거나 지운다. 이름은 프로그램 옆의 roomname.txt 에
	/// "그룹 TAB 호실 TAB 이름" 한 줄씩 저장되고, 각방 패널은 다음 상태 수신 때 RoomControl.RoomNo 가
	/// 만든 이름(예: 305호) 대신 저장된 이름을 보인다.
	/// </summary>
	public class RoomNameEditForm : Form
	{
		public const string ROOM_NAME_FILE = "roomname.txt";

		/// <summary>
		/// Null until first use. It is shared by every instance and by GetRoomName callers, and
		/// both paths lock on the type before touching it.
		/// </summary>
		private static Dictionary<int, string> roomNames = null;

		private Label lblGroup;
		private NumericUpDown nudGroup;
		private Label lblRoom;
		private NumericUpDown nudRoom;
		private Label lblName;
		private TextBox txtName;
		private Button btnSave;
		private Button btnDelete;
		private Button btnClose;

		public RoomNameEditForm()
		{
			InitializeComponent();
			ShowRoomName();
		}

		private static string RoomNameFile()
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ROOM_NAME_FILE);
		}

		private static Dictionary<int, string> RoomNames()
		{
			if (roomNames == null)
			{
				Dictionary<int, string> names = new Dictionary<int, string>();
				if (File.Exists(RoomNameFile()))
				{
					foreach (string line in File.ReadAllLines(RoomNameFile(), Encoding.UTF8))
					{
						string[] item = line.Split('\t');
						if (item.Length == 3)
						{
							// The key packs group and room into one int: group 3, room 5 gives
							// 3*256+5 = 773. Lines without exactly three fields are skipped, a
							// later duplicate overwrites an earlier one, and a non-numeric number
							// makes Int32.Parse throw.
							names[Int32.Parse(item[0]) * 256 + Int32.Parse(item[1])] = item[2];
						}
					}
				}
				roomNames = names;
			}
			return roomNames;
		}

		/// <summary>
		/// 저장된 각방 이름, 없으면 null
		/// </summary>
		public static string GetRoomName(byte groupNo, byte roomNo)
		{
			// The lock keeps a lookup from another thread off the dictionary while SaveRoomName
			// changes it.
			lock (typeof(RoomNameEditForm))
			{
				string name;
				return RoomNames().TryGetValue(groupNo * 256 + roomNo, out name) ? name : null;
			}
		}

		/// <summary>
		/// 이름을 저장한다. 빈 이름은 저장된 이름을 지운다.
		/// </summary>
		private static void SaveRoomName(byte groupNo, byte roomNo, string name)
		{
			lock (typeof(RoomNameEditForm))
			{
				Dictionary<int, string> names = RoomNames();
				if (name.Length > 0)
				{
					names[groupNo * 256 + roomNo] = name;
				}
				else
				{
					names.Remove(groupNo * 256 + roomNo);
				}

				List<string> lines = new List<string>();
				foreach (KeyValuePair<int, string> entry in names)
				{
					// Splits the key back apart: 773 / 256 = 3 and 773 % 256 = 5. Line order
					// follows the dictionary's enumeration order.
					lines.Add((entry.Key / 256) + "\t" + (entry.Key % 256) + "\t" + entry.Value);
				}
				File.WriteAllLines(RoomNameFile(), lines.ToArray(), Encoding.UTF8);
			}
		}

		/// <summary>
		/// 상자에 보이는 번호(최소, 최대값 안으로). Mono 의 NumericUpDown.Value 는 처음 입력한
		/// 번호를 받지 않으므로 Value 대신 보이는 글자를 읽는다.
		/// </summary>
		private static byte ShownNumber(NumericUpDown box)
		{
			decimal number;
			Decimal.TryParse(box.Text, out number);
			// Unparsable text leaves number at 0, which is then clamped. For example, room text
			// "abc" becomes the room minimum of 1.
			return (byte)Math.Max(box.Minimum, Math.Min(box.Maximum, number));
		}

		private void ShowRoomName()
		{
			// Rooms with no stored name show an empty box instead of null.
			txtName.Text = GetRoomName(ShownNumber(nudGroup), ShownNumber(nudRoom)) ?? "";
		}

		private void nudRoomNo_TextChanged(object sender, EventArgs e)
		{
			ShowRoomName();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Tabs become spaces because a tab would add fields to the stored line, and the line
			// would then be skipped on reload. A whitespace-only name trims to empty and deletes
			// the entry.
			SaveRoomName(ShownNumber(nudGroup), ShownNumber(nudRoom), txtName.Text.Trim().Replace("\t", " "));
			ShowRoomName();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			SaveRoomName(ShownNumber(nudGroup), ShownNumber(nudRoom), "");
			ShowRoomName();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblGroup = new Label();
			nudGroup = new NumericUpDown();
			lblRoom = new Label();
			nudRoom = new NumericUpDown();
			lblName = new Label();
			txtName = new TextBox();
			btnSave = new Button();
			btnDelete = new Button();
			btnClose = new Button();
			((System.ComponentModel.ISupportInitialize)(nudGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(nudRoom)).BeginInit();
			SuspendLayout();
			// 
			// lblGroup
			// 
			lblGroup.AutoSize = true;
			lblGroup.Location = new Point(12, 17);
			lblGroup.Name = "lblGroup";
			lblGroup.Size = new Size(29, 12);
			lblGroup.TabIndex = 0;
			lblGroup.Text = "그룹";
			// 
			// nudGroup
			// 
			nudGroup.Location = new Point(50, 13);
			nudGroup.Maximum = new decimal(new int[] { BriteVoConstants.MAX_COUNT_GROUP - 1, 0, 0, 0 });
			nudGroup.Name = "nudGroup";
			nudGroup.Size = new Size(60, 21);
			nudGroup.TabIndex = 1;
			nudGroup.TextChanged += new EventHandler(nudRoomNo_TextChanged);
			// 
			// lblRoom
			// 
			lblRoom.AutoSize = true;
			lblRoom.Location = new Point(126, 17);
			lblRoom.Name = "lblRoom";
			lblRoom.Size = new Size(29, 12);
			lblRoom.TabIndex = 2;
			lblRoom.Text = "호실";
			// 
			// nudRoom
			// 
			nudRoom.Location = new Point(164, 13);
			nudRoom.Maximum = new decimal(new int[] { BriteVoConstants.MAX_COUNT_ROOM - 1, 0, 0, 0 });
			nudRoom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			nudRoom.Name = "nudRoom";
			nudRoom.Size = new Size(60, 21);
			nudRoom.TabIndex = 3;
			nudRoom.Value = new decimal(new int[] { 1, 0, 0, 0 });
			nudRoom.TextChanged += new EventHandler(nudRoomNo_TextChanged);
			// 
			// lblName
			// 
			lblName.AutoSize = true;
			lblName.Location = new Point(12, 50);
			lblName.Name = "lblName";
			lblName.Size = new Size(29, 12);
			lblName.TabIndex = 4;
			lblName.Text = "이름";
			// 
			// txtName
			// 
			txtName.Location = new Point(50, 46);
			txtName.MaxLength = 20;
			txtName.Name = "txtName";
			txtName.Size = new Size(174, 21);
			txtName.TabIndex = 5;
			// 
			// btnSave
			// 
			btnSave.Cursor = Cursors.Hand;
			btnSave.Location = new Point(12, 82);
			btnSave.Name = "btnSave";
			btnSave.Size = new Size(66, 23);
			btnSave.TabIndex = 6;
			btnSave.Text = "저장";
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += new EventHandler(btnSave_Click);
			// 
			// btnDelete
			// 
			btnDelete.Cursor = Cursors.Hand;
			btnDelete.Location = new Point(85, 82);
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new Size(66, 23);
			btnDelete.TabIndex = 7;
			btnDelete.Text = "지우기";
			btnDelete.UseVisualStyleBackColor = true;
			btnDelete.Click += new EventHandler(btnDelete_Click);
			// 
			// btnClose
			// 
			btnClose.Cursor = Cursors.Hand;
			btnClose.Location = new Point(158, 82);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(66, 23);
			btnClose.TabIndex = 8;
			btnClose.Text = "닫기";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			// 
			// RoomNameEditForm
			// 
			AcceptButton = btnSave;
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new Size(236, 117);
			Controls.Add(lblGroup);
			Controls.Add(nudGroup);
			Controls.Add(lblRoom);
			Controls.Add(nudRoom);
			Controls.Add(lblName);
			Controls.Add(txtName);
			Controls.Add(btnSave);
			Controls.Add(btnDelete);
			Controls.Add(btnClose);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RoomNameEditForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "각방 이름 수정";
			((System.ComponentModel.ISupportInitialize)(nudGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(nudRoom)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
