/*
 * Asks for a password and compares it with viewer_password from the config file. On a match it
 * closes and asks its owner to open the packet viewer. Otherwise it shows an error, clears the box
 * and refocuses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenroLor.Building.BriteVo.common;

namespace RenroLor.Building.BriteVo
{
	/// <summary>
	/// 패킷 감시 창을 열기 전에 비밀번호를 묻는다. 설정 파일(server/info/viewer_password)의 값과
	/// 같으면 주 화면의 ShowPacketViewerForm 으로 감시 창을 열고 닫힌다.
	/// </summary>
	public class PasswordForm : Form
	{
		private const String ERROR_WRONG_PASSWORD = "비밀번호가 맞지 않습니다.";

		private Label lblPassword;
		private TextBox txtPassword;
		private Label lblMessage;
		private Button btnOK;
		private Button btnCancel;

		public PasswordForm()
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string password = Config.getInstance().GetText("server", "info", "viewer_password");

			// GetText returns null when the setting is missing, so Equals is false and every entry
			// is rejected.
			if (txtPassword.Text.Length > 0 && txtPassword.Text.Equals(password))
			{
				// Owner must be a BriteVoForm, so this form has to be shown with that owner set.
				Close();
				((BriteVoForm)Owner).ShowPacketViewerForm();
			}
			else
			{
				lblMessage.Text = ERROR_WRONG_PASSWORD;
				txtPassword.Text = "";
				txtPassword.Focus();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblPassword = new Label();
			txtPassword = new TextBox();
			lblMessage = new Label();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			// 
			// lblPassword
			// 
			lblPassword.AutoSize = true;
			lblPassword.Location = new Point(12, 18);
			lblPassword.Name = "lblPassword";
			lblPassword.Size = new Size(53, 12);
			lblPassword.TabIndex = 0;
			lblPassword.Text = "비밀번호";
			// 
			// txtPassword
			// 
			txtPassword.Location = new Point(73, 14);
			txtPassword.Name = "txtPassword";
			txtPassword.PasswordChar = '*';
			txtPassword.Size = new Size(160, 21);
			txtPassword.TabIndex = 1;
			// 
			// lblMessage
			// 
			lblMessage.ForeColor = Color.Red;
			lblMessage.Location = new Point(12, 45);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new Size(221, 12);
			lblMessage.TabIndex = 2;
			// 
			// btnOK
			// 
			btnOK.Cursor = Cursors.Hand;
			btnOK.Location = new Point(77, 68);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 3;
			btnOK.Text = "확인";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.Cursor = Cursors.Hand;
			btnCancel.Location = new Point(158, 68);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 4;
			btnCancel.Text = "취소";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// PasswordForm
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(245, 103);
			Controls.Add(lblPassword);
			Controls.Add(txtPassword);
			Controls.Add(lblMessage);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PasswordForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "패킷 감시";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
