using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using log4net;
using RenroLor.Common;
using RenroLor.Serial;
using RenroLor.Building.BriteVo.common;
using Timer = System.Timers.Timer;

namespace RenroLor.Building.BriteVo {
	/// <summary>
	/// BriteVoForm 에 대한 요약 설명입니다.
	/// </summary>
	public partial class BriteVoForm : Form, ISerialObservable, IKDesk {
        #region ** Attributes

        /// <summary>
        /// Starts at launch time, so CheckUpdate never runs a check on the day the program starts.
        /// </summary>
        private DateTime lastUpdated = DateTime.Now;

        /// <summary>
        /// Heat type from the most recent status packet (0x01 low-temperature, 0x02
        /// high-temperature). It sets the setpoint limits and the value sent with temperature
        /// commands, for every group, whichever room last reported.
        /// </summary>
        private byte heatType = BriteVoConstants.HEAT_TYPE_TEMP;

        // 세로 스크롤 너비
        private int VSCROLLBAR_WIDTH = 17;
        // 폼 여유 영역
        private int FORM_WINDOW_GAP = 7;

        #endregion **

        private PortNotAvailableCallback portNotAvailableDelegate = null;  // 컨버터 통신포트 확인 콜백
        private DataReceiveCallback dataReceiveDelegate = null;            // 컨버터의 수신 데이터 처리 콜백
        private DataSendCallback dataSendDelegate = null;              // 컨버터의 송신 데이터 처리 콜백

        /// <summary>
        /// Both tables are wrapped with Synchronized. The serial notifications and the timers run on
        /// the form's thread, so no foreach over them meets a change from another thread.
        /// serialPortHash is keyed by port name; groupControlHash is keyed by a boxed byte group
        /// number.
        /// </summary>
        private Hashtable serialPortHash = null;                            // 시리얼 통신 포트 객체 해시
        private Hashtable groupControlHash = null;                         // 그룹 제어패널 해시

        /// <summary>
        /// ack and control are single shared buffers. They are reused for every send instead of
        /// being rebuilt.
        /// </summary>
        private byte[] ack = null;                                          // 응답 메시지
        private byte[] control = null;                                      // 제어 명령(온도, 전원, 외출, 잠금) 메시지

        /// <summary>
        /// One-shot timer: sends the setpoint 2 s after the last +/- release, so a burst of presses
        /// produces one command.
        /// </summary>
        private Timer controlTimer = null;                                  // 온도 제어 데이터 송신 타이머

        private Timer tempUpDownTimer = null;                               // 온도 콘트롤 Up Down 버튼 타이머

        private Timer roomRxCheckTimer = null;                              // 난방제어 데이터 수신 시간 체킹 타이머

        private Timer updateCheckTimer = null;                              // 업데이트 확인 타이머

        /// <summary>
        /// Width handed to each group panel as MaxWidth. It is recalculated on maximize.
        /// </summary>
        private int maxWidthGroupPanel = 0;                                 // 그룹 제어패널 가능한 최대 넓이

        private PacketViewerForm packetViewerForm = null;                   // 패킷뷰어 폼
        private SerialOptionForm serialOptionForm = null;                   // 통신포트 설정폼

        private RoomNameEditForm roomNameEditForm = null;                   // 각방 이름 수정폼

        private bool vscrollbarProxyVisible = false;

		public BriteVoForm() {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            // Synchronized makes individual adds and removes thread-safe.
            serialPortHash = Hashtable.Synchronized(new Hashtable());
            groupControlHash = Hashtable.Synchronized(new Hashtable());

            portNotAvailableDelegate = new PortNotAvailableCallback(PortNotAvailable);
            dataReceiveDelegate = new DataReceiveCallback(ProcessData);
            dataSendDelegate = new DataSendCallback(IgnoreSendData);

            // AutoReset false means one Elapsed per Start. Each MouseUp re-arms it, and each
            // MouseDown cancels a pending send. Like every timer here it fires on the form's thread.
            controlTimer = new Timer(BriteVoConstants.TIMER_INTERVAL_TEMP_CONTROL_WAIT);
            controlTimer.SynchronizingObject = this;
            controlTimer.Elapsed += new ElapsedEventHandler(ControlTemp);
            controlTimer.AutoReset = false;               // 한번만 실행후 자동으로 Stop 시킴
            controlTimer.Enabled = false;                 // 타이머가 생성되면서 실행되는 것 방지

            // ack message 생성
            ack = new byte[BriteVoConstants.PACKET_LENGTH];
            ack[0] = BriteVoConstants.PACKET_STX; // STX1
            ack[1] = BriteVoConstants.PACKET_ID_PC; // STX2
            ack[2] = BriteVoConstants.PACKET_ID_PC2; // Source No
            ack[3] = BriteVoConstants.PACKET_ID_CM; // Dest No
            ack[4] = BriteVoConstants.PACKET_ID_CM2; // Message Type
            ack[5] = BriteVoConstants.MSG_STATUS_CM; // Len
            ack[6] = BriteVoConstants.PACKET_SPARE;
            ack[7] = BriteVoConstants.PACKET_SPARE;
            ack[8] = BriteVoConstants.PACKET_SPARE;
            ack[9] = BriteVoConstants.PACKET_SPARE;
            ack[10] = BriteVoConstants.PACKET_SPARE;
            ack[11] = BriteVoConstants.PACKET_SPARE;
            ack[12] = BriteVoConstants.PACKET_SPARE;
            // The ack content never changes, so its checksum is computed once here. control gets
            // its checksum in SendControl before every send.
            AddCheckSum(ack);

            // 제어 message 생성
            control = new byte[BriteVoConstants.PACKET_LENGTH];
            control[0] = BriteVoConstants.PACKET_STX;	    // STX1
            control[1] = BriteVoConstants.PACKET_ID_PC;		// STX2
            control[2] = BriteVoConstants.PACKET_ID_PC2;									// Source No
            control[3] = BriteVoConstants.PACKET_ID_CM;									// Dest No
            control[4] = BriteVoConstants.PACKET_ID_CM2;									// Message Type
            control[5] = BriteVoConstants.MSG_CONTROL_CM;		    // Command Type send
            control[6] = BriteVoConstants.PACKET_SPARE;									// Group No
            control[7] = BriteVoConstants.PACKET_SPARE;									// Room No
            control[8] = BriteVoConstants.PACKET_SPARE;									// p1
            control[9] = BriteVoConstants.PACKET_SPARE;									// p2
            control[10] = BriteVoConstants.PACKET_SPARE;									// p3
            control[11] = BriteVoConstants.PACKET_SPARE;									// p4
            // Byte 10 (p3) and byte 12 stay 0xfe in every control message. Only bytes 6-9 and 11
            // are rewritten by SendControl.
            control[12] = BriteVoConstants.PACKET_SPARE;

            // 난방제어 데이터 수신 시간 체크 타이머
            roomRxCheckTimer = new Timer(BriteVoConstants.TIMER_INTERVAL_RX_CHECK);
            roomRxCheckTimer.SynchronizingObject = this;
            roomRxCheckTimer.Elapsed += new ElapsedEventHandler(CheckRoomControlRx);
            roomRxCheckTimer.AutoReset = true;
            roomRxCheckTimer.Enabled = false;             // 타이머가 생성되면서 실행되는 것 방지

            // 업데이트 확인 타이머: CheckUpdate 가 월요일 10시에 하루 한 번 확인한다. 확인 창과 종료는
            // 폼의 스레드에서 실행되어야 하므로 SynchronizingObject 로 폼을 지정한다.
            updateCheckTimer = new Timer(1800000);
            updateCheckTimer.Elapsed += new ElapsedEventHandler(CheckUpdate);
            updateCheckTimer.SynchronizingObject = this;
            updateCheckTimer.AutoReset = true;
            updateCheckTimer.Enabled = true;

            // 설정 파일 초기화
            Config.getInstance().Initialize();

            // 서버 공통 타이머 시작
            CommonTimer.getInstance().StartTimer(Config.getInstance().GetText("server", "info", "common_interval"));
        }

        #region ** 업데이트 확인

        public void CheckUpdate(object sender, ElapsedEventArgs e) {
            DateTime now = DateTime.Now;

            // 확인한 날짜와 오늘이 같은 날인지 체크
            if (lastUpdated.Year != now.Year || lastUpdated.Month != now.Month || lastUpdated.Day != now.Day) {
                // 월요일 && 오전 10시 ~ 오전 11시
                if (now.DayOfWeek == BriteVoConstants.UPDATE_DAYOFWEEK &&
                    now.Hour == BriteVoConstants.UPDATE_HOUR) {

                    // 업데이트 확인
                    bool updateExists = false;
                    KDUpdateChecker updateChecker = new KDUpdateChecker();
                    updateChecker.UPDATE_SERVER_URL = BriteVoConstants.UPDATE_SERVER_URL;
                    updateChecker.VERSION_INFO_FILE = BriteVoConstants.VERSION_INFO_FILE;
                    updateChecker.UPDATE_LIST_FILE = BriteVoConstants.UPDATE_LIST_FILE;
                    updateChecker.ReadConfigFile(Application.StartupPath + "\\" + BriteVoConstants.UPDATE_SETTING_FILE);

                    if (updateChecker.IsNewUpdateExists(new Version(Application.ProductVersion))) {
                        if (MessageBox.Show(BriteVoConstants.POP_UPDATE_ASK, Application.ProductName + " 업데이트 알림", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                            updateExists = true;
                        }
                        else {
                            updateExists = false;
                        }

                        lastUpdated = now;
                    }
                    else { // 확인한 버전이랑 현재 버전이랑 비교하여 현재 최신 버전을 사용하는 중이라면... 
                        updateExists = false;
                    }

                    if (updateExists) {
                        Thread.Sleep(500);
                        Close();

                        // The install path is quoted so the updater receives it as one argument
                        // even if it contains spaces. Arguments are server URL, list file, path,
                        // and product name.
                        Process.Start(Application.StartupPath + "\\" + BriteVoConstants.UPDATE_PROGRAM, updateChecker.UPDATE_SERVER_URL + " " + updateChecker.UPDATE_LIST_FILE + " \"" + Application.StartupPath + "\" " + Application.ProductName);
                    }
                }
            }
        }

        #endregion

        private void BriteVoForm_Load(object sender, EventArgs e) {
            Logger.log.Info("[" + this + "] # BriteVo Form Load");

            // 다중 cpu 환경에서 스레드간 갱신 문제를 해결하기 위해
            Control.CheckForIllegalCrossThreadCalls = false;

            // 폼 리셋
            Reset();

            // 통신 환경설정 창 출력
            ShowOptionForm();
        }

        /// <summary>
        /// 폼의 크기가 변경되었을 때 정해진 영역은 넘어가지 않게 세팅(20120301)
        /// </summary>
        private void BriteVoForm_Resize(object sender, EventArgs e) {
            if(WindowState == FormWindowState.Maximized) {
                // 그룹 컨트롤 패널 넓이 계산
                int backupWidth = maxWidthGroupPanel;
                // Example: Width 1280, pnlMain.X 126 gives 1280 - 126 - 17 + 7 = 1144.
                maxWidthGroupPanel = (this.Width - pnlMain.Location.X) - VSCROLLBAR_WIDTH + FORM_WINDOW_GAP;

                // Panels are only resized and re-stacked when the width actually changed and at
                // least one group exists.
                if(backupWidth != maxWidthGroupPanel && groupControlHash != null && groupControlHash.Count > 0) {
                    GroupControl temp = null;

                    foreach(DictionaryEntry de in groupControlHash) {
                        temp = (GroupControl)de.Value;
                        temp.MaxWidth = maxWidthGroupPanel;
                    }
                    // 존재하는 그룹 컨트롤 재배치
                    ArrangeGroupControl();
                }
            }
        }

        /// <summary>
        /// Alt + key 조합으로 인해 특정 key에 대해서 프로그램이 멈추는 현상 해결(2013-05-21)
        /// </summary>
        private void BriteVoForm_KeyDown(object sender, KeyEventArgs e) {
            // Swallows every Alt+key except Alt+F, Alt+H and Alt+T, the mnemonics of the three top
            // menus. A new top-level mnemonic must be added here or it will be suppressed.
            if((e.KeyCode != Keys.F && e.Alt) && (e.KeyCode != Keys.H && e.Alt) && (e.KeyCode != Keys.T && e.Alt)) {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// 폼을 닫을 때 다음 동작 수행
        /// 1. 모든 시리얼 포트를 닫는다.
        /// </summary>
        private void BriteVoForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Ports are stopped before the form goes away so no receive callback keeps running
            // against a closed form.
            CloseAllSerialPort();

            Logger.log.Info("[" + this + "] # BriteVo Close");
        }

        #region ** 스크롤바 출력 관련 변수, 메서드

        /// <summary>
        /// lblScrollBarProxy is a 17-px label docked right. It is shown whenever the real vertical
        /// scrollbar is hidden, so the usable width stays the same in both cases.
        /// </summary>
        private void ShowVScrollBarProxy() {
            if(!vscrollbarProxyVisible) {
                lblScrollBarProxy.Visible = true;
                vscrollbarProxyVisible = true;
            }
        }

        private void HideVScrollBarProxy() {
            if(vscrollbarProxyVisible) {
                lblScrollBarProxy.Visible = false;
                vscrollbarProxyVisible = false;
            }
        }

        #endregion

        #region ** 폼 및 유틸 메서드

        /// <summary>
        ///  통신 환경설정 창 출력
        /// </summary>
        private void ShowOptionForm() {
            // The field doubles as a re-entry guard so only one option dialog exists at a time.
            // Exceptions from the dialog are swallowed and focus still returns to pnlMain.
            if(this != null && serialOptionForm == null) {
                try {
                    serialOptionForm = new SerialOptionForm(serialPortHash);
                    serialOptionForm.StartPosition = FormStartPosition.CenterParent;
                    serialOptionForm.ShowDialog(this);
                    serialOptionForm.Dispose();
                    serialOptionForm = null;
                }
                catch {
                }
            }
            pnlMain.Select();
        }

        /// <summary>
        ///  비밀번호 설정용 창 출력
        /// </summary>
        public void ShowPasswordForm() {
            // The password dialog opens only while no packet viewer is open.
            if(packetViewerForm == null) {
                try {
                    PasswordForm frm = new PasswordForm();
                    frm.ShowDialog(this);
                    frm.Dispose();
                }
                catch {

                }
            }
            pnlMain.Select();
        }

        /// <summary>
        ///  패킷감시 창 출력
        /// </summary>
		public void ShowPacketViewerForm() {
			packetViewerForm = new PacketViewerForm();
			packetViewerForm.Owner = this;
			// Math.Abs keeps the Y coordinate non-negative when the viewer is taller than the
			// space below the panel.
			packetViewerForm.Location = new Point(pnlLeft.Width + 6,  Math.Abs(pnlMain.Size.Height - pnlMain.Location.Y - packetViewerForm.Size.Height - 4));
			packetViewerForm.Show();

			if(serialPortHash.Count > 0) {
				Communicator serialPort = null;

				foreach(DictionaryEntry de in serialPortHash) {
					serialPort = (Communicator)de.Value;
					// This form is deregistered and registered again after the viewer. The form
					// stays registered, and the viewer is added ahead of it on every port.
					serialPort.DeregisterCallback(this);
					serialPort.RegisterCallback(packetViewerForm);
					serialPort.RegisterCallback(this);
				}
			}
			pnlMain.Select();
		}

        /// <summary>
        ///  패킷감시 창 숨김
        /// </summary>
        public void HidePacketViewerForm() {
            if(serialPortHash.Count > 0) {
                Communicator serialPort = null;

                foreach(DictionaryEntry de in serialPortHash) {
                    serialPort = (Communicator)de.Value;
                    // Only the callbacks are removed and the reference dropped. The viewer window
                    // itself is not closed here.
                    serialPort.DeregisterCallback(packetViewerForm);
                }
            }
            packetViewerForm = null;
            pnlMain.Select();
        }

        #endregion

        #region ** Delegate 용 메서드

        public PortNotAvailableCallback getPortNotAvailableDelegate() {
            return portNotAvailableDelegate;
        }

        public DataReceiveCallback getDataReceiveDelegate() {
            return dataReceiveDelegate;
        }

        public DataSendCallback getDataSendDelegate() {
            return dataSendDelegate;
        }

        #endregion

        #region ** 이벤트 처리 메서드

        /// <summary>
        /// 시리얼 통신 포트가 오픈이 안될 경우 다음 동작 수행
        /// 1. 해당 시리얼 통신 포트 객체를 시리얼 포트 해시에서 삭제                
        /// 2. 시리얼 통신 포트 해시가 0 (비정상) 이면 포트 리셋 
        /// </summary>
        /// <param name="serialPort">통신 포트</param>
        private void PortNotAvailable(object serialPort) {
            // Only a port still in the table gets the message and is removed. A port already
            // closed through CloseAllSerialPort is not in the table.
            if(serialPortHash.Count > 0 && serialPortHash.Contains(((Communicator)serialPort).PortName)) {
                MessageBox.Show(((Communicator)serialPort).PortName + " " + BriteVoConstants.ERROR_PORT_NOT_AVAILABLE, "안내", MessageBoxButtons.OK, MessageBoxIcon.Information);
                serialPortHash.Remove(((Communicator)serialPort).PortName);
            }

            // 시리얼 통신 포트 해시가 0 이 되면 포트 리셋
            if(serialPortHash.Count == 0) {
                Reset();
                if(!this.Disposing) {
                    ShowOptionForm();
                }
            }
        }

        /// <summary>
        /// 제어 메시지 버퍼의 메시지 수정 후 체크섬을 계산하여 컨버터로 송신
        /// </summary>
        /// <param name="serialPort">통신 포트</param>
        /// <param name="groupNo">그룹 번호</param>
        /// <param name="roomNo">각방 번호</param> 
        /// <param name="controlType">제어 종류</param>
        /// <param name="controlValue">제어 값</param>
        /// <param name="roomTempSet">룸 온도제어 현재 설정온도</param>
        public void SendControl(Object serialPort, byte groupNo, byte roomNo, byte controlType, byte controlValue, byte roomTempSet) {
            // controlType values used by callers: 0x01 power (value 1 on / 0 off), 0x02 heating
            // (value = heat type, roomTempSet = setpoint) or away (value 0x03), 0x03 lock (1 / 0).
            // roomTempSet is 0xfe when no setpoint applies.
            Communicator _serialPort = (Communicator)serialPort;

            // Nothing is sent to a closed port or before any group panel exists.
            if(_serialPort != null && _serialPort.IsOpen && groupControlHash.Count > 0) {
                control[6] = groupNo;
                control[7] = roomNo;
                control[8] = controlType;
                control[9] = controlValue;
                control[11] = roomTempSet;

                // The checksum must be recomputed after the fields change, or the controller sees
                // a stale sum.
                AddCheckSum(control);

                _serialPort.SendData(control);
            }
        }

        /// <summary>
        /// 제어 메시지 버퍼의 메시지 수정 후 체크섬을 계산하여 컨버터로 송신
        /// </summary>
        /// <param name="groupNo">그룹 번호</param>
        /// <param name="roomNo">각방 번호</param> 
        /// <param name="controlType">제어 종류</param>
        /// <param name="controlValue">제어 값</param>
        /// <param name="roomTempSet">룸 온도제어 현재 설정온도</param>
        public void SendControlToAllPort(byte groupNo, byte roomNo, byte controlType, byte controlValue, byte roomTempSet) {

            // The same command goes to every open converter, because it is not known which port a
            // group is on.
            if(serialPortHash.Count > 0) {
                foreach(DictionaryEntry de in serialPortHash) {
                    SendControl(de.Value, groupNo, roomNo, controlType, controlValue, roomTempSet);
                }
            }
        }

        /// <summary>
        /// 컨버터로부터 수신된 온돌 각방 상태 데이터를 파싱하고 응답 메시지 버퍼의 메시지를 체크섬 계산 후 컨버터로 송신
        /// </summary>
        /// <param name="serialPort">통신 포트</param>
        /// <param name="data">수신 데이터</param>
        private void ProcessData(Object serialPort, byte[] data) {

            try {
                // 헤더가 14자리이고 그룹제어기 상태정보이고 체크섬이 맞을 경우 - 20121031
                if(data.Length == BriteVoConstants.PACKET_LENGTH && data[0] == BriteVoConstants.PACKET_STX && data[1] == BriteVoConstants.PACKET_ID_CM && data[2] == BriteVoConstants.PACKET_ID_CM2 && data[3] == BriteVoConstants.PACKET_ID_PC && data[4] == BriteVoConstants.PACKET_ID_PC2 && data[5] == BriteVoConstants.MSG_STATUS_CM && VerifyCheckSum(data)) {

                    // 응답 메시지 송신
                    ((Communicator)serialPort).SendData(ack);

                    // 그룹 번호
                    byte groupNo = data[6];
                    // 각방 번호
                    byte roomNo = data[7];

                    // 난방 타입 정보(저온 난방(온돌) : 0x01, 고온 난방(라듸에타) : 0x02)
                    heatType = ((data[9] & 0x08) != 0) ? BriteVoConstants.HEAT_TYPE_WATER : BriteVoConstants.HEAT_TYPE_TEMP;

                    // 난방제어 상태 UI 처리
                    GroupControl groupControl = null;

                    // The key is the received byte, which matches keys added from byte values. An
                    // int key with the same number would not match.
                    if(groupControlHash.Contains(groupNo)) {
                        // 수신된 그룹번호의 그룹 제어패널이 생성되어 있으면 실행
                        groupControl = (GroupControl)groupControlHash[groupNo];
                        groupControl.UpdateRoomControl(serialPort, roomNo, data);
                    }
                    else {
                        // 그룹 제어패널 생성
                        groupControl = new GroupControl();
                        groupControl.GroupNo = groupNo;
                        groupControl.MaxWidth = maxWidthGroupPanel;
                        // 각방제어 송신 대리자 지정(이벤트 처리 대신 딜리게이트 사용)
                        groupControl.ControlSender = this;

                        // 그룹 제어패널 해시에 추가
                        groupControlHash.Add(groupNo, groupControl);

                        // 폼에 그리기
                        this.Invoke(new AddControlDelegate(pnlMain.Controls.Add), new object[] { groupControl });

                        groupControl.UpdateRoomControl(serialPort, roomNo, data);
                    }

                    // 존재하는 그룹 컨트롤 재배치
                    ArrangeGroupControl();
                }
            }
            catch(Exception ex) {
                Logger.log.Error("* Process Data Error : " + ex.GetBaseException());
            }
        }

        /// <summary>
        ///  컨버터로 송신되는 수신 버퍼의 데이터 무시
        /// </summary>
        private void IgnoreSendData(object serialPort, byte[] data) {
        }

        #endregion

        #region ** 체크섬 메서드

		/// <summary>
		/// 수신 체크섬 검증
		///		check_sum=data[1]+...+data[n-2];
		///		if (data[n-1]==check_sum) Check_sum OK!
		/// </summary>
		/// <param name="data">수신 데이터</param>
		/// <returns>true : 일치, false : 불일치</returns>
		private bool VerifyCheckSum(byte[] data) {
			byte valueSum = 0;

			// The sum covers bytes 1 to n-2 and skips STX1 and the checksum byte. Byte arithmetic
			// wraps: 0xF0 + 0x20 = 0x110, stored as 0x10.
			for(int i = 1; i < data.Length-1; i++) {
				valueSum = (byte)(valueSum + data[i]);
			}

			if(valueSum == data[data.Length-1]) 
				return true;
			else
				return false;
		}

        /// <summary>
        ///  컨버터 프로토콜
        /// </summary>
        private void AddCheckSum(byte[] data) {
            byte valueSum = 0;

            for(int i = 1; i < data.Length - 1; i++) {
                // Same rule as VerifyCheckSum, so every buffer built here passes that check. The
                // mask adds nothing beyond the byte cast.
                valueSum = (byte)((valueSum + data[i]) & 0xFF);
            }

            data[data.Length - 1] = valueSum;
        }

        #endregion

        #region ** 시리얼 통신 포트 닫기 메서드

        /// <summary>
        /// 시리얼 포트 관리 해시에서 해당 포트명에 해당하는 값을 뽑아내어 시리얼 포트를 닫고 시리얼 포트 관리 해시에서 삭제
        /// </summary>
        /// <param name="portName">통신 포트명</param>
        public void CloseOnePort(String portName) {
            if(serialPortHash.Count > 0) {
                // portName must be present in the table. The entry is removed before StopListen.
                Communicator serialPort = (Communicator)serialPortHash[portName];
                serialPortHash.Remove(portName);
                serialPort.StopListen();
                serialPort = null;
            }
        }

        /// <summary>
        /// 모든 시리얼 포트를 닫고 시리얼 포트 관리 해시를 초기화함
        /// </summary>   
        private void CloseAllSerialPort() {

            if(serialPortHash.Count > 0) {
                ArrayList aList = new ArrayList();

                foreach(DictionaryEntry de in serialPortHash) {
                    aList.Add(de.Value);
                }

                // The table is cleared before any port is stopped, so the foreach above never runs
                // over a table that changes under it.
                serialPortHash.Clear();

                if(aList.Count > 0) {
                    Communicator serialPort = null;
                    foreach(Object o in aList) {
                        serialPort = (Communicator)o;
                        serialPort.StopListen();
                        serialPort = null;
                    }
                    aList.RemoveRange(0, aList.Count);
                }
            }
        }

        #endregion

        #region ** 난방제어  메서드

        /// <summary>
        ///  연결관리 메뉴 클릭 이벤트
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e) {
            ShowOptionForm();
        }

        /// <summary>
        /// 지정한 통신포트를 열고 수신을 시작
        /// </summary>
        public void Connect(string portName, int index) {
            try {
                // 시리얼 포트 객체 체크 및 설정 - 20120318
                if(serialPortHash.Contains(portName)) {
                    MessageBox.Show(portName + " " + BriteVoConstants.ERROR_PORT_NOT_AVAILABLE, "안내", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    Communicator serialPort = new Communicator();
                    serialPortHash.Add(portName, serialPort);
                    serialPort.PortName = portName;
                    serialPort.IndexOption = index;
                    serialPort.STX = BriteVoConstants.PACKET_STX;

                    // 수신 데이터 고정 길이 - 20121025
                    serialPort.ReceiveLength = BriteVoConstants.PACKET_LENGTH;

                    // serialPort 에 대한 패킷뷰어에 등록
                    if(packetViewerForm != null)
                        serialPort.RegisterCallback(packetViewerForm);

                    // serialPort 에 대한 KDesk에 등록
                    serialPort.RegisterCallback(this);

                    serialPort.StartListen();

                    // 전체 제어 그룹 활성화 - 20120308
                    gbAllHeat.Enabled = true;
                    gbAllLock.Enabled = true;
                    gbAllPower.Enabled = true;

                    // 버튼 활성화 - 20130531
                    btnAllLock.Enabled = true;
                    btnAllLock.Focus();

                    lblStatus.BackColor = Color.YellowGreen;
                    // 메뉴 활성화 - 20120308
                    tsmiConnect.Enabled = true;
                    tsmiDisconnect.Enabled = true;
                    // 패널(모든 컨트롤) 활성화 - 20120308
                    pnlMain.Enabled = true;

                    // 수신 감시 타이머 시작
                    roomRxCheckTimer.Start();
                }
            }
            catch(Exception ex) {
                Logger.log.Error("[" + this + "] * Port Connect Error : " + ex.GetBaseException());
            }
        }

        /// <summary>
        /// 수신 감시를 멈추고 화면 컨트롤을 연결 전 상태로 되돌림
        /// </summary>
        public void Reset() {
            // Group panels are not removed here. Stopping the timer only stops them from being
            // pruned.
            roomRxCheckTimer.Stop();
            // 전체 제어 그룹 비활성화 - 20120308
            gbAllHeat.Enabled = false;
            gbAllLock.Enabled = false;
            gbAllPower.Enabled = false;

            lblStatus.BackColor = Color.DimGray;
            tsmiConnect.Enabled = true;
            tsmiDisconnect.Enabled = false;
            pnlMain.Enabled = false;

            // 상태 표시 초기화
            tsslInfo.Text = "";
        }

        /// <summary>
        /// 난방 제어기 데이터 수신시간 체크 타임아웃 메서드 - 20121025
        /// </summary>
        public void CheckRoomControlRx(Object sender, ElapsedEventArgs e) {
            ArrayList delTemp = new ArrayList();
            GroupControl groupControl = null;

            // BriteVo 메인 스레드에서 그룹패널 삭제 - 20121214
            if(groupControlHash.Count > 0) {
                // Empty groups are collected and removed after the loop. Removing from the
                // Hashtable inside foreach would throw InvalidOperationException.
                foreach(DictionaryEntry de in groupControlHash) {
                    groupControl = (GroupControl)de.Value;
                    groupControl.CheckRoomControlRx();
                    if(groupControl.RoomCount == 0) {
                        // Removal from pnlMain goes through Invoke, which runs it at once on the
                        // form's thread, where the timer fires.
                        this.Invoke(new DeleteControlDelegate(pnlMain.Controls.Remove), new object[] { groupControl });
                        delTemp.Add(groupControl);
                    }
                }
            }

            if(delTemp.Count > 0) {
                foreach(Object o in delTemp) {
                    groupControl = (GroupControl)o;
                    groupControlHash.Remove(groupControl.GroupNo);
                }
                delTemp.RemoveRange(0, delTemp.Count);
            }

            // 존재하는 그룹 컨트롤 재배치
            ArrangeGroupControl();
        }

        private void DeleteRoomControl(byte groupNo, byte roomNo) {
            if(groupControlHash.Contains(groupNo)) {
                GroupControl groupControl = (GroupControl)groupControlHash[groupNo];
                groupControl.DeleteRoomControl(roomNo);
                // A group panel goes away with its last room. The rest are re-stacked only if any
                // remain.
                if(groupControl.RoomCount == 0) {
                    this.Invoke(new DeleteControlDelegate(pnlMain.Controls.Remove), new object[] { groupControl });
                    groupControlHash.Remove(groupNo);
                    if(groupControlHash.Count > 0) {
                        ArrangeGroupControl();          // 존재하는 그룹 컨트롤 재배치
                    }
                }
            }
        }

        /// <summary>
        ///  그룹 컨트롤 정보에 따라 존재하는 그룹 컨트롤 재배치
        /// </summary>
        public void ArrangeGroupControl() {
            GroupControl groupControl = null;

            int top = 0;

            // Reference Point Y
            top = lblReferencePoint.Location.Y;

            // The loop variable must stay a byte so ContainsKey matches the byte keys. Panels are
            // stacked top to bottom in group-number order, each below the previous one's height.
            for(byte i = 0; i < BriteVoConstants.MAX_COUNT_GROUP; i++) {
                if(groupControlHash.ContainsKey(i)) {
                    groupControl = ((GroupControl)groupControlHash[i]);
                    groupControl.Location = new Point(lblReferencePoint.Location.X, top);
                    top += groupControl.Height;
                }
            }

            // The proxy fills the scrollbar's place only while the real scrollbar is hidden.
            if(pnlMain.VerticalScroll.Visible) {
                HideVScrollBarProxy();
            }
            else {
                ShowVScrollBarProxy();
            }
        }

        #endregion

        #region ** 전체 전원, 난방, 외출, 잠금 제어 시작

        private void btnAllOn_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                // "전체전원", "ON"
                SendControlToAllPort(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, BriteVoConstants.CONTROL_TYPE_POWER, BriteVoConstants.CONTROL_POWER_ON, BriteVoConstants.PACKET_SPARE);

                GroupControl gTemp = null;

                foreach(DictionaryEntry de in groupControlHash) {
                    gTemp = (GroupControl)de.Value;
                    gTemp.FakeGroupPower(true);
                }
            }
        }

        private void btnAllOff_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                // "전체전원", "OFF"
                SendControlToAllPort(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, BriteVoConstants.CONTROL_TYPE_POWER, BriteVoConstants.CONTROL_POWER_OFF, BriteVoConstants.PACKET_SPARE);

                GroupControl gTemp = null;

                foreach(DictionaryEntry de in groupControlHash) {
                    gTemp = (GroupControl)de.Value;
                    gTemp.FakeGroupPower(false);
                }
            }
        }

        private void btnAllHeat_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                HeatForm heatForm = new HeatForm();
                // 0x80 is the same all-groups number used by the other all-room buttons.
                heatForm.GroupNo = BriteVoConstants.PACKET_ALL_GROUP;
                heatForm.SetTitle("전체 난방");
                heatForm.HeatType = heatType;
                heatForm.StartPosition = FormStartPosition.CenterParent;
                heatForm.ShowDialog(this);
                heatForm.Dispose();
                pnlMain.Select();
            }
        }

        private void btnAllStop_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                // "전체외출"
                SendControlToAllPort(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, BriteVoConstants.CONTROL_TYPE_HEAT, BriteVoConstants.CONTROL_HEAT_GOOUT, BriteVoConstants.PACKET_SPARE);

                GroupControl gTemp = null;

                foreach(DictionaryEntry de in groupControlHash) {
                    gTemp = (GroupControl)de.Value;
                    gTemp.FakeGroupHeat(true, 0);
                }
            }
        }

        // 각방 온도 +증가 버튼을 눌렀을 때 발생하는 event
        private void btnUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // DimGray marks a setpoint that has not been sent yet. SendTempControl sets it back to
            // DarkGray.
            lblTempSet.ForeColor = Color.DimGray;

            // 타이머가 실행중이라면 중지
            if(controlTimer.Enabled) {
                controlTimer.Stop();
            }

            // 버튼을 누를 때 바로 온도 변경 적용
            byte temperature = Convert.ToByte(lblTempSet.Text);

            // 온도값 증가
            temperature++;

            // 온돌난방 온도 제한
            if(heatType == BriteVoConstants.HEAT_TYPE_TEMP) {
                // Low-temperature range is 10-40 and high-temperature range is 30-60. The same
                // limits are repeated in UpTempSet, DownTempSet and btnDown_MouseDown and must be
                // kept in step.
                if(temperature > BriteVoConstants.TEMP_ROOM_MAX) {
                    temperature = BriteVoConstants.TEMP_ROOM_MAX;
                }
            }
            else if(heatType == BriteVoConstants.HEAT_TYPE_WATER) {      // 고온난방 온도 제한 - 20120328
                if(temperature > BriteVoConstants.TEMP_WATER_MAX) {
                    temperature = BriteVoConstants.TEMP_WATER_MAX;
                }
            }

            lblTempSet.Text = temperature.ToString();

            // 타이머 시작
            tempUpDownTimer = new Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
            tempUpDownTimer.SynchronizingObject = this;
            tempUpDownTimer.Elapsed += new ElapsedEventHandler(UpTempSet);
            tempUpDownTimer.AutoReset = true;
            tempUpDownTimer.Start();
        }

        // 타이머 작동에 따른 메서드
        private void UpTempSet(object sender, ElapsedEventArgs e) {
            byte temperature = Convert.ToByte(lblTempSet.Text);

            // 온도값 증가
            temperature++;

            if(heatType == BriteVoConstants.HEAT_TYPE_TEMP) {              // 저온난방 온도 제한 - 20120328
                if(temperature > BriteVoConstants.TEMP_ROOM_MAX) {
                    temperature = BriteVoConstants.TEMP_ROOM_MAX;
                }
            }
            else if(heatType == BriteVoConstants.HEAT_TYPE_WATER) {          // 고온난방 온도 제한 - 20120328
                if(temperature > BriteVoConstants.TEMP_WATER_MAX) {
                    temperature = BriteVoConstants.TEMP_WATER_MAX;
                }
            }

            lblTempSet.Text = temperature.ToString();
        }

        // 각방 온도 증가 Up 버튼을 떼었을 때 발생하는 event
        private void btnUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            tempUpDownTimer.Dispose();

            // Re-arms the 2-second one-shot that sends the final value.
            controlTimer.Start();
        }

        private void btnDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            lblTempSet.ForeColor = Color.DimGray;

            // 타이머가 실행중이라면 중지
            if(controlTimer.Enabled) {
                controlTimer.Stop();
            }

            // 버튼을 누를 때 바로 온도 변경 적용
            byte temperature = Convert.ToByte(lblTempSet.Text);

            // 온도값 감소
            temperature--;

            // 온돌난방 온도 제한
            if(heatType == BriteVoConstants.HEAT_TYPE_TEMP) {
                if(temperature < BriteVoConstants.TEMP_ROOM_MIN) {
                    temperature = BriteVoConstants.TEMP_ROOM_MIN;
                }
            }
            else if(heatType == BriteVoConstants.HEAT_TYPE_WATER) {
                if(temperature < BriteVoConstants.TEMP_WATER_MIN) {
                    temperature = BriteVoConstants.TEMP_WATER_MIN;
                }
            }

            lblTempSet.Text = temperature.ToString();

            // 타이머 시작
            tempUpDownTimer = new Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
            tempUpDownTimer.SynchronizingObject = this;
            tempUpDownTimer.Elapsed += new ElapsedEventHandler(DownTempSet);
            tempUpDownTimer.AutoReset = true;
            tempUpDownTimer.Start();
        }

        // 타이머 작동에 따른 메서드
        private void DownTempSet(object sender, ElapsedEventArgs e) {
            byte temperature = Convert.ToByte(lblTempSet.Text);

            // 온도값 감소
            temperature--;

            if(heatType == BriteVoConstants.HEAT_TYPE_TEMP) {              // 저온난방 온도 제한 - 20120328
                if(temperature < BriteVoConstants.TEMP_ROOM_MIN) {
                    temperature = BriteVoConstants.TEMP_ROOM_MIN;
                }
            }
            else if(heatType == BriteVoConstants.HEAT_TYPE_WATER) {          // 고온난방 온도 제한 - 20120328
                if(temperature < BriteVoConstants.TEMP_WATER_MIN) {
                    temperature = BriteVoConstants.TEMP_WATER_MIN;
                }
            }

            lblTempSet.Text = temperature.ToString();
        }

        // 각방 온도 감소 버튼을 떼었을 때 발생하는 event
        private void btnDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            tempUpDownTimer.Dispose();

            controlTimer.Start();
        }

        /// <summary>
        /// 2초 정지 후 온도 제어 값을 모든 컨버터 포트로 송신하는 이벤트 처리 메서드
        /// </summary>
        public void ControlTemp(Object sender, ElapsedEventArgs e) {
            // Sends the shown setpoint to all groups and rooms.
            SendTempControl(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, Convert.ToByte(lblTempSet.Text));
        }

        /// <summary>
        /// 온도 제어 값을 모든 컨버터 포트로 송신하고 그룹 제어패널에 반영
        /// </summary>
        /// <param name="groupNo">그룹 번호</param>
        /// <param name="roomNo">각방 번호</param>
        /// <param name="tempSet">온도 설정값</param>
        public void SendTempControl(byte groupNo, byte roomNo, byte tempSet) {
            // Any heat type other than 0x01 is sent as 0x02.
            byte tempHeatType = heatType == BriteVoConstants.HEAT_TYPE_TEMP ? BriteVoConstants.CONTROL_HEAT_TEMP : BriteVoConstants.CONTROL_HEAT_WATER;

            SendControlToAllPort(groupNo, roomNo, BriteVoConstants.CONTROL_TYPE_HEAT, tempHeatType, tempSet);

            GroupControl gTemp = null;

            if(groupNo == BriteVoConstants.PACKET_ALL_GROUP && roomNo == Byte.MaxValue) {
                if(groupControlHash.Count > 0) {
                    foreach(DictionaryEntry de in groupControlHash) {
                        gTemp = (GroupControl)de.Value;
                        // A setpoint of 0xfe is passed to the panels as 0.
                        if(tempSet == BriteVoConstants.PACKET_SPARE) {
                            gTemp.FakeGroupHeat(false, 0);
                        }
                        else {
                            gTemp.FakeGroupHeat(false, tempSet);
                        }
                    }
                }
            }
            else if(groupControlHash.ContainsKey(groupNo)) {
                gTemp = (GroupControl)groupControlHash[groupNo];
                if(tempSet == BriteVoConstants.PACKET_SPARE) {
                    gTemp.FakeGroupHeat(false, 0);
                }
                else {
                    gTemp.FakeGroupHeat(false, tempSet);
                }
            }
            // Marks the shown setpoint as sent.
            lblTempSet.ForeColor = Color.DarkGray;
        }

        private void btnAllLock_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                // "전체잠금", "ON"
                SendControlToAllPort(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, BriteVoConstants.CONTROL_TYPE_LOCK, BriteVoConstants.CONTROL_LOCK, BriteVoConstants.PACKET_SPARE);
                GroupControl gTemp = null;

                foreach(DictionaryEntry de in groupControlHash) {
                    gTemp = (GroupControl)de.Value;
                    gTemp.FakeGroupLocked(true);
                }
            }
        }

        private void btnAllUnlock_Click(object sender, EventArgs e) {
            if(groupControlHash.Count > 0) {
                // "전체잠금", "OFF"
                SendControlToAllPort(BriteVoConstants.PACKET_ALL_GROUP, Byte.MaxValue, BriteVoConstants.CONTROL_TYPE_LOCK, BriteVoConstants.CONTROL_UNLOCK, BriteVoConstants.PACKET_SPARE);
                GroupControl gTemp = null;

                foreach(DictionaryEntry de in groupControlHash) {
                    gTemp = (GroupControl)de.Value;
                    gTemp.FakeGroupLocked(false);
                }
            }
        }

        #endregion

        #region ** 메뉴 이벤트

        /// <summary>
        /// 프로그램 종료
        /// </summary>
        private void tsmiExit_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// 업데이트 확인
        /// </summary>
        private void tsmiUpdate_Click(object sender, EventArgs e) {
            // 업데이트 확인
            bool updateExists = false;
            KDUpdateChecker updateChecker = new KDUpdateChecker();
            updateChecker.UPDATE_SERVER_URL = BriteVoConstants.UPDATE_SERVER_URL;
            updateChecker.VERSION_INFO_FILE = BriteVoConstants.VERSION_INFO_FILE;
            updateChecker.UPDATE_LIST_FILE = BriteVoConstants.UPDATE_LIST_FILE;
            updateChecker.ReadConfigFile(Application.StartupPath + "\\" + BriteVoConstants.UPDATE_SETTING_FILE);

            if(updateChecker.IsNewUpdateExists(new Version(Application.ProductVersion))) {
                if(MessageBox.Show(BriteVoConstants.POP_UPDATE_ASK, Application.ProductName + " 업데이트 알림", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    updateExists = true;
                }
                else {
                    updateExists = false;
                }
            }
            else {
                MessageBox.Show(BriteVoConstants.POP_UPDATE_NOT_NEED, Application.ProductName + " 업데이트 알림", MessageBoxButtons.OK);
                updateExists = false;
            }

            if(updateExists) {
                Thread.Sleep(500);
                Close();
                // 윈도우 기본 시작 관리자 변경에 따른 수정(2013-06-11)
                Process.Start(Application.StartupPath + "\\" + BriteVoConstants.UPDATE_PROGRAM, updateChecker.UPDATE_SERVER_URL + " " + updateChecker.UPDATE_LIST_FILE + " \"" + Application.StartupPath + "\" " + Application.ProductName);
            }
        }

        /// <summary>
        /// 버전정보
        /// </summary>
        private void tsmiAbout_Click(object sender, EventArgs e) {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(this);
            aboutForm.Dispose();
        }

        /// <summary>
        /// 패킷 감시 (비밀번호 확인 후)
        /// </summary>
        private void tsmiPacketViewer_Click(object sender, EventArgs e) {
            ShowPasswordForm();
        }

        /// <summary>
        /// 연결 끊기
        /// </summary>
        private void tsmiDisconnect_Click(object sender, EventArgs e) {
            // Ports are closed before Reset so no further packets arrive for the reset UI.
            CloseAllSerialPort();
            Reset();
        }

        #endregion

        public void DisplayStatus(String msg) {
            tsslInfo.Text = msg;
        }

        public void WriteMsg(String str) {
        }

        public void AppendMsg(String str) {
        }

        public void ClearMsg() {
        }

        /// <summary>
        /// 각방 이름 수정 창 출력
        /// </summary>
        private void roomNameEditToolStripMenuItem_Click(object sender, EventArgs e) {
            if(this != null && roomNameEditForm == null) {
                try {
                    roomNameEditForm = new RoomNameEditForm();
                    roomNameEditForm.StartPosition = FormStartPosition.CenterParent;
                    roomNameEditForm.ShowDialog(this);
                    roomNameEditForm.Dispose();
                    roomNameEditForm = null;
                }
                catch {
                }
            }
            pnlMain.Select();
        }
    }
}
