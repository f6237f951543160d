/*
 * Shows one group of rooms as a row-wrapped panel of RoomControl children and sends group-wide
 * power, lock, heat and setpoint commands. Each received frame goes to UpdateRoomControl, which
 * creates or revives the room's control, fills unseen lower numbers with dummy placeholders and
 * rearranges the panel. A periodic call to CheckRoomControlRx ages live rooms and turns stale ones
 * into dummies or drops them. State shared by these paths is the room table, the live count
 * roomCount and heatType, which the last frame sets and the setpoint buttons and heat command
 * read. Group buttons send through controlSender and then update every child at once through its
 * Fake methods, without waiting for a reply frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using RenroLor.Building.BriteVo.Properties;

namespace RenroLor.Building.BriteVo
{
    public class GroupControl : System.Windows.Forms.UserControl
    {
        #region 지역변수
        /// <summary>
        /// Shown in lblGroupName and copied into each RoomControl when it is created, so it must be
        /// set before frames arrive.
        /// </summary>
        private byte groupNo;
        /// <summary>
        /// Width offered by the container; the control itself is drawn 22 pixels narrower.
        /// </summary>
        private int maxWidth;
        /// <summary>
        /// Chooses the setpoint limits, the type given to the heat dialog and the heat command
        /// value in SendTempControl.
        /// </summary>
        private byte heatType = BriteVoConstants.HEAT_TYPE_TEMP;

        /// <summary>
        /// Keys are boxed byte room numbers and values are live or dummy RoomControls; an int key
        /// of equal value would not match, which is why every lookup casts to byte.
        /// </summary>
        private Hashtable roomControlHash;

        /// <summary>
        /// Handed to each RoomControl at creation, so replacing it later does not reach rooms that
        /// already exist.
        /// </summary>
        private IKDesk controlSender;

        private System.Timers.Timer controlTimer;
        /// <summary>
        /// Created anew on each +/- press and disposed on release.
        /// </summary>
        private System.Timers.Timer tempUpDownTimer;

        /// <summary>
        /// Pixel margins around pnlGroup, used to size this control from the panel height.
        /// </summary>
        private int MARGIN_TOP_GROUP = 2;
        private int MARGIN_BOTTOM_GROUP = 3;
        private int MARGIN_RIGHT_GROUP = 3;

        /// <summary>
        /// Spacing between room controls, used by ArrangeRoomControl.
        /// </summary>
        private int MARGIN_TOP_ROOM = 2;
        private int MARGIN_LEFT_ROOM = 2;
        private int MARGIN_BOTTOM_ROOM = 7;

        /// <summary>
        /// Counts live (non-dummy) rooms only; -1 means no room has been created yet.
        /// </summary>
        private int roomCount = -1;
        #endregion

        #region Contructor Region

        /// <summary>
        /// Builds the designer children, the room table and the send timer; tempUpDownTimer exists
        /// only while a +/- button is held.
        /// </summary>
        public GroupControl()
        {
            // 이 호출은 Windows Forms 디자이너에 필요합니다.
            InitializeComponent();

            // 동기화된 Hashtable 생성
            roomControlHash = Hashtable.Synchronized(new Hashtable());

            // One-shot, 2 s after the +/- button is released, it sends the shown setpoint. Each
            // new press stops it, so only the last value is sent. It fires on this control's thread.
            controlTimer = new System.Timers.Timer(BriteVoConstants.TIMER_INTERVAL_TEMP_CONTROL_WAIT);
            controlTimer.SynchronizingObject = this;
            controlTimer.Elapsed += new ElapsedEventHandler(ControlTemp);
            controlTimer.AutoReset = false;
            // Starts stopped; only releasing a +/- button starts it.
            controlTimer.Enabled = false;
        }

        /// <summary>
        /// Empties the room panel so it holds only the controls that UpdateRoomControl adds.
        /// </summary>
        private void GroupControl_Load(object sender, EventArgs e)
        {
            // This turns off the cross-thread check for every control in the process. The timers
            // fire on this control's thread and UpdateRoomControl is called on the form's thread.
            Control.CheckForIllegalCrossThreadCalls = false;

            // 그룹패널의 컨트롤 초기화
            pnlGroup.Controls.Clear();
        }
        #endregion

        #region Property Region

        public byte GroupNo
        {
            get { return groupNo; }
            set
            {
                groupNo = value;

                // Only the label changes here; existing RoomControls keep the number they were
                // created with.
                lblGroupName.Text = groupNo.ToString();
            }
        }

        public int RoomCount
        {
            // Stays -1 until the first room is created, then tracks live rooms.
            get { return roomCount; }
        }

        public IKDesk ControlSender
        {
            // Write-only; read by the group buttons and passed to every new RoomControl.
            set { controlSender = value; }
        }

        public int MaxWidth
        {
            get { return maxWidth; }
            set
            {
                maxWidth = value;
                // With MaxWidth 915 the control is 893 wide and pnlGroup is 893 - 133 - 3 = 757,
                // the designer sizes.
                this.Width = maxWidth - 22;

                pnlGroup.Width = this.Width - pnlGroup.Location.X - MARGIN_RIGHT_GROUP;
                // ArrangeRoomControl reads the height of the last control it finds, so it is
                // skipped while there is no live room.
                if (roomCount > 0)
                {
                    ArrangeRoomControl();
                }
            }
        }
        #endregion

        #region Process Region
        /// <summary>
        /// Bytes 8 to 11 of the frame carry the room state; serialPort is kept on the room so its
        /// later commands use the port the room was heard on.
        /// </summary>
        public void UpdateRoomControl(Object serialPort, byte roomNo, byte[] data)
        {
            try
            {
                // Bit 3 of data[9] (the heat byte) picks the heat type for the whole group: set
                // gives 0x02, clear gives 0x01, so 0x09 gives 0x02 and 0x01 gives 0x01. Every frame
                // overwrites it, so the room that reported last decides it. A frame shorter than 12
                // bytes throws and is dropped by the empty catch below.
                heatType = ((data[9] & 0x08) != 0) ? BriteVoConstants.HEAT_TYPE_WATER : BriteVoConstants.HEAT_TYPE_TEMP;

                RoomControl roomControl = null;

                // roomNo is already a byte, so it matches the keys stored below.
                if (roomControlHash.ContainsKey(roomNo))
                {
                    // 기존에 생성된 방제어컨트롤이 있을 경우
                    roomControl = (RoomControl)roomControlHash[roomNo];

                    // A dummy that is now heard from becomes live in its existing slot, so no
                    // rearrangement is needed on this path.
                    if (roomControl.IsDummy() == true)
                    {
                        // 더미였는데 수신이 들어올 경우에는
                        roomControl.MakeSmart();
                        roomControl.ComPort = serialPort;

                        roomCount++;
                        lblGroupLiveCount.Text = roomCount.ToString();
                    }
                    
                    // 수신데이터를 로드
                    roomControl.SetState(data[8], data[9], data[10], data[11]);
                }
                else
                {
                    // 수신된방의 이전 방번호를 만나기 전까지 체크하여
                    // 이전번호에 해당하는 방이 생성되어 있지 않으면 수신된 방번호 위치에
                    // 더미 방컨트롤 을 생성해둔다.
                    for (int i = roomNo - 1; i > 0; i--)
                    {
                        // Walks down from the new number until an existing room is met: with rooms
                        // 1 and 2 present, a frame for room 6 creates dummies 5, 4 and 3. Room 0
                        // never gets a dummy, and a frame for room 0 creates none.
                        if (roomControlHash.ContainsKey((byte)i))
                        {
                            break;
                        }
                        else
                        {
                            // The dummy gets group, number and sender now so MakeSmart can later
                            // turn it live with only a port added.
                            RoomControl dummyRoomControl = new RoomControl();
                            dummyRoomControl.GroupNo = this.GroupNo;
                            dummyRoomControl.RoomNo = (byte)i;

                            dummyRoomControl.ControlSender = this.controlSender;

                            dummyRoomControl.MakeDummy();

                            // Cannot hit a duplicate key, since ContainsKey just returned false
                            // for this number.
                            roomControlHash.Add((byte)i, dummyRoomControl);
                            // Invoke runs the add synchronously on this control's thread.
                            this.Invoke(new AddControlDelegate(pnlGroup.Controls.Add), new object[] { dummyRoomControl });
                        }
                    }

                    // 수신된 방번호를 가진 스마트 방제어컨트롤 생성
                    roomControl = new RoomControl();
                    roomControl.GroupNo = this.GroupNo;
                    roomControl.RoomNo = roomNo;

                    roomControl.ControlSender = this.controlSender;
                    roomControl.ComPort = serialPort;

                    // 생성한 방제어컨트롤에 수신메시지 데이터 적용
                    roomControl.SetState(data[8], data[9], data[10], data[11]);

                    // 생성된 방제어컨트롤를 Hashtable 에 등록
                    roomControlHash.Add(roomNo, roomControl);

                    // Moves from the "never created" state to zero so the increment below makes
                    // the first room count as 1.
                    if (roomCount == -1)
                    {
                        roomCount = 0;
                    }

                    roomCount++;
                    lblGroupLiveCount.Text = roomCount.ToString();

                    // 방컨트롤 을 그룹제어패널 에 추가하고 다시 배치한다.
                    this.Invoke(new AddControlDelegate(pnlGroup.Controls.Add), new object[] { roomControl });

                    // Rearranges after the new room and any dummies are in the panel, so every
                    // placeholder takes a slot too.
                    ArrangeRoomControl();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Places rooms left to right in ascending number, wrapping to a new row when the next one
        /// would reach the panel's right edge, then sizes the panel and this control to the row
        /// count. Requires at least one room in the table, since the last control found supplies
        /// the height.
        /// </summary>
        private void ArrangeRoomControl()
        {
            RoomControl roomControl = null;

            int roomControlDrawIndexV = 0;
            int roomControlDrawIndexH = 0;

            // 255 즉, 단지내 최대 방갯수(255)만큼 루프 수행
            for (byte i = 0; i < BriteVoConstants.MAX_COUNT_ROOM; i++)
            {
                if (roomControlHash.ContainsKey(i))
                {
                    // 방컨트롤이 존재할 경우
                    roomControl = (RoomControl)roomControlHash[i];

                    // With 60-pixel rooms and a 757-pixel panel, slot 11 ends at 2 + 62 × 11 + 60
                    // = 744, while slot 12 would end at 806, so twelve rooms fit per row. A panel
                    // narrower than one room wraps even at slot 0, leaving the first row empty.
                    if (MARGIN_LEFT_ROOM + (roomControl.Width + MARGIN_LEFT_ROOM) * roomControlDrawIndexH + roomControl.Width >= pnlGroup.Width)
                    {
                        roomControlDrawIndexV++;
                        roomControlDrawIndexH = 0;
                    }

                    // y is (2 + Height) × row + 2, so rows sit MARGIN_TOP_ROOM apart.
                    roomControl.Location = new Point(MARGIN_LEFT_ROOM + (roomControl.Width + MARGIN_LEFT_ROOM) * roomControlDrawIndexH, (MARGIN_TOP_ROOM + roomControl.Height) * roomControlDrawIndexV + MARGIN_TOP_ROOM);
                    roomControlDrawIndexH++;
                }
            }

            // With 48-pixel rooms in two rows the panel is 50 × 2 + 7 = 107 high and this control
            // 2 + 107 + 3 = 112.
            pnlGroup.Height = (MARGIN_TOP_ROOM + roomControl.Height) * (roomControlDrawIndexV + 1) + MARGIN_BOTTOM_ROOM;
            this.Height = MARGIN_TOP_GROUP + pnlGroup.Height + MARGIN_BOTTOM_GROUP;
        }

        /// <summary>
        /// 호출될 때마다 방제어기별 마지막 수신 후 경과 횟수를 증가시켜
        /// 12회를 넘도록 수신하지 못했을 경우 방제어기 컨트롤을 더미로 만들거나 삭제한다.
        /// </summary>
        public void CheckRoomControlRx()
        {
            // Scans from 255 down so a stale room can tell whether any room above it is being
            // kept. Removals are queued in removeKey and applied after the scan. Room 0 is never
            // aged.
            if (roomControlHash.Count > 0)
            {
                ArrayList removeKey = new ArrayList(0);
                RoomControl roomControl = null;

                // 방 번호마다 Loop: 번호가 빈 곳이 있어도 가장 높은 방부터 본다
                for (int i = Byte.MaxValue; i > 0; i--)
                {
                    if (roomControlHash.ContainsKey((byte)i))
                    {
                        roomControl = (RoomControl)roomControlHash[(byte)i];

                        // 스마트 방제어패널인 경우에만 수신정보 체크
                        if (roomControl.IsDummy() == false)
                        {
                            // 방별 마지막 수신후 경과값을 증가하다가 12를 넘어갈 경우
                            roomControl.ChecksAfterLastRx += 1;

                            // Only live rooms are aged; dummies are never counted or removed in
                            // this branch.
                            if (roomControl.ChecksAfterLastRx > BriteVoConstants.COUNT_ROOM_RX_WAIT)
                            {
                                // A stale room with a room above it, not already queued, becomes a
                                // dummy to hold its slot. Otherwise it is at the top and is
                                // removed. With rooms 1 to 3 live and both 2 and 3 stale, 3 is
                                // removed first, and since "3" is then queued, 2 is removed too.
                                if (!removeKey.Contains((i + 1).ToString()) && roomControlHash.ContainsKey((byte)(roomControl.RoomNo + 1)))
                                {
                                    roomControl.MakeDummy();
                                    roomCount--;
                                    lblGroupLiveCount.Text = roomCount.ToString();
                                    // The dummy case skips the cleanup below, since rooms above
                                    // still need the slots beneath them.
                                    continue;
                                }
                                else
                                {
                                    this.Invoke(new DeleteControlDelegate(pnlGroup.Controls.Remove), new object[] { roomControl });
                                    removeKey.Add(i.ToString());

                                    roomCount--;
                                    lblGroupLiveCount.Text = roomCount.ToString();
                                }

                                // After removing the top room, dummies directly below it down to
                                // the next live room are removed as well. Rooms 1 live, 2 dummy
                                // and 3 stale end with only room 1 left.
                                RoomControl prevControl = null;
                                for (int k = roomControl.RoomNo - 1; k > 0; k--)
                                {
                                    if (roomControlHash.ContainsKey((byte)k))
                                    {
                                        // 이전 방컨트롤이 존재할 경우
                                        prevControl = (RoomControl)roomControlHash[(byte)k];

                                        if (prevControl.IsDummy() == false)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            this.Invoke(new DeleteControlDelegate(pnlGroup.Controls.Remove), new object[] { prevControl });

                                            removeKey.Add(k.ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // 수신시간이 지나간 방제어기 패널 삭제
                if (removeKey.Count > 0)
                {
                    foreach (String key in removeKey)
                    {
                        // Keys were queued as strings, so they are parsed back to bytes to match
                        // the table's keys.
                        byte hashKey = Byte.Parse(key);
                        roomControlHash.Remove(hashKey);
                    }

                    // 방 컨트롤이 삭제되었으므로 각 컨트롤에 대한 재배치
                    removeKey.RemoveRange(0, removeKey.Count);

                    // Skipped when the table is now empty, since ArrangeRoomControl needs a room
                    // to read the height from.
                    if (roomControlHash.Count > 0)
                    {
                        ArrangeRoomControl();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the room outright with no dummy left behind, so higher rooms move left when the
        /// panel is rearranged.
        /// </summary>
        public void DeleteRoomControl(byte roomNo)
        {
            if (roomControlHash.ContainsKey(roomNo))
            {
                RoomControl roomControl = (RoomControl)roomControlHash[roomNo];

                this.Invoke(new DeleteControlDelegate(pnlGroup.Controls.Remove), new object[] { roomControl });

                roomControlHash.Remove(roomNo);

                // 더미는 세지 않으므로 살아 있는 방일 때만 줄인다.
                if (roomControl.IsDummy() == false)
                {
                    roomCount--;
                }
                lblGroupLiveCount.Text = roomCount.ToString();

                if (roomControlHash.Count > 0)
                {
                    ArrangeRoomControl();
                }
            }
        }

        /// <summary>
        /// Sends power-on for the group with 0xFF in the room position, then shows every child,
        /// dummies included, as on without waiting for a frame.
        /// </summary>
        private void btnGroupOn_Click(object sender, EventArgs e)
        {
            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_POWER, BriteVoConstants.CONTROL_POWER_ON, BriteVoConstants.PACKET_SPARE);

            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakePower(true);
            }
        }

        /// <summary>
        /// Same as the on button with the power-off value and FakePower(false).
        /// </summary>
        private void btnGroupOff_Click(object sender, EventArgs e)
        {
            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_POWER, BriteVoConstants.CONTROL_POWER_OFF, BriteVoConstants.PACKET_SPARE);

            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakePower(false);
            }
        }

        /// <summary>
        /// Sends lock to the group and shows every child as locked at once.
        /// </summary>
        private void btnGroupLock_Click(object sender, EventArgs e)
        {
            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_LOCK, BriteVoConstants.CONTROL_LOCK, BriteVoConstants.PACKET_SPARE);

            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakeLocked(true);
            }
        }

        private void btnGroupUnlock_Click(object sender, EventArgs e)
        {
            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_LOCK, BriteVoConstants.CONTROL_UNLOCK, BriteVoConstants.PACKET_SPARE);

            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakeLocked(false);
            }
        }

        /// <summary>
        /// Opens the heat dialog modally with the group number and the heat type from the last
        /// frame, then disposes it after it closes.
        /// </summary>
        private void btnGroupHeat_Click(object sender, EventArgs e)
        {
            HeatForm heatForm = new HeatForm();
            heatForm.GroupNo = this.groupNo;
            heatForm.SetTitle(this.groupNo+"그룹 난방");
            heatForm.HeatType = heatType;
            heatForm.StartPosition = FormStartPosition.CenterParent;
            heatForm.ShowDialog(this);
            heatForm.Dispose();
        }

        private void btnGroupStop_Click(object sender, EventArgs e)
        {
            // Sends the go-out heat command and shows every room in go-out state with a 0
            // setpoint.
            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_HEAT, BriteVoConstants.CONTROL_HEAT_GOOUT, BriteVoConstants.PACKET_SPARE);

            RoomControl fromRoomControl = null;
            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakeHeat(true, 0x00);
            }
        }

        private void btnUp_MouseDown(object sender, MouseEventArgs e)
        {
            // Grey text marks a setpoint not yet sent; SendTempControl sets it back to DarkGray.
            lblTempSet.ForeColor = Color.DimGray;

            // Stopping the pending send means it restarts from release, so only the final value
            // goes out.
            if (controlTimer.Enabled == true)
            {
                controlTimer.Stop();
            }

            // The label text is the only store of the setpoint and starts at "10".
            byte setTemp = Convert.ToByte(lblTempSet.Text);
            setTemp++;

            // Limits are 10 to 40 for type 0x01 and 30 to 60 for type 0x02. Before any frame
            // arrives heatType is 0x01.
            if (heatType == BriteVoConstants.HEAT_TYPE_TEMP)
            {
                if (setTemp > BriteVoConstants.TEMP_ROOM_MAX)
                {
                    setTemp = BriteVoConstants.TEMP_ROOM_MAX;
                }
            }
            else if (heatType == BriteVoConstants.HEAT_TYPE_WATER)
            {
                if (setTemp > BriteVoConstants.TEMP_WATER_MAX)
                {
                    setTemp = BriteVoConstants.TEMP_WATER_MAX;
                }
            }

            lblTempSet.Text = setTemp + "";

            // Repeats every 300 ms while the button is held. Elapsed runs on this control's
            // thread.
            tempUpDownTimer = new System.Timers.Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
            // Each press makes its own timer, so its Elapsed handler runs on this control's
            // thread.
            tempUpDownTimer.SynchronizingObject = this;
            tempUpDownTimer.Elapsed += new ElapsedEventHandler(UpTempSet);
            tempUpDownTimer.AutoReset = true;
            tempUpDownTimer.Start();
        }

        /// <summary>
        /// Repeats the press step once per tick while the button is held, with the same upper
        /// clamp.
        /// </summary>
        private void UpTempSet(object sender, ElapsedEventArgs e)
        {
            byte setTemp = Convert.ToByte(lblTempSet.Text);
            setTemp++;

            if (heatType == BriteVoConstants.HEAT_TYPE_TEMP)
            {
                if (setTemp > BriteVoConstants.TEMP_ROOM_MAX)
                {
                    setTemp = BriteVoConstants.TEMP_ROOM_MAX;
                }
            }
            else if (heatType == BriteVoConstants.HEAT_TYPE_WATER)
            {
                if (setTemp > BriteVoConstants.TEMP_WATER_MAX)
                {
                    setTemp = BriteVoConstants.TEMP_WATER_MAX;
                }
            }

            lblTempSet.Text = setTemp + "";
        }

        private void btnUp_MouseUp(object sender, MouseEventArgs e)
        {
            // Disposing stops the repeat; starting controlTimer sends the value after the wait
            // unless another press stops it first.
            tempUpDownTimer.Dispose();
            controlTimer.Start();
        }

        private void btnDown_MouseDown(object sender, MouseEventArgs e)
        {
            // Mirror of btnUp_MouseDown, stepping down and applying only the lower limit: in type
            // 0x02, 30 becomes 29 and is clamped back to 30.
            lblTempSet.ForeColor = Color.DimGray;

            if (controlTimer.Enabled == true)
            {
                controlTimer.Stop();
            }

            byte setTemp = Convert.ToByte(lblTempSet.Text);
            setTemp--;

            if (heatType == BriteVoConstants.HEAT_TYPE_TEMP)
            {
                if (setTemp < BriteVoConstants.TEMP_ROOM_MIN)
                {
                    setTemp = BriteVoConstants.TEMP_ROOM_MIN;
                }
            }
            else if (heatType == BriteVoConstants.HEAT_TYPE_WATER)
            {
                if (setTemp < BriteVoConstants.TEMP_WATER_MIN)
                {
                    setTemp = BriteVoConstants.TEMP_WATER_MIN;
                }
            }

            lblTempSet.Text = setTemp + "";

            // Repeats DownTempSet while held, disposed again on release.
            tempUpDownTimer = new System.Timers.Timer(BriteVoConstants.TEMP_UPDOWN_WAIT);
            tempUpDownTimer.SynchronizingObject = this;
            tempUpDownTimer.Elapsed += new ElapsedEventHandler(DownTempSet);
            tempUpDownTimer.AutoReset = true;
            tempUpDownTimer.Start();
        }

        private void DownTempSet(object sender, ElapsedEventArgs e)
        {
            // Repeats the step down once per tick while held, with the same lower clamp.
            byte setTemp = Convert.ToByte(lblTempSet.Text);
            setTemp--;

            if (heatType == BriteVoConstants.HEAT_TYPE_TEMP)
            {
                if (setTemp < BriteVoConstants.TEMP_ROOM_MIN)
                {
                    setTemp = BriteVoConstants.TEMP_ROOM_MIN;
                }
            }
            else if (heatType == BriteVoConstants.HEAT_TYPE_WATER)
            {
                if (setTemp < BriteVoConstants.TEMP_WATER_MIN)
                {
                    setTemp = BriteVoConstants.TEMP_WATER_MIN;
                }
            }

            lblTempSet.Text = setTemp + "";
        }

        private void btnDown_MouseUp(object sender, MouseEventArgs e)
        {
            // Same release handling as for the + button.
            tempUpDownTimer.Dispose();
            controlTimer.Start();
        }

        public void ControlTemp(Object sender, ElapsedEventArgs e)
        {
            // Reads the label when the timer fires, so it sends the value reached after all
            // repeats.
            SendTempControl(Convert.ToByte(lblTempSet.Text));
        }

        /// <summary>
        /// Maps heat type 0x01 to the temperature command value and every other type to the water
        /// value, sends it with the setpoint to the whole group, then shows the new setpoint on
        /// every room.
        /// </summary>
        public void SendTempControl(byte tempSet)
        {
            byte heatTypeValue = (heatType == BriteVoConstants.HEAT_TYPE_TEMP) ? BriteVoConstants.CONTROL_HEAT_TEMP : BriteVoConstants.CONTROL_HEAT_WATER;

            controlSender.SendControlToAllPort(groupNo, 0xFF, BriteVoConstants.CONTROL_TYPE_HEAT, heatTypeValue, tempSet);

            RoomControl fromRoomControl = null;
            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;

                // A setpoint equal to PACKET_SPARE is shown on the rooms as 0 rather than as that
                // value.
                if (tempSet == BriteVoConstants.PACKET_SPARE)
                {
                    fromRoomControl.FakeHeat(false, 0x00);
                }
                else
                {
                    fromRoomControl.FakeHeat(false, tempSet);
                }
            }

            // Marks the shown setpoint as sent.
            lblTempSet.ForeColor = Color.DarkGray;
        }

        /// <summary>
        /// Updates the views only and sends nothing, for callers that already sent the command.
        /// </summary>
        public void FakeGroupLocked(bool value)
        {
            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakeLocked(value);
            }
        }

        /// <summary>
        /// View-only power update for every room, dummies included.
        /// </summary>
        public void FakeGroupPower(bool value)
        {
            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakePower(value);
            }
        }

        /// <summary>
        /// View-only heat update passing goOutValue and roomTemp to every room unchanged.
        /// </summary>
        public void FakeGroupHeat(bool goOutValue, byte roomTemp)
        {
            RoomControl fromRoomControl = null;

            foreach (DictionaryEntry target in roomControlHash)
            {
                fromRoomControl = (RoomControl)target.Value;
                fromRoomControl.FakeHeat(goOutValue, roomTemp);
            }
        }
        #endregion

        #region 컨트롤러 폼 디자이너에서 생성한 코드
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblGroupName;
        /// <summary>
        /// Shows roomCount, the live rooms only.
        /// </summary>
        private System.Windows.Forms.Label lblGroupLiveCount;
        /// <summary>
        /// Holds the room controls; ArrangeRoomControl sets its height and MaxWidth its width.
        /// </summary>
        private System.Windows.Forms.Panel pnlGroup;
        private System.Windows.Forms.Button btnGroupHeat;
        private System.Windows.Forms.Button btnGroupStop;
        private System.Windows.Forms.Panel pnlGroupName;
        private System.Windows.Forms.Label lblGroupSymbol;
        private System.Windows.Forms.Button btnGroupOn;
        private System.Windows.Forms.Button btnGroupOff;
        private System.Windows.Forms.Button btnGroupLock;
        private System.Windows.Forms.Button btnGroupUnlock;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        /// <summary>
        /// Its text is the setpoint, parsed with Convert.ToByte on every step and on send.
        /// </summary>
        private System.Windows.Forms.Label lblTempSet;
        private System.Windows.Forms.Label lblDummy;

        #endregion
        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region 컴포넌트 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblGroupName = new System.Windows.Forms.Label();
            this.lblGroupLiveCount = new System.Windows.Forms.Label();
            this.btnGroupHeat = new System.Windows.Forms.Button();
            this.btnGroupStop = new System.Windows.Forms.Button();
            this.pnlGroupName = new System.Windows.Forms.Panel();
            this.lblGroupSymbol = new System.Windows.Forms.Label();
            this.pnlGroup = new System.Windows.Forms.Panel();
            this.btnGroupOn = new System.Windows.Forms.Button();
            this.btnGroupOff = new System.Windows.Forms.Button();
            this.btnGroupLock = new System.Windows.Forms.Button();
            this.btnGroupUnlock = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblTempSet = new System.Windows.Forms.Label();
            this.lblDummy = new System.Windows.Forms.Label();
            this.pnlGroupName.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblGroupName
            // 
            this.lblGroupName.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupName.Font = new System.Drawing.Font("굴림", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblGroupName.ForeColor = System.Drawing.Color.White;
            this.lblGroupName.Location = new System.Drawing.Point(-4, 8);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(136, 42);
            this.lblGroupName.TabIndex = 1;
            this.lblGroupName.Text = "9999";
            this.lblGroupName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGroupLiveCount
            // 
            this.lblGroupLiveCount.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupLiveCount.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblGroupLiveCount.ForeColor = System.Drawing.Color.Gainsboro;
            this.lblGroupLiveCount.Location = new System.Drawing.Point(107, 7);
            this.lblGroupLiveCount.Name = "lblGroupLiveCount";
            this.lblGroupLiveCount.Size = new System.Drawing.Size(19, 17);
            this.lblGroupLiveCount.TabIndex = 2;
            this.lblGroupLiveCount.Text = "88";
            this.lblGroupLiveCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnGroupHeat
            // 
            this.btnGroupHeat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGroupHeat.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupHeat.ForeColor = System.Drawing.Color.Black;
            this.btnGroupHeat.Location = new System.Drawing.Point(89, 64);
            this.btnGroupHeat.Name = "btnGroupHeat";
            this.btnGroupHeat.Size = new System.Drawing.Size(38, 42);
            this.btnGroupHeat.TabIndex = 3;
            this.btnGroupHeat.Text = "난방";
            this.btnGroupHeat.UseVisualStyleBackColor = true;
            this.btnGroupHeat.Click += new System.EventHandler(this.btnGroupHeat_Click);
            // 
            // btnGroupStop
            // 
            this.btnGroupStop.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupStop.ForeColor = System.Drawing.Color.Black;
            this.btnGroupStop.Location = new System.Drawing.Point(-37, 86);
            this.btnGroupStop.Name = "btnGroupStop";
            this.btnGroupStop.Size = new System.Drawing.Size(38, 20);
            this.btnGroupStop.TabIndex = 4;
            this.btnGroupStop.Text = "외출";
            this.btnGroupStop.UseVisualStyleBackColor = true;
            this.btnGroupStop.Click += new System.EventHandler(this.btnGroupStop_Click);
            // 
            // pnlGroupName
            // 
            this.pnlGroupName.BackColor = System.Drawing.Color.OliveDrab;
            this.pnlGroupName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlGroupName.Controls.Add(this.lblGroupSymbol);
            this.pnlGroupName.Controls.Add(this.lblGroupName);
            this.pnlGroupName.Location = new System.Drawing.Point(4, 5);
            this.pnlGroupName.Name = "pnlGroupName";
            this.pnlGroupName.Size = new System.Drawing.Size(127, 57);
            this.pnlGroupName.TabIndex = 6;
            // 
            // lblGroupSymbol
            // 
            this.lblGroupSymbol.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupSymbol.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblGroupSymbol.ForeColor = System.Drawing.Color.White;
            this.lblGroupSymbol.Location = new System.Drawing.Point(-2, 2);
            this.lblGroupSymbol.Name = "lblGroupSymbol";
            this.lblGroupSymbol.Size = new System.Drawing.Size(29, 12);
            this.lblGroupSymbol.TabIndex = 0;
            this.lblGroupSymbol.Text = "그룹";
            // 
            // pnlGroup
            // 
            this.pnlGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnlGroup.BackgroundImage = global::RenroLor.Building.BriteVo.Properties.Resources.patternGroup;
            this.pnlGroup.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlGroup.ForeColor = System.Drawing.Color.Black;
            this.pnlGroup.Location = new System.Drawing.Point(133, 2);
            this.pnlGroup.Name = "pnlGroup";
            this.pnlGroup.Size = new System.Drawing.Size(757, 109);
            this.pnlGroup.TabIndex = 0;
            // 
            // btnGroupOn
            // 
            this.btnGroupOn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGroupOn.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupOn.ForeColor = System.Drawing.Color.Black;
            this.btnGroupOn.Location = new System.Drawing.Point(7, 64);
            this.btnGroupOn.Name = "btnGroupOn";
            this.btnGroupOn.Size = new System.Drawing.Size(38, 20);
            this.btnGroupOn.TabIndex = 3;
            this.btnGroupOn.Text = "ON";
            this.btnGroupOn.UseVisualStyleBackColor = true;
            this.btnGroupOn.Click += new System.EventHandler(this.btnGroupOn_Click);
            // 
            // btnGroupOff
            // 
            this.btnGroupOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGroupOff.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupOff.ForeColor = System.Drawing.Color.Black;
            this.btnGroupOff.Location = new System.Drawing.Point(7, 86);
            this.btnGroupOff.Name = "btnGroupOff";
            this.btnGroupOff.Size = new System.Drawing.Size(38, 20);
            this.btnGroupOff.TabIndex = 4;
            this.btnGroupOff.Text = "OFF";
            this.btnGroupOff.UseVisualStyleBackColor = true;
            this.btnGroupOff.Click += new System.EventHandler(this.btnGroupOff_Click);
            // 
            // btnGroupLock
            // 
            this.btnGroupLock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGroupLock.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupLock.ForeColor = System.Drawing.Color.Black;
            this.btnGroupLock.Location = new System.Drawing.Point(48, 64);
            this.btnGroupLock.Name = "btnGroupLock";
            this.btnGroupLock.Size = new System.Drawing.Size(38, 20);
            this.btnGroupLock.TabIndex = 3;
            this.btnGroupLock.Text = "잠금";
            this.btnGroupLock.UseVisualStyleBackColor = true;
            this.btnGroupLock.Click += new System.EventHandler(this.btnGroupLock_Click);
            // 
            // btnGroupUnlock
            // 
            this.btnGroupUnlock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGroupUnlock.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnGroupUnlock.ForeColor = System.Drawing.Color.Black;
            this.btnGroupUnlock.Location = new System.Drawing.Point(48, 86);
            this.btnGroupUnlock.Name = "btnGroupUnlock";
            this.btnGroupUnlock.Size = new System.Drawing.Size(38, 20);
            this.btnGroupUnlock.TabIndex = 4;
            this.btnGroupUnlock.Text = "해제";
            this.btnGroupUnlock.UseVisualStyleBackColor = true;
            this.btnGroupUnlock.Click += new System.EventHandler(this.btnGroupUnlock_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnUp.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnUp.ForeColor = System.Drawing.Color.Black;
            this.btnUp.Location = new System.Drawing.Point(106, 17);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(20, 20);
            this.btnUp.TabIndex = 10;
            this.btnUp.Text = "+";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseDown);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseUp);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.SystemColors.Control;
            this.btnDown.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnDown.ForeColor = System.Drawing.Color.Black;
            this.btnDown.Location = new System.Drawing.Point(106, 40);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(20, 20);
            this.btnDown.TabIndex = 9;
            this.btnDown.Text = "-";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseDown);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseUp);
            // 
            // lblTempSet
            // 
            this.lblTempSet.BackColor = System.Drawing.Color.White;
            this.lblTempSet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTempSet.Font = new System.Drawing.Font("굴림", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTempSet.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTempSet.Location = new System.Drawing.Point(67, 28);
            this.lblTempSet.Name = "lblTempSet";
            this.lblTempSet.Size = new System.Drawing.Size(35, 23);
            this.lblTempSet.TabIndex = 11;
            this.lblTempSet.Text = "10";
            this.lblTempSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDummy
            // 
            this.lblDummy.BackColor = System.Drawing.Color.Transparent;
            this.lblDummy.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblDummy.ForeColor = System.Drawing.Color.DimGray;
            this.lblDummy.Location = new System.Drawing.Point(64, 13);
            this.lblDummy.Name = "lblDummy";
            this.lblDummy.Size = new System.Drawing.Size(54, 11);
            this.lblDummy.TabIndex = 105;
            this.lblDummy.Text = "설정온도";
            // 
            // GroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnGroupStop);
            this.Controls.Add(this.pnlGroup);
            this.Controls.Add(this.pnlGroupName);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lblDummy);
            this.Controls.Add(this.lblTempSet);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnGroupHeat);
            this.Controls.Add(this.btnGroupOn);
            this.Controls.Add(this.btnGroupOff);
            this.Controls.Add(this.btnGroupLock);
            this.Controls.Add(this.btnGroupUnlock);
            this.Controls.Add(this.lblGroupLiveCount);
            this.Name = "GroupControl";
            this.Size = new System.Drawing.Size(893, 114);
            this.Load += new System.EventHandler(this.GroupControl_Load);
            this.pnlGroupName.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
