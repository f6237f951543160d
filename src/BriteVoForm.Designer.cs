namespace RenroLor.Building.BriteVo
{
    partial class BriteVoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BriteVoForm));
            this.mnsMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.roomNameEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPacketViewer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.stsMain = new System.Windows.Forms.StatusStrip();
            this.tsslInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.pcbCI = new System.Windows.Forms.PictureBox();
            this.gbControl = new System.Windows.Forms.GroupBox();
            this.gbAllPower = new System.Windows.Forms.GroupBox();
            this.btnAllOff = new System.Windows.Forms.Button();
            this.btnAllOn = new System.Windows.Forms.Button();
            this.gbAllLock = new System.Windows.Forms.GroupBox();
            this.btnAllLock = new System.Windows.Forms.Button();
            this.btnAllUnlock = new System.Windows.Forms.Button();
            this.gbAllHeat = new System.Windows.Forms.GroupBox();
            this.lblTempSet = new System.Windows.Forms.Label();
            this.lblDummy = new System.Windows.Forms.Label();
            this.btnAllStop = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnAllHeat = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblScrollBarProxy = new System.Windows.Forms.Label();
            this.lblReferencePoint = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.mnsMain.SuspendLayout();
            this.stsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbCI)).BeginInit();
            this.gbControl.SuspendLayout();
            this.gbAllPower.SuspendLayout();
            this.gbAllLock.SuspendLayout();
            this.gbAllHeat.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnsMain
            // 
            this.mnsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiCommunication,
            this.tsmiHelp});
            this.mnsMain.Location = new System.Drawing.Point(3, 0);
            this.mnsMain.Name = "mnsMain";
            this.mnsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mnsMain.Size = new System.Drawing.Size(1029, 24);
            this.mnsMain.TabIndex = 4;
            this.mnsMain.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.roomNameEditToolStripMenuItem,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(58, 20);
            this.tsmiFile.Text = "파일(&F)";
            // 
            // roomNameEditToolStripMenuItem
            // 
            this.roomNameEditToolStripMenuItem.Name = "roomNameEditToolStripMenuItem";
            this.roomNameEditToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.roomNameEditToolStripMenuItem.Text = "각방 이름 수정";
            this.roomNameEditToolStripMenuItem.Click += new System.EventHandler(this.roomNameEditToolStripMenuItem_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(156, 22);
            this.tsmiExit.Text = "종료(&X)";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiCommunication
            // 
            this.tsmiCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiConnect,
            this.tsmiDisconnect,
            this.tsmiPacketViewer});
            this.tsmiCommunication.Name = "tsmiCommunication";
            this.tsmiCommunication.Size = new System.Drawing.Size(71, 20);
            this.tsmiCommunication.Text = "컨버터(&T)";
            // 
            // tsmiConnect
            // 
            this.tsmiConnect.Name = "tsmiConnect";
            this.tsmiConnect.Size = new System.Drawing.Size(174, 22);
            this.tsmiConnect.Text = "연결관리(&C)...";
            this.tsmiConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // tsmiDisconnect
            // 
            this.tsmiDisconnect.Name = "tsmiDisconnect";
            this.tsmiDisconnect.Size = new System.Drawing.Size(174, 22);
            this.tsmiDisconnect.Text = "모든 연결 끊기(&D)";
            this.tsmiDisconnect.Click += new System.EventHandler(this.tsmiDisconnect_Click);
            // 
            // tsmiPacketViewer
            // 
            this.tsmiPacketViewer.Name = "tsmiPacketViewer";
            this.tsmiPacketViewer.Size = new System.Drawing.Size(174, 22);
            this.tsmiPacketViewer.Text = "패킷 감시(&P)...";
            this.tsmiPacketViewer.Click += new System.EventHandler(this.tsmiPacketViewer_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUpdate,
            this.toolStripSeparator1,
            this.tsmiAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(71, 20);
            this.tsmiHelp.Text = "도움말(&H)";
            // 
            // tsmiUpdate
            // 
            this.tsmiUpdate.Name = "tsmiUpdate";
            this.tsmiUpdate.Size = new System.Drawing.Size(170, 22);
            this.tsmiUpdate.Text = "업데이트 확인(&U)";
            this.tsmiUpdate.Click += new System.EventHandler(this.tsmiUpdate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(170, 22);
            this.tsmiAbout.Text = "BriteVo 정보(&A)";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // stsMain
            // 
            this.stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslInfo});
            this.stsMain.Location = new System.Drawing.Point(3, 712);
            this.stsMain.Name = "stsMain";
            this.stsMain.Size = new System.Drawing.Size(1029, 22);
            this.stsMain.TabIndex = 5;
            // 
            // tsslInfo
            // 
            this.tsslInfo.Name = "tsslInfo";
            this.tsslInfo.Size = new System.Drawing.Size(122, 17);
            this.tsslInfo.Text = "toolStripStatusLabel1";
            // 
            // pcbCI
            // 
            this.pcbCI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pcbCI.BackColor = System.Drawing.Color.White;
            this.pcbCI.Image = global::RenroLor.Building.BriteVo.Properties.Resources.ci;
            this.pcbCI.Location = new System.Drawing.Point(5, 650);
            this.pcbCI.Name = "pcbCI";
            this.pcbCI.Size = new System.Drawing.Size(114, 30);
            this.pcbCI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pcbCI.TabIndex = 102;
            this.pcbCI.TabStop = false;
            // 
            // gbControl
            // 
            this.gbControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbControl.BackColor = System.Drawing.SystemColors.Control;
            this.gbControl.Controls.Add(this.gbAllPower);
            this.gbControl.Controls.Add(this.gbAllLock);
            this.gbControl.Controls.Add(this.gbAllHeat);
            this.gbControl.Location = new System.Drawing.Point(5, 44);
            this.gbControl.Name = "gbControl";
            this.gbControl.Size = new System.Drawing.Size(115, 627);
            this.gbControl.TabIndex = 101;
            this.gbControl.TabStop = false;
            // 
            // gbAllPower
            // 
            this.gbAllPower.Controls.Add(this.btnAllOff);
            this.gbAllPower.Controls.Add(this.btnAllOn);
            this.gbAllPower.ForeColor = System.Drawing.Color.Black;
            this.gbAllPower.Location = new System.Drawing.Point(8, 21);
            this.gbAllPower.Name = "gbAllPower";
            this.gbAllPower.Size = new System.Drawing.Size(100, 83);
            this.gbAllPower.TabIndex = 12;
            this.gbAllPower.TabStop = false;
            this.gbAllPower.Text = "전체전원";
            // 
            // btnAllOff
            // 
            this.btnAllOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAllOff.ForeColor = System.Drawing.Color.Black;
            this.btnAllOff.Location = new System.Drawing.Point(15, 49);
            this.btnAllOff.Name = "btnAllOff";
            this.btnAllOff.Size = new System.Drawing.Size(70, 23);
            this.btnAllOff.TabIndex = 1;
            this.btnAllOff.Text = "OFF";
            this.btnAllOff.UseVisualStyleBackColor = true;
            this.btnAllOff.Click += new System.EventHandler(this.btnAllOff_Click);
            // 
            // btnAllOn
            // 
            this.btnAllOn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAllOn.ForeColor = System.Drawing.Color.Black;
            this.btnAllOn.Location = new System.Drawing.Point(15, 20);
            this.btnAllOn.Name = "btnAllOn";
            this.btnAllOn.Size = new System.Drawing.Size(70, 23);
            this.btnAllOn.TabIndex = 0;
            this.btnAllOn.Text = "ON";
            this.btnAllOn.UseVisualStyleBackColor = true;
            this.btnAllOn.Click += new System.EventHandler(this.btnAllOn_Click);
            // 
            // gbAllLock
            // 
            this.gbAllLock.Controls.Add(this.btnAllLock);
            this.gbAllLock.Controls.Add(this.btnAllUnlock);
            this.gbAllLock.ForeColor = System.Drawing.Color.Black;
            this.gbAllLock.Location = new System.Drawing.Point(8, 129);
            this.gbAllLock.Name = "gbAllLock";
            this.gbAllLock.Size = new System.Drawing.Size(100, 83);
            this.gbAllLock.TabIndex = 11;
            this.gbAllLock.TabStop = false;
            this.gbAllLock.Text = "전체잠금";
            // 
            // btnAllLock
            // 
            this.btnAllLock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAllLock.ForeColor = System.Drawing.Color.Black;
            this.btnAllLock.Location = new System.Drawing.Point(15, 20);
            this.btnAllLock.Name = "btnAllLock";
            this.btnAllLock.Size = new System.Drawing.Size(70, 23);
            this.btnAllLock.TabIndex = 9;
            this.btnAllLock.Text = "잠금";
            this.btnAllLock.UseVisualStyleBackColor = true;
            this.btnAllLock.Click += new System.EventHandler(this.btnAllLock_Click);
            // 
            // btnAllUnlock
            // 
            this.btnAllUnlock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAllUnlock.ForeColor = System.Drawing.Color.Black;
            this.btnAllUnlock.Location = new System.Drawing.Point(15, 49);
            this.btnAllUnlock.Name = "btnAllUnlock";
            this.btnAllUnlock.Size = new System.Drawing.Size(70, 23);
            this.btnAllUnlock.TabIndex = 10;
            this.btnAllUnlock.Text = "해제";
            this.btnAllUnlock.UseVisualStyleBackColor = true;
            this.btnAllUnlock.Click += new System.EventHandler(this.btnAllUnlock_Click);
            // 
            // gbAllHeat
            // 
            this.gbAllHeat.Controls.Add(this.lblTempSet);
            this.gbAllHeat.Controls.Add(this.lblDummy);
            this.gbAllHeat.Controls.Add(this.btnAllStop);
            this.gbAllHeat.Controls.Add(this.btnDown);
            this.gbAllHeat.Controls.Add(this.btnAllHeat);
            this.gbAllHeat.Controls.Add(this.btnUp);
            this.gbAllHeat.ForeColor = System.Drawing.Color.Black;
            this.gbAllHeat.Location = new System.Drawing.Point(8, 237);
            this.gbAllHeat.Name = "gbAllHeat";
            this.gbAllHeat.Size = new System.Drawing.Size(100, 86);
            this.gbAllHeat.TabIndex = 10;
            this.gbAllHeat.TabStop = false;
            this.gbAllHeat.Text = "전체난방";
            // 
            // lblTempSet
            // 
            this.lblTempSet.BackColor = System.Drawing.Color.White;
            this.lblTempSet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTempSet.Font = new System.Drawing.Font("굴림", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTempSet.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTempSet.Location = new System.Drawing.Point(14, 104);
            this.lblTempSet.Name = "lblTempSet";
            this.lblTempSet.Size = new System.Drawing.Size(48, 25);
            this.lblTempSet.TabIndex = 1;
            this.lblTempSet.Text = "10";
            this.lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDummy
            // 
            this.lblDummy.BackColor = System.Drawing.Color.Transparent;
            this.lblDummy.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblDummy.ForeColor = System.Drawing.Color.DimGray;
            this.lblDummy.Location = new System.Drawing.Point(12, 86);
            this.lblDummy.Name = "lblDummy";
            this.lblDummy.Size = new System.Drawing.Size(54, 11);
            this.lblDummy.TabIndex = 103;
            this.lblDummy.Text = "설정온도";
            // 
            // btnAllStop
            // 
            this.btnAllStop.ForeColor = System.Drawing.Color.Black;
            this.btnAllStop.Location = new System.Drawing.Point(15, 86);
            this.btnAllStop.Name = "btnAllStop";
            this.btnAllStop.Size = new System.Drawing.Size(70, 23);
            this.btnAllStop.TabIndex = 8;
            this.btnAllStop.Text = "외출";
            this.btnAllStop.UseVisualStyleBackColor = true;
            this.btnAllStop.Click += new System.EventHandler(this.btnAllStop_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.SystemColors.Control;
            this.btnDown.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnDown.ForeColor = System.Drawing.Color.Black;
            this.btnDown.Location = new System.Drawing.Point(67, 117);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 24);
            this.btnDown.TabIndex = 14;
            this.btnDown.Text = "-";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseDown);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseUp);
            // 
            // btnAllHeat
            // 
            this.btnAllHeat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAllHeat.ForeColor = System.Drawing.Color.Black;
            this.btnAllHeat.Location = new System.Drawing.Point(15, 23);
            this.btnAllHeat.Name = "btnAllHeat";
            this.btnAllHeat.Size = new System.Drawing.Size(70, 46);
            this.btnAllHeat.TabIndex = 7;
            this.btnAllHeat.Text = "난방";
            this.btnAllHeat.UseVisualStyleBackColor = true;
            this.btnAllHeat.Click += new System.EventHandler(this.btnAllHeat_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnUp.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnUp.ForeColor = System.Drawing.Color.Black;
            this.btnUp.Location = new System.Drawing.Point(67, 91);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 24);
            this.btnUp.TabIndex = 15;
            this.btnUp.Text = "+";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseDown);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseUp);
            // 
            // pnlLeft
            // 
            this.pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlLeft.Controls.Add(this.pcbCI);
            this.pnlLeft.Location = new System.Drawing.Point(1, 27);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(124, 688);
            this.pnlLeft.TabIndex = 6;
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.AutoScroll = true;
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMain.Controls.Add(this.lblScrollBarProxy);
            this.pnlMain.Controls.Add(this.lblReferencePoint);
            this.pnlMain.Location = new System.Drawing.Point(126, 27);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(908, 684);
            this.pnlMain.TabIndex = 7;
            // 
            // lblScrollBarProxy
            // 
            this.lblScrollBarProxy.BackColor = System.Drawing.SystemColors.Control;
            this.lblScrollBarProxy.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblScrollBarProxy.Location = new System.Drawing.Point(887, 0);
            this.lblScrollBarProxy.Name = "lblScrollBarProxy";
            this.lblScrollBarProxy.Size = new System.Drawing.Size(17, 680);
            this.lblScrollBarProxy.TabIndex = 1;
            // 
            // lblReferencePoint
            // 
            this.lblReferencePoint.Location = new System.Drawing.Point(1, 1);
            this.lblReferencePoint.Name = "lblReferencePoint";
            this.lblReferencePoint.Size = new System.Drawing.Size(0, 0);
            this.lblReferencePoint.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.YellowGreen;
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(7, 34);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(112, 8);
            this.lblStatus.TabIndex = 8;
            // 
            // BriteVoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1035, 734);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.gbControl);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.stsMain);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.mnsMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnsMain;
            this.Name = "BriteVoForm";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BriteVo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BriteVoForm_FormClosing);
            this.Load += new System.EventHandler(this.BriteVoForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BriteVoForm_KeyDown);
            this.Resize += new System.EventHandler(this.BriteVoForm_Resize);
            this.mnsMain.ResumeLayout(false);
            this.mnsMain.PerformLayout();
            this.stsMain.ResumeLayout(false);
            this.stsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbCI)).EndInit();
            this.gbControl.ResumeLayout(false);
            this.gbAllPower.ResumeLayout(false);
            this.gbAllLock.ResumeLayout(false);
            this.gbAllHeat.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnsMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiCommunication;
        private System.Windows.Forms.ToolStripMenuItem tsmiConnect;
        private System.Windows.Forms.ToolStripMenuItem tsmiDisconnect;
        private System.Windows.Forms.ToolStripMenuItem tsmiPacketViewer;
        private System.Windows.Forms.StatusStrip stsMain;
        private System.Windows.Forms.Button btnAllHeat;
        private System.Windows.Forms.Button btnAllStop;
        private System.Windows.Forms.GroupBox gbAllHeat;
        private System.Windows.Forms.GroupBox gbAllLock;
        private System.Windows.Forms.Button btnAllLock;
        private System.Windows.Forms.Button btnAllUnlock;
        private System.Windows.Forms.GroupBox gbControl;
        private System.Windows.Forms.ToolStripStatusLabel tsslInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PictureBox pcbCI;
        private System.Windows.Forms.Label lblTempSet;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblDummy;
        private System.Windows.Forms.GroupBox gbAllPower;
        private System.Windows.Forms.Button btnAllOff;
        private System.Windows.Forms.Button btnAllOn;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblReferencePoint;
        private System.Windows.Forms.Label lblScrollBarProxy;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ToolStripMenuItem roomNameEditToolStripMenuItem;
    }
}
