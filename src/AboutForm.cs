/*
 * Shows the product name and version taken from this assembly's attributes in a fixed dialog that
 * the close button, Enter or Esc dismisses.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RenroLor.Building.BriteVo
{
	/// <summary>
	/// 제품 이름과 버전을 보인다.
	/// </summary>
	public class AboutForm : Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Button btnClose;

		public AboutForm()
		{
			InitializeComponent();

			Assembly assembly = typeof(AboutForm).Assembly;
			// This needs an AssemblyProduct attribute on the assembly. Without one,
			// GetCustomAttribute returns null and reading Product throws.
			lblProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
			lblVersion.Text = "버전 " + assembly.GetName().Version;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblProduct = new Label();
			lblVersion = new Label();
			btnClose = new Button();
			SuspendLayout();
			// 
			// lblProduct
			// 
			lblProduct.Font = new Font("굴림", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
			lblProduct.Location = new Point(12, 10);
			lblProduct.Name = "lblProduct";
			lblProduct.Size = new Size(216, 40);
			lblProduct.TabIndex = 0;
			// 
			// lblVersion
			// 
			lblVersion.Location = new Point(14, 53);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new Size(214, 12);
			lblVersion.TabIndex = 1;
			// 
			// btnClose
			// 
			btnClose.Cursor = Cursors.Hand;
			btnClose.Location = new Point(153, 78);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 23);
			btnClose.TabIndex = 2;
			btnClose.Text = "닫기";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			// 
			// AboutForm
			// 
			AcceptButton = btnClose;
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new Size(240, 113);
			Controls.Add(lblProduct);
			Controls.Add(lblVersion);
			Controls.Add(btnClose);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "BriteVo 정보";
			ResumeLayout(false);
		}

		#endregion
	}
}
