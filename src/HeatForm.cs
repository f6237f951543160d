/*
 * Lets the user step a set temperature up and down with + and -, always clamped to the current
 * heat type's range. On send, it passes the group number and temperature to the open main form's
 * SendTempControl and closes. Callers set GroupNo and HeatType, and optionally a title, before
 * showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenroLor.Building.BriteVo
{
	/// <summary>
	/// 그룹(또는 전체 그룹 0x80)의 설정온도를 골라 보내는 난방 창. 설정온도는 난방 타입의 범위
	/// (1: 10~40, 2: 30~60) 안에서만 바뀐다.
	/// </summary>
	public class HeatForm : Form
	{
		private byte groupNo;
		/// <summary>
		/// These defaults pair the room heat type with the room minimum, so the shown value is in
		/// range before any caller sets HeatType.
		/// </summary>
		private byte heatType = BriteVoConstants.HEAT_TYPE_TEMP;
		private byte tempSet = BriteVoConstants.TEMP_ROOM_MIN;

		private Label lblTitle;
		private Label lblDummy;
		private Label lblTempSet;
		private Button btnUp;
		private Button btnDown;
		private Button btnHeat;
		private Button btnClose;

		public HeatForm()
		{
			InitializeComponent();
			lblTempSet.Text = tempSet.ToString();
		}

		public byte GroupNo
		{
			get { return groupNo; }
			set { groupNo = value; }
		}

		/// <summary>
		/// 난방 타입이 바뀌면 설정온도를 그 범위 안으로 옮긴다.
		/// </summary>
		public byte HeatType
		{
			get { return heatType; }
			set
			{
				heatType = value;
				// A step of 0 only re-clamps the current value into the new type's range and
				// refreshes the label.
				ChangeTempSet(0);
			}
		}

		public void SetTitle(string title)
		{
			lblTitle.Text = title;
		}

		private void ChangeTempSet(int step)
		{
			// Any heat type other than water uses the room range.
			int min = (heatType == BriteVoConstants.HEAT_TYPE_WATER) ? BriteVoConstants.TEMP_WATER_MIN : BriteVoConstants.TEMP_ROOM_MIN;
			int max = (heatType == BriteVoConstants.HEAT_TYPE_WATER) ? BriteVoConstants.TEMP_WATER_MAX : BriteVoConstants.TEMP_ROOM_MAX;

			// The sum is computed as an int, so a step cannot wrap the byte before clamping. For
			// example, at the maximum, +1 gives max+1, which Math.Min brings back to max.
			tempSet = (byte)Math.Min(max, Math.Max(min, tempSet + step));
			lblTempSet.Text = tempSet.ToString();
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			ChangeTempSet(1);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			ChangeTempSet(-1);
		}

		/// <summary>
		/// 그룹 제어패널에서 열려도 주 화면(BriteVoForm)을 찾아 그 화면의 SendTempControl 로 보낸다.
		/// </summary>
		private void btnHeat_Click(object sender, EventArgs e)
		{
			// If no BriteVoForm is open, nothing is sent, but the form still closes.
			foreach (Form form in Application.OpenForms)
			{
				if (form is BriteVoForm)
				{
					((BriteVoForm)form).SendTempControl(groupNo, Byte.MaxValue, tempSet);
					break;
				}
			}
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblTitle = new Label();
			lblDummy = new Label();
			lblTempSet = new Label();
			btnUp = new Button();
			btnDown = new Button();
			btnHeat = new Button();
			btnClose = new Button();
			SuspendLayout();
			// 
			// lblTitle
			// 
			lblTitle.Font = new Font("굴림", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
			lblTitle.Location = new Point(12, 12);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(196, 20);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "난방";
			// 
			// lblDummy
			// 
			lblDummy.ForeColor = Color.DimGray;
			lblDummy.Location = new Point(12, 52);
			lblDummy.Name = "lblDummy";
			lblDummy.Size = new Size(60, 12);
			lblDummy.TabIndex = 1;
			lblDummy.Text = "설정온도";
			// 
			// lblTempSet
			// 
			lblTempSet.BackColor = Color.White;
			lblTempSet.BorderStyle = BorderStyle.Fixed3D;
			lblTempSet.Font = new Font("굴림", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
			lblTempSet.ForeColor = Color.OrangeRed;
			lblTempSet.Location = new Point(76, 42);
			lblTempSet.Name = "lblTempSet";
			lblTempSet.Size = new Size(50, 32);
			lblTempSet.TabIndex = 2;
			lblTempSet.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// btnUp
			// 
			btnUp.Font = new Font("굴림", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
			btnUp.Location = new Point(132, 36);
			btnUp.Name = "btnUp";
			btnUp.Size = new Size(24, 22);
			btnUp.TabIndex = 3;
			btnUp.Text = "+";
			btnUp.UseVisualStyleBackColor = true;
			btnUp.Click += new EventHandler(btnUp_Click);
			// 
			// btnDown
			// 
			btnDown.Font = new Font("굴림", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
			btnDown.Location = new Point(132, 60);
			btnDown.Name = "btnDown";
			btnDown.Size = new Size(24, 22);
			btnDown.TabIndex = 4;
			btnDown.Text = "-";
			btnDown.UseVisualStyleBackColor = true;
			btnDown.Click += new EventHandler(btnDown_Click);
			// 
			// btnHeat
			// 
			btnHeat.Cursor = Cursors.Hand;
			btnHeat.Location = new Point(52, 96);
			btnHeat.Name = "btnHeat";
			btnHeat.Size = new Size(75, 23);
			btnHeat.TabIndex = 5;
			btnHeat.Text = BriteVoConstants.BUTTON_TEXT_HEAT;
			btnHeat.UseVisualStyleBackColor = true;
			btnHeat.Click += new EventHandler(btnHeat_Click);
			// 
			// btnClose
			// 
			btnClose.Cursor = Cursors.Hand;
			btnClose.Location = new Point(133, 96);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 23);
			btnClose.TabIndex = 6;
			btnClose.Text = "닫기";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			// 
			// HeatForm
			// 
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new Size(220, 131);
			Controls.Add(lblTitle);
			Controls.Add(lblDummy);
			Controls.Add(lblTempSet);
			Controls.Add(btnUp);
			Controls.Add(btnDown);
			Controls.Add(btnHeat);
			Controls.Add(btnClose);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "HeatForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "난방 설정";
			ResumeLayout(false);
		}

		#endregion
	}
}
