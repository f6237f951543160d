/*
 * Shows one room unit's state and turns front-desk clicks into commands for that unit. SetState
 * decodes the received status bytes into fields, and RefreshControl repaints every child control
 * from those fields. Power and lock clicks send at once and flip the local field. The + and -
 * buttons edit only the set-temperature label, repeating every 300 ms while held; on release they
 * start a one-shot 2-second timer whose SendTempControl sends the label value and copies it into
 * tempSet. While that timer is pending, RefreshControl leaves the normal display alone, so
 * incoming status does not overwrite the value being edited.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using RenroLor.Building.BriteVo.Properties;

namespace RenroLor.Building.BriteVo {
	public partial class RoomControl : UserControl {
		/// <summary>
		/// When true, MakeDummy has covered the panel and the Fake methods ignore calls.
		/// </summary>
		bool dummy;
		
		/// <summary>
		/// Display text built by the RoomNo setter from groupNo and roomNo.
		/// </summary>
		string roomName;		
		/// <summary>
		/// Together with roomNo and comPort, passed unchanged to every SendControl call to address
		/// this unit.
		/// </summary>
		byte groupNo;
		byte roomNo;
		object comPort;
		bool power;
		bool locked;
		bool error;
		byte temp;
		byte tempSet;
		bool heatState;
		bool goOut;
		/// <summary>
		/// Only 1 or 2 in the shown code. It picks the set-temperature range (10 to 40 for 1, 30 to
		/// 60 for 2) and the data byte of the temperature command.
		/// </summary>
		byte heatType; // 1:온수, 2:난방
		bool checkIn;
		/// <summary>
		/// Zeroed by Reset and by every SetState; the public property lets the owner read and
		/// advance it.
		/// </summary>
		int checksAfterLastRx;

		/// <summary>
		/// Must be assigned through ControlSender before any button is used, because every send
		/// goes through it.
		/// </summary>
		IKDesk controlSender;
		/// <summary>
		/// One-shot 2-second timer; while it is Enabled, a set-temperature edit is waiting to be
		/// sent.
		/// </summary>
		System.Timers.Timer controlTimer;
		/// <summary>
		/// Replaced by a new 300 ms repeating timer on every + or - press, and stopped on release.
		/// </summary>
		System.Timers.Timer tempUpDownTimer;

		/// <summary>
		/// components is disposed only when it was assigned and disposal is explicit; the send
		/// timer with every explicit disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			if (disposing) {
				controlTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		//
		// components는 출력창에서 Designer에 의해서 관리됩니다.
		//
		private void InitializeComponent() {
			this.lblTemp = new System.Windows.Forms.Label();
			this.lblTempSet = new System.Windows.Forms.Label();
			this.btnLock = new System.Windows.Forms.Button();
			this.pnlTemp = new System.Windows.Forms.Panel();
			this.pnlTempSet = new System.Windows.Forms.Panel();
			this.pcbLocked = new System.Windows.Forms.PictureBox();
			this.lblRoomName = new System.Windows.Forms.Label();
			this.lblCheckIn = new System.Windows.Forms.Label();
			this.btnPower = new System.Windows.Forms.Button();
			this.lblValve = new System.Windows.Forms.Label();
			this.pnlRoomName = new System.Windows.Forms.Panel();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.directorySearcher1 = new System.DirectoryServices.DirectorySearcher();
			this.lblTempTitle = new System.Windows.Forms.Label();
			this.lblTempSetTitle = new System.Windows.Forms.Label();
			this.pnlDummy = new System.Windows.Forms.Panel();
			this.lblDummy = new System.Windows.Forms.Label();
			this.lblTempSqure = new System.Windows.Forms.Label();
			this.lblTempSetSquare = new System.Windows.Forms.Label();
			this.gbDummy = new System.Windows.Forms.GroupBox();
			this.pnlTemp.SuspendLayout();
			this.pnlTempSet.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcbLocked)).BeginInit();
			this.pnlRoomName.SuspendLayout();
			this.pnlDummy.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTemp
			// 
			this.lblTemp.BackColor = System.Drawing.Color.Transparent;
			this.lblTemp.Font = new System.Drawing.Font("굴림", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblTemp.ForeColor = System.Drawing.Color.DimGray;
			this.lblTemp.Location = new System.Drawing.Point(-3, -1);
			this.lblTemp.Name = "lblTemp";
			this.lblTemp.Size = new System.Drawing.Size(54, 30);
			this.lblTemp.TabIndex = 1;
			this.lblTemp.Text = "68";
			this.lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTempSet
			// 
			this.lblTempSet.BackColor = System.Drawing.Color.Transparent;
			this.lblTempSet.Font = new System.Drawing.Font("굴림", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblTempSet.ForeColor = System.Drawing.Color.OrangeRed;
			this.lblTempSet.Location = new System.Drawing.Point(0, 5);
			this.lblTempSet.Name = "lblTempSet";
			this.lblTempSet.Size = new System.Drawing.Size(34, 20);
			this.lblTempSet.TabIndex = 10;
			this.lblTempSet.Text = "34";
			this.lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnLock
			// 
			this.btnLock.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnLock.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnLock.ForeColor = System.Drawing.Color.MediumBlue;
			this.btnLock.Location = new System.Drawing.Point(9, 74);
			this.btnLock.Name = "btnLock";
			this.btnLock.Size = new System.Drawing.Size(35, 23);
			this.btnLock.TabIndex = 12;
			this.btnLock.Text = "잠금";
			this.btnLock.UseVisualStyleBackColor = true;
			this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
			// 
			// pnlTemp
			// 
			this.pnlTemp.BackColor = System.Drawing.Color.White;
			this.pnlTemp.Controls.Add(this.lblTemp);
			this.pnlTemp.Location = new System.Drawing.Point(7, 40);
			this.pnlTemp.Name = "pnlTemp";
			this.pnlTemp.Size = new System.Drawing.Size(48, 30);
			this.pnlTemp.TabIndex = 13;
			// 
			// pnlTempSet
			// 
			this.pnlTempSet.BackColor = System.Drawing.Color.White;
			this.pnlTempSet.Controls.Add(this.lblTempSet);
			this.pnlTempSet.Location = new System.Drawing.Point(62, 40);
			this.pnlTempSet.Name = "pnlTempSet";
			this.pnlTempSet.Size = new System.Drawing.Size(32, 30);
			this.pnlTempSet.TabIndex = 14;
			// 
			// pcbLocked
			// 
			this.pcbLocked.BackColor = System.Drawing.Color.Transparent;
			this.pcbLocked.Image = global::RenroLor.Building.BriteVo.Properties.Resources.locked;
			this.pcbLocked.InitialImage = null;
			this.pcbLocked.Location = new System.Drawing.Point(3, 2);
			this.pcbLocked.Name = "pcbLocked";
			this.pcbLocked.Size = new System.Drawing.Size(16, 16);
			this.pcbLocked.TabIndex = 11;
			this.pcbLocked.TabStop = false;
			// 
			// lblRoomName
			// 
			this.lblRoomName.BackColor = System.Drawing.Color.Transparent;
			this.lblRoomName.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblRoomName.ForeColor = System.Drawing.Color.White;
			this.lblRoomName.Location = new System.Drawing.Point(33, 4);
			this.lblRoomName.Name = "lblRoomName";
			this.lblRoomName.Size = new System.Drawing.Size(54, 12);
			this.lblRoomName.TabIndex = 0;
			this.lblRoomName.Text = "8888호";
			this.lblRoomName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCheckIn
			// 
			this.lblCheckIn.BackColor = System.Drawing.Color.Transparent;
			this.lblCheckIn.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblCheckIn.ForeColor = System.Drawing.Color.White;
			this.lblCheckIn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCheckIn.Location = new System.Drawing.Point(84, 3);
			this.lblCheckIn.Name = "lblCheckIn";
			this.lblCheckIn.Size = new System.Drawing.Size(14, 14);
			this.lblCheckIn.TabIndex = 16;
			this.lblCheckIn.Text = "♥";
			this.lblCheckIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnPower
			// 
			this.btnPower.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPower.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnPower.ForeColor = System.Drawing.Color.MediumBlue;
			this.btnPower.Location = new System.Drawing.Point(80, 74);
			this.btnPower.Name = "btnPower";
			this.btnPower.Size = new System.Drawing.Size(35, 23);
			this.btnPower.TabIndex = 17;
			this.btnPower.Text = "전원";
			this.btnPower.UseVisualStyleBackColor = true;
			this.btnPower.Click += new System.EventHandler(this.btnPower_Click);
			// 
			// lblValve
			// 
			this.lblValve.BackColor = System.Drawing.Color.Red;
			this.lblValve.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblValve.ForeColor = System.Drawing.Color.Black;
			this.lblValve.Location = new System.Drawing.Point(104, 3);
			this.lblValve.Name = "lblValve";
			this.lblValve.Size = new System.Drawing.Size(7, 16);
			this.lblValve.TabIndex = 18;
			this.lblValve.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlRoomName
			// 
			this.pnlRoomName.BackColor = System.Drawing.Color.Orange;
			this.pnlRoomName.Controls.Add(this.lblCheckIn);
			this.pnlRoomName.Controls.Add(this.pcbLocked);
			this.pnlRoomName.Controls.Add(this.lblRoomName);
			this.pnlRoomName.Location = new System.Drawing.Point(3, 3);
			this.pnlRoomName.Name = "pnlRoomName";
			this.pnlRoomName.Size = new System.Drawing.Size(115, 20);
			this.pnlRoomName.TabIndex = 19;
			// 
			// btnUp
			// 
			this.btnUp.BackColor = System.Drawing.SystemColors.Control;
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnUp.ForeColor = System.Drawing.Color.Black;
			this.btnUp.Location = new System.Drawing.Point(98, 29);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(20, 20);
			this.btnUp.TabIndex = 3;
			this.btnUp.Text = "+";
			this.btnUp.UseVisualStyleBackColor = false;
			this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseDown);
			this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseUp);
			// 
			// btnDown
			// 
			this.btnDown.BackColor = System.Drawing.SystemColors.Control;
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnDown.ForeColor = System.Drawing.Color.Black;
			this.btnDown.Location = new System.Drawing.Point(98, 50);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(20, 20);
			this.btnDown.TabIndex = 2;
			this.btnDown.Text = "-";
			this.btnDown.UseVisualStyleBackColor = false;
			this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseDown);
			this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseUp);
			// 
			// directorySearcher1
			// 
			this.directorySearcher1.ClientTimeout = System.TimeSpan.Parse("-00:00:01");
			this.directorySearcher1.ServerPageTimeLimit = System.TimeSpan.Parse("-00:00:01");
			this.directorySearcher1.ServerTimeLimit = System.TimeSpan.Parse("-00:00:01");
			// 
			// lblTempTitle
			// 
			this.lblTempTitle.BackColor = System.Drawing.Color.DarkGray;
			this.lblTempTitle.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblTempTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblTempTitle.Location = new System.Drawing.Point(7, 27);
			this.lblTempTitle.Name = "lblTempTitle";
			this.lblTempTitle.Size = new System.Drawing.Size(50, 12);
			this.lblTempTitle.TabIndex = 11;
			this.lblTempTitle.Text = "현재온도";
			this.lblTempTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTempSetTitle
			// 
			this.lblTempSetTitle.BackColor = System.Drawing.Color.DarkGray;
			this.lblTempSetTitle.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblTempSetTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblTempSetTitle.Location = new System.Drawing.Point(65, 27);
			this.lblTempSetTitle.Name = "lblTempSetTitle";
			this.lblTempSetTitle.Size = new System.Drawing.Size(28, 12);
			this.lblTempSetTitle.TabIndex = 12;
			this.lblTempSetTitle.Text = "설정";
			this.lblTempSetTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlDummy
			// 
			this.pnlDummy.Controls.Add(this.lblDummy);
			this.pnlDummy.Location = new System.Drawing.Point(2, 2);
			this.pnlDummy.Name = "pnlDummy";
			this.pnlDummy.Size = new System.Drawing.Size(117, 96);
			this.pnlDummy.TabIndex = 20;
			// 
			// lblDummy
			// 
			this.lblDummy.BackColor = System.Drawing.Color.Gainsboro;
			this.lblDummy.Location = new System.Drawing.Point(1, 1);
			this.lblDummy.Name = "lblDummy";
			this.lblDummy.Size = new System.Drawing.Size(117, 20);
			this.lblDummy.TabIndex = 0;
			// 
			// lblTempSqure
			// 
			this.lblTempSqure.BackColor = System.Drawing.Color.DarkGray;
			this.lblTempSqure.Location = new System.Drawing.Point(5, 26);
			this.lblTempSqure.Name = "lblTempSqure";
			this.lblTempSqure.Size = new System.Drawing.Size(52, 46);
			this.lblTempSqure.TabIndex = 21;
			// 
			// lblTempSetSquare
			// 
			this.lblTempSetSquare.BackColor = System.Drawing.Color.DarkGray;
			this.lblTempSetSquare.Location = new System.Drawing.Point(60, 26);
			this.lblTempSetSquare.Name = "lblTempSetSquare";
			this.lblTempSetSquare.Size = new System.Drawing.Size(36, 46);
			this.lblTempSetSquare.TabIndex = 22;
			// 
			// gbDummy
			// 
			this.gbDummy.Location = new System.Drawing.Point(46, 68);
			this.gbDummy.Name = "gbDummy";
			this.gbDummy.Size = new System.Drawing.Size(32, 28);
			this.gbDummy.TabIndex = 23;
			this.gbDummy.TabStop = false;
			// 
			// RoomControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lblValve);
			this.Controls.Add(this.pnlTemp);
			this.Controls.Add(this.lblTempTitle);
			this.Controls.Add(this.lblTempSetTitle);
			this.Controls.Add(this.pnlRoomName);
			this.Controls.Add(this.btnPower);
			this.Controls.Add(this.pnlTempSet);
			this.Controls.Add(this.btnLock);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.lblTempSetSquare);
			this.Controls.Add(this.lblTempSqure);
			this.Controls.Add(this.gbDummy);
			this.Controls.Add(this.pnlDummy);
			this.Name = "RoomControl";
			this.Size = new System.Drawing.Size(121, 100);
			this.pnlTemp.ResumeLayout(false);
			this.pnlTempSet.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pcbLocked)).EndInit();
			this.pnlRoomName.ResumeLayout(false);
			this.pnlDummy.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}

	partial class RoomControl {
		public RoomControl() {
			InitializeComponent();

			// Runs after the controls exist so the fields start at known values; it does not
			// repaint.
			Reset();

			// Starts disabled. Only releasing + or - starts it, and AutoReset false makes it fire
			// once per start, on this control's thread.
			controlTimer = new System.Timers.Timer(BriteVoConstants.TIMER_INTERVAL_TEMP_CONTROL_WAIT);
			controlTimer.SynchronizingObject = this;
			controlTimer.Elapsed += new ElapsedEventHandler(SendTempControl);
			controlTimer.AutoReset = false;
			controlTimer.Enabled = false;		
		}

		public bool IsDummy() {
			return dummy;
		}

		/// <summary>
		/// pnlDummy spans nearly the whole control, so bringing it to front hides the room display.
		/// </summary>
		public void MakeDummy() {
			dummy = true;
			pnlDummy.BringToFront();
		}

		/// <summary>
		/// pnlDummy was added last and sits at the bottom of the z-order, so sending it back
		/// restores the original layering.
		/// </summary>
		public void MakeSmart() {
			dummy = false;
			pnlDummy.SendToBack();
		}

		// Rooms
		public byte GroupNo { 
			get { return groupNo; }
			set { groupNo = value; }
		}
		public byte RoomNo {
			get { return roomNo; }
			// roomName 생성을 위한 set함수 
			set { 
				// groupNo must be set before RoomNo, because the name is built here from both.
				// Example: groupNo 3 and roomNo 5 give "3" + "05" + "호" = "305호"; roomNo 12 gives
				// "312호".
				roomNo = value;
				roomName = Convert.ToString(groupNo);
				// 호실 2,3자리로 roomNo 설정
				String room = Convert.ToString(roomNo);

				switch (room.Length) {
					case 0:
						roomName += "00";
						break;

					case 1:
						roomName += "0" + room;
						break;

					case 2:
						roomName += room;
						break;
				}
				
				// '호' 붙이기
				roomName += BriteVoConstants.SUFFIX_ROOM_NAME;
				// 텍스트 패널에 표현
				lblRoomName.Text = roomName;
			}
		}

		public object ComPort {
			get { return comPort; }
			set { comPort = value; }
		}

		public IKDesk ControlSender {
			set { controlSender = value; }
		}

		public int ChecksAfterLastRx {
			get { return checksAfterLastRx; }
			set { checksAfterLastRx = value; }
		}

		/// <summary>
		/// Clears the state fields only, and heatType returns to 1. The labels keep their text
		/// until RefreshControl runs.
		/// </summary>
		public void Reset() {
			checksAfterLastRx = 0;
			groupNo = 0;
			roomNo = 0;
			power = false;
			locked = false;
			error = false;
			temp = 0;
			tempSet = 0;
			heatState = false;
			heatType = BriteVoConstants.HEAT_TYPE_TEMP;
			goOut = false;
			checkIn = false;
		}

		// 수신한 룸컨트롤 상태를 보이킷 스크린으로 표시한다.
		public void SetState(byte state, byte heat, byte roomTemp, byte roomTempSet) {
			// state: 오류(200/255), {공용선, 공용후, 회수, 예열, 잠금}
			// heat: 제어방식(150/153/250), 밸브, 외출
			// 절대 온도
			// 목표 온도
						
			// 가비지 컬렉팅 시간을 줄인다
			checksAfterLastRx = 0;

			// 오류
			error = ((state & 0x01) == 0x00) ? false : true;
			// 잠금
			locked = ((state & 0x10) == 0x00) ? false : true;
			// 난방
			power = ((heat & 0x01) == 0x00) ? false : true;
			// 밸브(화염)
			heatState = ((heat & 0x02) == 0x00) ? false : true;
			// 난방타입: 온수 if (heat & 0x08) == 0), 난방 if (heat & 0x08) != 0
			heatType = ((heat & 0x08) == 0x00) ? BriteVoConstants.HEAT_TYPE_TEMP : BriteVoConstants.HEAT_TYPE_WATER;
			// 외출
			goOut = ((heat & 0x10) == 0x00) ? false : true;
			// 실제 온도
			temp = roomTemp;
			// 설정 온도
			tempSet = roomTempSet;
			// 저장된 각방 이름이 있으면 그 이름, 없으면 RoomNo 가 만든 이름
			lblRoomName.Text = RoomNameEditForm.GetRoomName(groupNo, roomNo) ?? roomName;
			// 갱신
			RefreshControl();
		}

		/// <summary>
		/// Changes only the local display state and sends nothing; a later SetState from the unit
		/// replaces it.
		/// </summary>
		public void FakeLocked(bool value) {
			// 객실잠금HotKey에 의해 프로그램에서 강제로 잠금상태 변경
			if (dummy == false && locked != value) {
				// Repaints only when the value actually changes.
				locked = value;
				RefreshControl();
			}
        }

		public void FakePower(bool value) {
			// 객실안정화 도중 프로그램에서 강제로 난방상태 변경
			if (dummy == false && power != value) {
				// Like FakeLocked: local only, skipped for dummies, and repainted only on change.
				power = value;
				RefreshControl();
			}
		}

		/// <summary>
		/// Forces power on and sets away mode locally, without sending anything.
		/// </summary>
		public void FakeHeat(bool goOutValue, byte roomTemp) {
			// 객실안정화 도중 프로그램에서 강제로 난방상태 변경
			if (dummy == false) {
				// 전원 켜기
				power = true;
				//외출상태 변경
				goOut = goOutValue;
				//외출을 풀때는 마지막온도로 출력하고, ON/OFF는 설정상태 ON/OFF 다름
				if (goOutValue == false) {
					// A roomTemp of 0 keeps the current setpoint. The valve is then shown on when
					// the setpoint exceeds the current temperature: tempSet 25 and temp 22 light
					// the red strip.
					if (roomTemp != 0)
						//설정온도 변경(일시정지를 해제후 안정화 클리어 했을때 지정)
						tempSet = roomTemp;

					//밸브(화염)
					heatState = (tempSet > temp) ? true : false;
				}
				RefreshControl();
			}
		}

		// 떨리는 화면에 대응한다
		protected void RefreshControl() {
			// Any exception during the repaint is caught and discarded, which ends the repaint
			// early.
			try {
				lblTemp.BringToFront();

				// The error bit (state bit 0x01 in SetState) takes priority over every other
				// field.
				if (error == true) {
					if (controlTimer.Enabled) {
						// Stopping the timer drops any set-temperature edit not yet sent.
						controlTimer.Stop();
					}
									
					// 파란 패널
					pnlRoomName.BackColor = System.Drawing.Color.DodgerBlue;
					lblValve.BackColor = System.Drawing.Color.DodgerBlue;
					pnlTemp.BackColor = System.Drawing.Color.White;
					lblTemp.Visible = true;
					lblTemp.ForeColor = System.Drawing.Color.DodgerBlue;
					// Font size 15 with centered text here; the normal branch restores size 24 and
					// right alignment.
					lblTemp.Font = new System.Drawing.Font(lblTemp.Font.Name, 15, lblTemp.Font.Style, lblTemp.Font.Unit);
					lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					lblTemp.Text = BriteVoConstants.ERROR_ROOM_DEFAULT;
					pnlTempSet.BackColor = System.Drawing.Color.White;
					// White text on the white panel, together with the empty text, blanks the
					// setpoint.
					lblTempSet.ForeColor = System.Drawing.Color.White;
					lblTempSet.Text = "";
					pcbLocked.Image = null;
					btnUp.Enabled = false;
					btnDown.Enabled = false;
					btnPower.Enabled = false;
					btnLock.Enabled = false;
				}
				else {
					// Skips the whole normal repaint while an edit waits to be sent, so the label
					// keeps the value being edited. Colors, lock icon and buttons catch up once
					// SendTempControl has run.
					if (controlTimer.Enabled == false) {
						// 온도 표시
						lblTemp.SendToBack();
						lblTemp.Font = new System.Drawing.Font(lblTemp.Font.Name, 24, lblTemp.Font.Style, lblTemp.Font.Unit);
						lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
						lblTemp.Text = temp.ToString();

						// 버튼 상태
						btnPower.Enabled = true;
						btnLock.Enabled = true;
					
						if (power == true) {  // 전원 ON
							btnPower.ForeColor = System.Drawing.Color.Black;

							if (goOut == true) {   // 외출
								// 회색 패널
								pnlRoomName.BackColor = System.Drawing.Color.DimGray;
								lblValve.BackColor = System.Drawing.Color.DimGray;
								pnlTemp.BackColor = System.Drawing.Color.White;
								lblTemp.ForeColor = System.Drawing.Color.DimGray;
								pnlTempSet.BackColor = System.Drawing.Color.White;
								lblTempSet.ForeColor = System.Drawing.Color.DimGray;
								lblTempSet.Font = new System.Drawing.Font(lblTemp.Font.Name, 9, System.Drawing.FontStyle.Regular, lblTemp.Font.Unit);
								lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;					
								lblTempSet.Text = BriteVoConstants.LABEL_ROOM_GOOUT;
								btnUp.Enabled = false;
								btnDown.Enabled = false;
							}
							else {   // 난방/온수
								// 주황 패널
								pnlRoomName.BackColor = System.Drawing.Color.Orange;
								pnlTemp.BackColor = System.Drawing.Color.White;
								pnlTempSet.BackColor = System.Drawing.Color.White;
								lblTemp.ForeColor = System.Drawing.Color.DimGray;
								// A red strip marks the valve bit from SetState; orange blends it
								// into the header.
								if (heatState == true)
									lblValve.BackColor = System.Drawing.Color.Red;
								else
									lblValve.BackColor = System.Drawing.Color.Orange;
								lblTempSet.Font = new System.Drawing.Font(lblTemp.Font.Name, 16, System.Drawing.FontStyle.Bold, lblTemp.Font.Unit);
								// The setpoint is highlighted only when it is above the current
								// temperature: 25 over 22 is OrangeRed, 22 over 22 is DimGray.
								if (tempSet > temp)
									lblTempSet.ForeColor = System.Drawing.Color.OrangeRed;
								else
									lblTempSet.ForeColor = System.Drawing.Color.DimGray;
								lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
								lblTempSet.Text = tempSet.ToString();
								btnUp.Enabled = true;
								btnDown.Enabled = true;
							}
						}
						else {   // 전원 OFF
							// 회색 패널
							pnlRoomName.BackColor = System.Drawing.Color.DimGray;
							lblValve.BackColor = System.Drawing.Color.DimGray;
							pnlTemp.BackColor = System.Drawing.Color.White;
							lblTemp.ForeColor = System.Drawing.Color.DimGray;
							pnlTempSet.BackColor = System.Drawing.Color.White;
							lblTempSet.ForeColor = System.Drawing.Color.DimGray;
							lblTempSet.Font = new System.Drawing.Font(lblTemp.Font.Name, 9, System.Drawing.FontStyle.Regular, lblTemp.Font.Unit);				
							lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;			   
							lblTempSet.Text = BriteVoConstants.LABEL_ROOM_POWER_OFF;
							// The lock block below runs afterwards and puts the icon back when
							// locked.
							pcbLocked.Image = null;
							btnUp.Enabled = false;
							btnDown.Enabled = false;
							btnPower.ForeColor = System.Drawing.Color.MediumBlue;
						}
					
						// Runs for every non-error state, after the power and away handling, so it
						// decides the final lock icon and button color.
						if (locked == true) {   // 잠금 ON
							pcbLocked.Image = Resources.locked;
							btnLock.ForeColor = System.Drawing.Color.Black;
							btnLock.Text = BriteVoConstants.BUTTON_TEXT_LOCK;
						}
						else {   // 잠금 OFF
							pcbLocked.Image = null;
							btnLock.ForeColor = System.Drawing.Color.MediumBlue;
							btnLock.Text = BriteVoConstants.BUTTON_TEXT_UNLOCK;
						}
					}
				}

				// The check-in marker is updated even in the error state and while an edit is
				// pending.
				if (checkIn == true) {
					lblCheckIn.Visible = true;
				}
				else {
					lblCheckIn.Visible = false;
				}
			}
			catch (Exception) {
			}
		}

		// 난방 켬/끔
		private void btnPower_Click(System.Object sender, System.EventArgs e) {
			// 이전 명령이 전송 대기 중이면 취소한다.
			if (controlTimer.Enabled) {
				controlTimer.Stop();
			}
                        
			// Sends the opposite of the current state: 0 turns the unit off when it is on, 1 turns
			// it on when it is off. Command code 1 is power, with 0xFE as the last byte.
			byte powerData = power == true ? BriteVoConstants.CONTROL_POWER_OFF : BriteVoConstants.CONTROL_POWER_ON;
			controlSender.SendControl(comPort, groupNo, roomNo, BriteVoConstants.CONTROL_TYPE_POWER, powerData, BriteVoConstants.PACKET_SPARE);
			// Flips the local state at once, without waiting for the unit; the next SetState
			// overwrites it with the unit's report.
			power = !power;
			RefreshControl();    
		}

		// 잠금 켬/끔
		private void btnLock_Click(object sender, System.EventArgs e) {			
			// Command code 3, with 1 to lock and 0 to unlock. Unlike power, a pending temperature
			// send is left running.
			byte lockData = locked == true ? BriteVoConstants.CONTROL_UNLOCK : BriteVoConstants.CONTROL_LOCK;
			controlSender.SendControl(comPort, groupNo, roomNo, BriteVoConstants.CONTROL_TYPE_LOCK, lockData, BriteVoConstants.PACKET_SPARE);
			locked = !locked;	
			RefreshControl();
		}
		
		// 외출 켬/끔
		private void btnHeat_Click(System.Object sender, System.EventArgs e) {
			// 이전 명령이 전송 대기 중이면 취소한다.
			if (controlTimer.Enabled) {
				controlTimer.Stop();
			}

			byte data = heatType == BriteVoConstants.HEAT_TYPE_TEMP ? BriteVoConstants.CONTROL_HEAT_TEMP : BriteVoConstants.CONTROL_HEAT_WATER;
			byte heatData = goOut == true ? data : BriteVoConstants.CONTROL_HEAT_GOOUT;   // 1:절리 2:난방 3:외출
			controlSender.SendControl(comPort, groupNo, roomNo, BriteVoConstants.CONTROL_TYPE_HEAT, heatData, tempSet);
			goOut = !goOut;
			heatState = (tempSet > temp) ? true : false;
			RefreshControl();
		}
        
		// 설정온도 클릭이면 키 발생
		private void btnUp_MouseDown(object sender, MouseEventArgs e) {
			// 이전 명령이 전송 대기 중이면 취소한다.
			if (controlTimer.Enabled) {
				controlTimer.Stop();
			}
           
			// Starts from the label, not tempSet, so repeated presses before the send add up.
			// Example: heatType 1 with label 40 gives 41, which is clamped to 40.
			byte tempCurrent = Convert.ToByte(lblTempSet.Text);
			tempCurrent++;

			// 기기 종류에 따른 온도 범위
			if (heatType == BriteVoConstants.HEAT_TYPE_TEMP) {   // 온수
				if (tempCurrent > BriteVoConstants.TEMP_ROOM_MAX)
					tempCurrent = BriteVoConstants.TEMP_ROOM_MAX;
			}
			else if (heatType == BriteVoConstants.HEAT_TYPE_WATER) {   // 난방
				if (tempCurrent > BriteVoConstants.TEMP_WATER_MAX)
					tempCurrent = BriteVoConstants.TEMP_WATER_MAX;
			}

			// 화면 표시
			lblTempSet.Text = tempCurrent.ToString();
			if (tempCurrent > temp)
				lblTempSet.ForeColor = System.Drawing.Color.OrangeRed;
			else
				lblTempSet.ForeColor = System.Drawing.Color.DimGray;
			
			//  마우스 누른 상태면 Up 타이머 발생
			tempUpDownTimer = new System.Timers.Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
			// Each press creates a fresh 300 ms auto-repeating timer that keeps stepping, on this
			// control's thread, while the button is held.
			tempUpDownTimer.SynchronizingObject = this;
			tempUpDownTimer.Elapsed += new ElapsedEventHandler(UpTempSet);
			tempUpDownTimer.AutoReset = true;
			tempUpDownTimer.Start();
		}

		/// <summary>
		/// Runs on each 300 ms tick while + is held, with the same step and clamp as the press.
		/// </summary>
		private void UpTempSet(object sender, ElapsedEventArgs e) {
			// 설정온도
			byte tempCurrent = Convert.ToByte(lblTempSet.Text);
			tempCurrent++;

			// 기기 종류에 따른 온도 범위
			if (heatType == BriteVoConstants.HEAT_TYPE_TEMP) {  // 온수
				if (tempCurrent > BriteVoConstants.TEMP_ROOM_MAX)
					tempCurrent = BriteVoConstants.TEMP_ROOM_MAX;
			}
			else if (heatType == BriteVoConstants.HEAT_TYPE_WATER) {  // 난방
				if (tempCurrent > BriteVoConstants.TEMP_WATER_MAX)
					tempCurrent = BriteVoConstants.TEMP_WATER_MAX;
			}

			// 화면 표시
			lblTempSet.Text = tempCurrent.ToString();
			if (tempCurrent > temp)
				lblTempSet.ForeColor = System.Drawing.Color.OrangeRed;
			else
				lblTempSet.ForeColor = System.Drawing.Color.DimGray;
		}

		/// <summary>
		/// Stops the repeat stepping and starts the 2-second countdown. A new press within 2
		/// seconds cancels it, so a burst of edits is sent only once.
		/// </summary>
		private void btnUp_MouseUp(object sender, MouseEventArgs e) {
			//  마우스 때면 Up 타이머 멈춤
			tempUpDownTimer.Dispose();
			controlTimer.Start();
			// 온도 전송
		}

		// 설정온도 클릭이면 키 발생
		private void btnDown_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			// 이전 명령이 전송 대기 중이면 취소한다.
			if (controlTimer.Enabled) {
				controlTimer.Stop();
			}
            
			// 설정온도
			byte tempCurrent = Convert.ToByte(lblTempSet.Text);
			// With heatType 2 the floor is 30: label 30 becomes 29, then is clamped back to 30.
			tempCurrent--;           

			// 기기 종류에 따른 온도 범위
			if (heatType == BriteVoConstants.HEAT_TYPE_TEMP) {   // 온수
				if (tempCurrent < BriteVoConstants.TEMP_ROOM_MIN)
					tempCurrent = BriteVoConstants.TEMP_ROOM_MIN;
			}
			else if (heatType == BriteVoConstants.HEAT_TYPE_WATER) {   // 난방
				if (tempCurrent < BriteVoConstants.TEMP_WATER_MIN)
					tempCurrent = BriteVoConstants.TEMP_WATER_MIN;
			}

			// 화면 표시
			lblTempSet.Text = tempCurrent.ToString();
			if (tempCurrent > temp)
				lblTempSet.ForeColor = System.Drawing.Color.OrangeRed;
			else
				lblTempSet.ForeColor = System.Drawing.Color.DimGray;

			// 마우스 누른 상태면 Down 타이머 발생
			tempUpDownTimer = new System.Timers.Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
			tempUpDownTimer.SynchronizingObject = this;
			tempUpDownTimer.Elapsed += new ElapsedEventHandler(DownTempSet);
			tempUpDownTimer.AutoReset = true;
			tempUpDownTimer.Start();
		}

		/// <summary>
		/// Same step and clamp as btnDown_MouseDown, repeated every 300 ms while - is held.
		/// </summary>
		private void DownTempSet(object sender, ElapsedEventArgs e) {
			// 설정온도
			byte tempCurrent = Convert.ToByte(lblTempSet.Text);
			tempCurrent--;
            
			// 기기 종류에 따른 온도 범위
			if (heatType == BriteVoConstants.HEAT_TYPE_TEMP) {   //온수
				if (tempCurrent < BriteVoConstants.TEMP_ROOM_MIN)
					tempCurrent = BriteVoConstants.TEMP_ROOM_MIN;
			}
			else if (heatType == BriteVoConstants.HEAT_TYPE_WATER) {   // 난방
				if (tempCurrent < BriteVoConstants.TEMP_WATER_MIN)
					tempCurrent = BriteVoConstants.TEMP_WATER_MIN;
			}

			// 화면 표시
			lblTempSet.Text = tempCurrent.ToString();
			if (tempCurrent > temp)
				lblTempSet.ForeColor = System.Drawing.Color.Red;
			else
				lblTempSet.ForeColor = System.Drawing.Color.DimGray;
		}

		/// <summary>
		/// Mirrors btnUp_MouseUp: stops the repeat and starts the delayed send.
		/// </summary>
		private void btnDown_MouseUp(object sender, MouseEventArgs e) {
			//  마우스 때면 Down 타이머 멈춤
			tempUpDownTimer.Dispose();
			controlTimer.Start();
			// 온도 전송
		}

		// 이벤트 소스
		public void SendTempControl(System.Object sender, ElapsedEventArgs e) {
			// 온도 전송
			byte data = heatType == BriteVoConstants.HEAT_TYPE_TEMP ? BriteVoConstants.CONTROL_HEAT_TEMP : BriteVoConstants.CONTROL_HEAT_WATER;
			// Command code 2 with the heat-type byte (1 or 2) and the set temperature from the
			// label. tempSet changes only after the send, so the field matches what was sent.
			controlSender.SendControl(comPort, groupNo, roomNo, BriteVoConstants.CONTROL_TYPE_HEAT, data, Convert.ToByte(lblTempSet.Text));
			tempSet = Convert.ToByte(lblTempSet.Text);
			// Predicts the valve from the new setpoint until the unit reports: a setpoint of 28
			// over a temperature of 24 shows it on.
			heatState = (tempSet > temp) ? true : false;
			// The one-shot timer is no longer enabled after it fires, so this repaint runs the
			// full normal branch.
			RefreshControl();
		}
	}  
}
