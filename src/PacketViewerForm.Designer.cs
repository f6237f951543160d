namespace RenroLor.Building.BriteVo
{
    partial class PacketViewerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PacketViewerForm));
            this.btnExit = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.gb = new System.Windows.Forms.GroupBox();
            this.chkTx = new System.Windows.Forms.CheckBox();
            this.chkRx = new System.Windows.Forms.CheckBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.lvPacket = new System.Windows.Forms.ListView();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colRxTx = new System.Windows.Forms.ColumnHeader();
            this.colData0 = new System.Windows.Forms.ColumnHeader();
            this.colData1 = new System.Windows.Forms.ColumnHeader();
            this.colData2 = new System.Windows.Forms.ColumnHeader();
            this.colData3 = new System.Windows.Forms.ColumnHeader();
            this.colData4 = new System.Windows.Forms.ColumnHeader();
            this.colData5 = new System.Windows.Forms.ColumnHeader();
            this.colData6 = new System.Windows.Forms.ColumnHeader();
            this.colData7 = new System.Windows.Forms.ColumnHeader();
            this.colData8 = new System.Windows.Forms.ColumnHeader();
            this.colData9 = new System.Windows.Forms.ColumnHeader();
            this.colData10 = new System.Windows.Forms.ColumnHeader();
            this.colData11 = new System.Windows.Forms.ColumnHeader();
            this.colData12 = new System.Windows.Forms.ColumnHeader();
            this.colData13 = new System.Windows.Forms.ColumnHeader();
            this.colComm = new System.Windows.Forms.ColumnHeader();
            this.gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(705, 311);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "닫기";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Location = new System.Drawing.Point(624, 311);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "지우기";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // gb
            // 
            this.gb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gb.Controls.Add(this.chkTx);
            this.gb.Controls.Add(this.chkRx);
            this.gb.Location = new System.Drawing.Point(12, 299);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(110, 38);
            this.gb.TabIndex = 3;
            this.gb.TabStop = false;
            // 
            // chkTx
            // 
            this.chkTx.AutoSize = true;
            this.chkTx.Checked = true;
            this.chkTx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTx.Location = new System.Drawing.Point(62, 16);
            this.chkTx.Name = "chkTx";
            this.chkTx.Size = new System.Drawing.Size(39, 16);
            this.chkTx.TabIndex = 1;
            this.chkTx.Text = "Tx";
            this.chkTx.UseVisualStyleBackColor = true;
            this.chkTx.CheckedChanged += new System.EventHandler(this.chkTx_CheckedChanged);
            // 
            // chkRx
            // 
            this.chkRx.AutoSize = true;
            this.chkRx.Checked = true;
            this.chkRx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRx.Location = new System.Drawing.Point(16, 16);
            this.chkRx.Name = "chkRx";
            this.chkRx.Size = new System.Drawing.Size(39, 16);
            this.chkRx.TabIndex = 0;
            this.chkRx.Text = "Rx";
            this.chkRx.UseVisualStyleBackColor = true;
            this.chkRx.CheckedChanged += new System.EventHandler(this.chkRx_CheckedChanged);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStart.ForeColor = System.Drawing.Color.Red;
            this.btnStart.Location = new System.Drawing.Point(131, 311);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = "정지";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lvPacket
            // 
            this.lvPacket.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPacket.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTime,
            this.colRxTx,
            this.colData0,
            this.colData1,
            this.colData2,
            this.colData3,
            this.colData4,
            this.colData5,
            this.colData6,
            this.colData7,
            this.colData8,
            this.colData9,
            this.colData10,
            this.colData11,
            this.colData12,
            this.colData13,
            this.colComm});
            this.lvPacket.GridLines = true;
            this.lvPacket.Location = new System.Drawing.Point(12, 12);
            this.lvPacket.Name = "lvPacket";
            this.lvPacket.Size = new System.Drawing.Size(770, 281);
            this.lvPacket.TabIndex = 5;
            this.lvPacket.UseCompatibleStateImageBehavior = false;
            this.lvPacket.View = System.Windows.Forms.View.Details;
            // 
            // colTime
            // 
            this.colTime.Text = "Time";
            this.colTime.Width = 150;
            // 
            // colRxTx
            // 
            this.colRxTx.Text = "Rx/Tx";
            this.colRxTx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colRxTx.Width = 52;
            // 
            // colData0
            // 
            this.colData0.Text = "D0";
            this.colData0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData0.Width = 35;
            // 
            // colData1
            // 
            this.colData1.Text = "D1";
            this.colData1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData1.Width = 35;
            // 
            // colData2
            // 
            this.colData2.Text = "D2";
            this.colData2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData2.Width = 35;
            // 
            // colData3
            // 
            this.colData3.Text = "D3";
            this.colData3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData3.Width = 35;
            // 
            // colData4
            // 
            this.colData4.Text = "D4";
            this.colData4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData4.Width = 35;
            // 
            // colData5
            // 
            this.colData5.Text = "D5";
            this.colData5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData5.Width = 35;
            // 
            // colData6
            // 
            this.colData6.Text = "D6";
            this.colData6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData6.Width = 35;
            // 
            // colData7
            // 
            this.colData7.Text = "D7";
            this.colData7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData7.Width = 35;
            // 
            // colData8
            // 
            this.colData8.Text = "D8";
            this.colData8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData8.Width = 35;
            // 
            // colData9
            // 
            this.colData9.Text = "D9";
            this.colData9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData9.Width = 35;
            // 
            // colData10
            // 
            this.colData10.Text = "D10";
            this.colData10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData10.Width = 35;
            // 
            // colData11
            // 
            this.colData11.Text = "D11";
            this.colData11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData11.Width = 35;
            // 
            // colData12
            // 
            this.colData12.Text = "D12";
            this.colData12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData12.Width = 35;
            // 
            // colData13
            // 
            this.colData13.Text = "D13";
            this.colData13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colData13.Width = 35;
            // 
            // colComm
            // 
            this.colComm.Text = "COM";
            this.colComm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colComm.Width = 55;
            // 
            // PacketViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 346);
            this.Controls.Add(this.lvPacket);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.gb);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnExit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PacketViewerForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BriteVo Packet Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PacketViewerForm_FormClosing);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.GroupBox gb;
        private System.Windows.Forms.CheckBox chkTx;
        private System.Windows.Forms.CheckBox chkRx;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ListView lvPacket;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.ColumnHeader colRxTx;
        private System.Windows.Forms.ColumnHeader colData0;
        private System.Windows.Forms.ColumnHeader colData1;
        private System.Windows.Forms.ColumnHeader colData2;
        private System.Windows.Forms.ColumnHeader colData3;
        private System.Windows.Forms.ColumnHeader colData4;
        private System.Windows.Forms.ColumnHeader colData5;
        private System.Windows.Forms.ColumnHeader colData6;
        private System.Windows.Forms.ColumnHeader colData7;
        private System.Windows.Forms.ColumnHeader colData8;
        private System.Windows.Forms.ColumnHeader colData9;
        private System.Windows.Forms.ColumnHeader colData10;
        private System.Windows.Forms.ColumnHeader colData11;
        private System.Windows.Forms.ColumnHeader colData12;
        private System.Windows.Forms.ColumnHeader colData13;
        private System.Windows.Forms.ColumnHeader colComm;
    }
}
