/*
 * Drives the BriteVo main window end to end against a simulated converter. Device plays the far
 * end of the serial link, Frames builds the 14-byte status and control frames, and Ui runs every
 * form call on the single window thread. Most tests open a window through Connected and send
 * status frames with Device.Report, which returns only after the program has acked and handled
 * each frame. They then read the program's private tables by reflection and read the control
 * frames it writes back. Dispose closes every window before it kills the device's link.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RenroLor.Building.BriteVo;
using RenroLor.Serial;
using Xunit;

namespace BriteVo.Tests
{
    /// <summary>
    /// Converters, status frames and control frames, through BriteVoForm and Communicator over a pty.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own COM name and
        /// socat process.
        /// </summary>
        private readonly Device device = new Device();

        public void Dispose()
        {
            // Windows are closed before the device is disposed, so the program does not keep a
            // link whose far end is already gone.
            Ui.CloseAll();
            device.Dispose();
        }

        /// <summary>
        /// Opens the main window with its converter dialog already closed and connects the device's
        /// port on the window thread. It then registers the device's watcher on the Communicator
        /// that the form stored under that port name. The watcher is added after the program's own
        /// callback, which is what lets Report wait until a frame is handled. DialogTests reuses
        /// this helper.
        /// </summary>
        internal static BriteVoForm Connected(Device device)
        {
            BriteVoForm form = Ui.OpenMainForm();
            Ui.Run(() => form.Connect(device.Port, 0));
            device.Watch(Ui.Run(() => (Communicator)Ports(form)[device.Port]));
            return form;
        }

        /// <summary>
        /// Looks up the form's private groupControlHash. The key is a boxed byte, so only byte keys
        /// match. A missing group gives null, which the tests use to assert that no group panel
        /// exists.
        /// </summary>
        internal static GroupControl Group(BriteVoForm form, byte groupNo)
        {
            return Ui.Run(() => (GroupControl)((Hashtable)Ui.Field(form, "groupControlHash"))[groupNo]);
        }

        internal static RoomControl Room(GroupControl group, byte roomNo)
        {
            // The same lookup one level down, in the group's roomControlHash. Dummy rooms are
            // entries too, as the first test shows.
            return Ui.Run(() => (RoomControl)((Hashtable)Ui.Field(group, "roomControlHash"))[roomNo]);
        }

        private static Hashtable Ports(BriteVoForm form)
        {
            // The form's open Communicators, keyed by port name.
            return (Hashtable)Ui.Field(form, "serialPortHash");
        }

        [Fact]
        public void Status_frames_are_acked_and_shown_on_group_and_room_panels()
        {
            BriteVoForm form = Connected(device);
            device.Report(3, 5, 0x10, 0x03, 22, 25);   // locked, power on, valve open
            device.Report(3, 6, 0x00, 0x00, 20, 24);   // power off
            device.Report(3, 7, 0x00, 0x11, 19, 24);   // away
            device.Report(3, 8, 0x01, 0x01, 21, 24);   // error

            // Reporting rooms 5 to 8 fills the slots below them with dummy rooms 1 to 4. RoomCount
            // counts only the four real rooms.
            GroupControl group = Group(form, 3);
            Assert.True(Ui.Run(() => ((Control)form).Controls.Find("pnlMain", true)[0].Contains(group)));
            Assert.Equal(4, group.RoomCount);
            for (byte dummy = 1; dummy <= 4; dummy++)
            {
                Assert.True(Room(group, dummy).IsDummy());
            }

            RoomControl room = Room(group, 5);
            Assert.False(room.IsDummy());
            // With no saved name, the panel shows the default name for group 3, room 5.
            Assert.Equal("305호", Ui.Text(room, "lblRoomName"));
            Assert.Equal("22", Ui.Text(room, "lblTemp"));
            Assert.Equal("25", Ui.Text(room, "lblTempSet"));
            Assert.NotNull(Ui.Run(() => ((PictureBox)Ui.Field(room, "pcbLocked")).Image));
            // The open valve of room 5 shows as a red background on its valve label.
            Assert.Equal(System.Drawing.Color.Red, Ui.Run(() => ((Label)Ui.Field(room, "lblValve")).BackColor));

            // Power off and away replace the set point text with a label, and an error replaces
            // the temperature text.
            Assert.Equal(BriteVoConstants.LABEL_ROOM_POWER_OFF, Ui.Text(Room(group, 6), "lblTempSet"));
            Assert.Null(Ui.Run(() => ((PictureBox)Ui.Field(Room(group, 6), "pcbLocked")).Image));
            Assert.Equal(BriteVoConstants.LABEL_ROOM_GOOUT, Ui.Text(Room(group, 7), "lblTempSet"));
            Assert.Equal(BriteVoConstants.ERROR_ROOM_DEFAULT, Ui.Text(Room(group, 8), "lblTemp"));
        }

        [Fact]
        public void A_frame_with_a_wrong_checksum_gets_no_ack_and_no_panel()
        {
            BriteVoForm form = Connected(device);
            // Status(1,1,0,1,22,24) sums bytes 1 to 12 to 641, so checksum byte 13 is 641 mod 256
            // = 0x81. The increment makes it 0x82, which no longer matches.
            byte[] frame = Frames.Status(1, 1, 0, 1, 22, 24);
            frame[13]++;
            device.Send(frame);
            // 1.5 s without a frame counts as no ack, and no group may be created for the frame.
            Assert.Null(device.Read(1500));
            Assert.Null(Group(form, 1));
        }

        [Fact]
        public void A_frame_split_over_two_writes_after_stray_bytes_arrives_whole()
        {
            BriteVoForm form = Connected(device);
            byte[] frame = Frames.Status(2, 1, 0, 1, 22, 24);
            // First come three bytes that start no frame, then the first 6 bytes of the frame. The
            // 300 ms pause gives the program time to read these on their own before the other 8
            // arrive, so it must keep the partial frame and join it with the rest.
            device.Send(0x00, 0x13, 0x55);
            device.Send(frame.Take(6).ToArray());
            Thread.Sleep(300);
            device.Send(frame.Skip(6).ToArray());
            Assert.Equal(Frames.Ack, device.Read());
            // Without Report there is no watcher wait, so the group is polled for instead.
            Ui.WaitFor(() => Group(form, 2) != null, "group 2");
        }
            /// <summary>
            /// Reads a private field declared on the owner's own type, on the window thread, and
            /// casts it to T.
            /// </summary>
            private static T Item<T>(object owner, string name) where T : class
        {
            return Ui.Run(() => (T)Ui.Field(owner, name));
        }

        private static void ClickMenu(BriteVoForm form, string item)
        {
            // Posted, not run, because a menu item may open a modal dialog. Inside Invoke, that
            // dialog would block the test thread until it closed.
            Ui.Post(() => Item<ToolStripMenuItem>(form, item).PerformClick());
        }

        /// <summary>
        /// Picks the device's port on the tab, presses 연결 and watches the port it opens.
        /// </summary>
        private static Communicator ConnectOnTab(BriteVoForm form, SerialOptionForm dialog, int tab, Device device, bool typed = false)
        {
            string port = device.Port;
            TabPage page = Ui.Run(() => Item<TabControl>(dialog, "tbcSerial").TabPages[tab]);
            ComboBox ports = Ui.Run(() => (ComboBox)page.Controls.Find("cbbPort", true)[0]);
            // Items are matched by their text. The index both proves the port is offered and
            // drives the selecting path.
            int index = Ui.Run(() => ports.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(port));
            Assert.True(index >= 0, port + " is not listed");
            if (typed)
            {
                // into the combo's edit box (Mono's textbox_ctrl), as a user types: nothing is selected
                Ui.Run(() =>
                {
                    ports.SelectedIndex = -1;
                    ((TextBox)Ui.Field(ports, "textbox_ctrl")).Text = port;
                });
            }
            else
            {
                Ui.Run(() => ports.SelectedIndex = index);
            }
            // On a free tab btnOK connects. On a connected tab the same button reads 연결끊기, as
            // DisconnectButton checks.
            Ui.Run(() => ((Button)page.Controls.Find("btnOK", true)[0]).PerformClick());
            // The form clears serialOptionForm when the dialog closes, which marks the connect as
            // finished.
            Ui.WaitFor(() => Ui.Field(form, "serialOptionForm") == null, "the dialog to close");
            Communicator opened = Ui.Run(() => (Communicator)Ports(form)[port]);
            // The watcher must be registered before the first Report on this port.
            device.Watch(opened);
            return opened;
        }

        private static Button DisconnectButton(TabControl tabs, int tab)
        {
            // Selects the tab first, then checks that its OK button has become the disconnect
            // button, which happens only on a connected converter's tab.
            Ui.Run(() => tabs.SelectedIndex = tab);
            Button disconnect = Ui.Run(() => (Button)tabs.TabPages[tab].Controls.Find("btnOK", true)[0]);
            Assert.Equal("연결끊기", Ui.Run(() => disconnect.Text));
            return disconnect;
        }

        [Fact]
        public void Converter_dialog_connects_two_converters_and_disconnects_each_from_its_tab()
        {
            using (Device second = new Device())
            {
                SerialOptionForm dialog;
                // The dialog that the window's Load opened stays open here, so the first
                // connection goes through it rather than through Connect.
                BriteVoForm form = Ui.OpenMainForm(out dialog);
                Communicator port = ConnectOnTab(form, dialog, 0, device);
                device.Report(1, 1, 0x00, 0x01, 22, 24);

                // 연결관리 again: the converter has its tab, 컨버터추가 adds one free tab at a time
                ClickMenu(form, "tsmiConnect");
                dialog = Ui.WaitForForm<SerialOptionForm>();
                TabControl tabs = Item<TabControl>(dialog, "tbcSerial");
                Assert.Equal(1, Ui.Run(() => tabs.TabCount));
                // Two presses leave one new tab: a press while a free tab already exists adds
                // nothing.
                Ui.Click(dialog, "btnAddConverter");
                Ui.Click(dialog, "btnAddConverter");
                Assert.Equal(2, Ui.Run(() => tabs.TabCount));
                // Typed with nothing selected, to check that the edit text alone is taken as the
                // port.
                Communicator secondPort = ConnectOnTab(form, dialog, 1, second, true);
                second.Report(2, 1, 0x00, 0x01, 22, 24);

                // 연결끊기 on the second tab while its button has the focus
                ClickMenu(form, "tsmiConnect");
                dialog = Ui.WaitForForm<SerialOptionForm>();
                tabs = Item<TabControl>(dialog, "tbcSerial");
                Assert.Equal(2, Ui.Run(() => tabs.TabCount));
                Button disconnect = DisconnectButton(tabs, 1);
                Ui.Run(() =>
                {
                    disconnect.Focus();
                    disconnect.PerformClick();
                });
                // Only the second port closes. The table keeps the first port, the second tab
                // goes, and the remaining tab still shows the first port.
                Assert.False(secondPort.IsOpen);
                Assert.Equal(new object[] { device.Port }, Ui.Run(() => Ports(form).Keys.Cast<object>().ToArray()));
                Assert.Equal(1, Ui.Run(() => tabs.TabCount));
                Assert.Equal(device.Port, Ui.Run(() => tabs.TabPages[0].Controls.Find("cbbPort", true)[0].Text));
                // The first converter is still acked and handled after the second is gone.
                device.Report(1, 1, 0x00, 0x01, 22, 24);

                // the first converter's tab beside a free one
                Ui.Click(dialog, "btnAddConverter");
                disconnect = DisconnectButton(tabs, 0);
                Ui.Run(() => disconnect.PerformClick());
                Assert.False(port.IsOpen);
                Assert.Empty(Ports(form));
            }
        }

        [Fact]
        public void A_port_that_cannot_open_is_reported_and_dropped()
        {
            BriteVoForm form = Ui.OpenMainForm();
            // Device names start at COM71, so no link file named COM70 exists and the open fails.
            // Post is used because the failure shows a modal 안내 box.
            Ui.Post(() => form.Connect("COM70", 0));
            Ui.Close(Ui.WaitForForm<Form>(f => f.Text == "안내"));
            // After the box closes, the converter dialog comes back and nothing is stored for the
            // port.
            Ui.WaitForForm<SerialOptionForm>();
            Assert.Empty(Ports(form));
        }

        [Fact]
        public void Disconnect_all_closes_every_port_and_resets_the_window()
        {
            using (Device second = new Device())
            {
                BriteVoForm form = Connected(device);
                Ui.Run(() => form.Connect(second.Port, 1));
                second.Watch(Ui.Run(() => (Communicator)Ports(form)[second.Port]));
                device.Report(1, 1, 0x00, 0x01, 22, 24);
                second.Report(2, 1, 0x00, 0x01, 22, 24);
                // The Communicators are captured before the menu click, because disconnecting
                // empties the table.
                Communicator[] ports = Ui.Run(() => Ports(form).Values.Cast<Communicator>().ToArray());
                Assert.Equal(2, ports.Length);

                ClickMenu(form, "tsmiDisconnect");
                Ui.WaitFor(() => Ports(form).Count == 0, "the ports to close");
                Assert.All(ports, port => Assert.False(port.IsOpen));
                // With no converter left, the main panel is disabled.
                Assert.False(Ui.Run(() => Item<Panel>(form, "pnlMain").Enabled));
            }
        }

        [Fact]
        public void Room_panel_sends_power_lock_and_the_set_point_two_seconds_after_release()
        {
            BriteVoForm form = Connected(device);
            device.Report(1, 2, 0x00, 0x01, 22, 24);
            RoomControl room = Room(Group(form, 1), 2);

            // The room was reported powered, so the first click sends power with value 0 and the
            // panel shows power off at once. The second click sends 1. In these frames the type
            // byte is 1 for power, 3 for lock and 2 for the set point.
            Ui.Click(room, "btnPower");
            Assert.Equal(Frames.Control(1, 2, 1, 0, 0xFE), device.ReadControl());
            Assert.Equal(BriteVoConstants.LABEL_ROOM_POWER_OFF, Ui.Text(room, "lblTempSet"));
            Ui.Click(room, "btnPower");
            Assert.Equal(Frames.Control(1, 2, 1, 1, 0xFE), device.ReadControl());
            Ui.Click(room, "btnLock");
            Assert.Equal(Frames.Control(1, 2, 3, 1, 0xFE), device.ReadControl());

            // Each press without a hold steps once from 24, so two presses give 26. Nothing is
            // sent within 1.2 s, and the frame arrives within the next 4 s, which fits the
            // two-second delay after release.
            Ui.Press(room, "btnUp");
            Ui.Press(room, "btnUp");
            Assert.Equal("26", Ui.Text(room, "lblTempSet"));
            Assert.Null(device.ReadControl(1200));
            Assert.Equal(Frames.Control(1, 2, 2, 1, 26), device.ReadControl());

            // held and released while the window's thread is busy: the repeat and the send wait
            // for that thread, so nothing changes under it, and what is sent is what is shown
            Ui.Run(() =>
            {
                // Run called from inside Run executes inline on the window thread, so the 700 ms
                // hold and the 2.3 s sleep both block that thread. The mouse-down step shows 27,
                // no repeat runs, and tempSet still holds 26.
                Ui.Press(room, "btnUp", 700);
                Thread.Sleep(2300);
                Assert.Equal("27", Ui.Text(room, "lblTempSet"));
                Assert.Equal((byte)26, Ui.Field(room, "tempSet"));
            });
            // Byte 11 of a control frame is the set point. Once the thread is free, it must equal
            // the label.
            Assert.Equal(Ui.Text(room, "lblTempSet"), device.ReadControl()[11].ToString());
        }

        [Fact]
        public void Group_panel_sends_to_its_rooms_and_its_set_point_repeats_while_held_up_to_the_limit()
        {
            BriteVoForm form = Connected(device);
            device.Report(4, 1, 0x00, 0x01, 22, 24);
            device.Report(4, 2, 0x00, 0x01, 20, 24);
            GroupControl group = Group(form, 4);

            Ui.Click(group, "btnGroupOff");
            // Group buttons address room 0xFF within their group, and the rooms' panels follow at
            // once.
            Assert.Equal(Frames.Control(4, 0xFF, 1, 0, 0xFE), device.ReadControl());
            Assert.Equal(BriteVoConstants.LABEL_ROOM_POWER_OFF, Ui.Text(Room(group, 2), "lblTempSet"));
            Ui.Click(group, "btnGroupOn");
            Assert.Equal(Frames.Control(4, 0xFF, 1, 1, 0xFE), device.ReadControl());
            Ui.Click(group, "btnGroupLock");
            Assert.Equal(Frames.Control(4, 0xFF, 3, 1, 0xFE), device.ReadControl());
            Assert.NotNull(Ui.Run(() => Item<PictureBox>(Room(group, 1), "pcbLocked").Image));
            Ui.Click(group, "btnGroupUnlock");
            Assert.Equal(Frames.Control(4, 0xFF, 3, 0, 0xFE), device.ReadControl());

            // Starting at 37 leaves three steps to 40, the limit of heat type 1. The mouse-down
            // step plus the repeat during the 1.5 s hold reach 40 and stop there, and the release
            // sends 40 to the group and its rooms.
            Ui.Run(() => Item<Label>(group, "lblTempSet").Text = "37");
            Ui.Press(group, "btnUp", 1500);
            Assert.Equal("40", Ui.Text(group, "lblTempSet"));
            Assert.Equal(Frames.Control(4, 0xFF, 2, 1, 40), device.ReadControl());
            Assert.Equal("40", Ui.Text(Room(group, 1), "lblTempSet"));

            // the repeat waits for the window's thread while it is busy
            Ui.Run(() =>
            {
                // Inline on the window thread: the mouse-down step gives 39 and the blocked thread
                // gets no repeat. The frame sent after release must carry the same value as the
                // label.
                Ui.Press(group, "btnDown", 700);
                Assert.Equal("39", Ui.Text(group, "lblTempSet"));
            });
            Assert.Equal(Ui.Text(group, "lblTempSet"), device.ReadControl()[11].ToString());
        }

        [Fact]
        public void Group_heat_type_is_read_from_the_heat_byte()
        {
            BriteVoForm form = Connected(device);
            // Heat type 2 lets the set point reach 60. From 59, one press gives 60 and the next
            // stays there, and the frame's value byte carries the type, 2.
            device.Report(5, 1, 0x00, 0x09, 40, 50);   // heat type 2 in the heat byte
            GroupControl group = Group(form, 5);
            Ui.Run(() => Item<Label>(group, "lblTempSet").Text = "59");
            Ui.Press(group, "btnUp");
            Ui.Press(group, "btnUp");
            Assert.Equal("60", Ui.Text(group, "lblTempSet"));
            Assert.Equal(Frames.Control(5, 0xFF, 2, 2, 60), device.ReadControl());

            // A later report switches the group to heat type 1 even though its state byte holds
            // 0x08, so the type comes from the heat byte. Here 39 stops at 40, and the frame
            // carries 1.
            device.Report(5, 1, 0x08, 0x01, 22, 24);   // heat type 1, state byte with 0x08
            Ui.Run(() => Item<Label>(group, "lblTempSet").Text = "39");
            Ui.Press(group, "btnUp");
            Ui.Press(group, "btnUp");
            Assert.Equal("40", Ui.Text(group, "lblTempSet"));
            Assert.Equal(Frames.Control(5, 0xFF, 2, 1, 40), device.ReadControl());
        }

        [Fact]
        public void Group_heat_dialog_keeps_the_range_of_heat_type_2_and_sends_its_set_point()
        {
            BriteVoForm form = Connected(device);
            device.Report(6, 1, 0x00, 0x09, 40, 45);
            GroupControl group = Group(form, 6);
            // Posted because the heat dialog is modal.
            Ui.Post(() => Item<Button>(group, "btnGroupHeat").PerformClick());
            HeatForm heat = Ui.WaitForForm<HeatForm>();
            Assert.Equal("6그룹 난방", Ui.Text(heat, "lblTitle"));
            // The dialog opens at 30, the bottom of heat type 2, and down stays at 30. 31 presses
            // from 30 would give 61, which is capped at 60.
            Assert.Equal("30", Ui.Text(heat, "lblTempSet"));
            Ui.Click(heat, "btnDown");
            Assert.Equal("30", Ui.Text(heat, "lblTempSet"));
            for (int i = 0; i < 31; i++)
            {
                Ui.Click(heat, "btnUp");
            }
            Assert.Equal("60", Ui.Text(heat, "lblTempSet"));
            Ui.Click(heat, "btnHeat");
            Assert.Equal(Frames.Control(6, 0xFF, 2, 2, 60), device.ReadControl());
            Ui.WaitFor(() => Ui.OpenForm<HeatForm>() == null, "the heat dialog to close");
            Assert.Equal("60", Ui.Text(Room(group, 1), "lblTempSet"));
        }

        [Fact]
        public void Left_column_sends_to_all_groups_and_its_heat_dialog_keeps_the_range_of_heat_type_1()
        {
            BriteVoForm form = Connected(device);
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            device.Report(2, 1, 0x00, 0x01, 22, 24);

            Ui.Click(form, "btnAllOff");
            // The left column sends with group 0x80 and room 0xFF and updates the rooms of every
            // group.
            Assert.Equal(Frames.Control(0x80, 0xFF, 1, 0, 0xFE), device.ReadControl());
            Assert.Equal(BriteVoConstants.LABEL_ROOM_POWER_OFF, Ui.Text(Room(Group(form, 2), 1), "lblTempSet"));
            Ui.Click(form, "btnAllOn");
            Assert.Equal(Frames.Control(0x80, 0xFF, 1, 1, 0xFE), device.ReadControl());
            Ui.Click(form, "btnAllLock");
            Assert.Equal(Frames.Control(0x80, 0xFF, 3, 1, 0xFE), device.ReadControl());
            Ui.Click(form, "btnAllUnlock");
            Assert.Equal(Frames.Control(0x80, 0xFF, 3, 0, 0xFE), device.ReadControl());

            Ui.Post(() => Item<Button>(form, "btnAllHeat").PerformClick());
            HeatForm heat = Ui.WaitForForm<HeatForm>();
            Assert.Equal(0x80, heat.GroupNo);
            Ui.Click(heat, "btnDown");
            // The bottom for heat type 1 is 10. 31 presses from 10 would give 41, which is capped
            // at 40.
            Assert.Equal("10", Ui.Text(heat, "lblTempSet"));
            for (int i = 0; i < 31; i++)
            {
                Ui.Click(heat, "btnUp");
            }
            Assert.Equal("40", Ui.Text(heat, "lblTempSet"));
            Ui.Click(heat, "btnHeat");
            Assert.Equal(Frames.Control(0x80, 0xFF, 2, 1, 40), device.ReadControl());
            Ui.WaitFor(() => Ui.Text(Room(Group(form, 1), 1), "lblTempSet") == "40", "the rooms to show 40");
        }

        [Fact]
        public void Silent_rooms_turn_dummy_or_go_and_an_empty_group_goes()
        {
            BriteVoForm form = Connected(device);
            device.Report(7, 1, 0x00, 0x01, 22, 24);
            device.Report(7, 3, 0x00, 0x01, 22, 24);
            GroupControl group = Group(form, 7);

            // the watch's own timer runs on the window's thread: no check lands while it is busy
            System.Timers.Timer watch = Ui.Run(() => (System.Timers.Timer)Ui.Field(form, "roomRxCheckTimer"));
            Ui.Run(() =>
            {
                watch.Interval = 100;
                Thread.Sleep(500);
                // Five 100 ms intervals pass while the thread sleeps, yet no check has run, so
                // room 3's count is still 0.
                Assert.Equal(0, Room(group, 3).ChecksAfterLastRx);
            });
            // A 10 s interval keeps the timer out of the manual checks that follow.
            Ui.Run(() => watch.Interval = 10000);

            // COUNT_ROOM_RX_WAIT + 1 checks. Room 3 is reported after each one, so its count
            // restarts, while silent room 1 becomes a dummy. With room 2 also a dummy, RoomCount
            // is 1.
            for (int check = 0; check < BriteVoConstants.COUNT_ROOM_RX_WAIT + 1; check++)
            {
                Ui.Run(() => form.CheckRoomControlRx(null, null));
                device.Report(7, 3, 0x00, 0x01, 22, 24);
            }
            Assert.True(Room(group, 1).IsDummy());
            Assert.False(Room(group, 3).IsDummy());
            Assert.Equal(1, group.RoomCount);

            // room 4 above the gap that deleting room 3 leaves is still watched
            device.Report(7, 4, 0x00, 0x01, 22, 24);
            Ui.Run(() => group.DeleteRoomControl(3));
            // Now room 4 is silent as well. After enough checks the group has no real room left
            // and is removed from both the table and the panel.
            for (int check = 0; check < BriteVoConstants.COUNT_ROOM_RX_WAIT + 1; check++)
            {
                Ui.Run(() => form.CheckRoomControlRx(null, null));
            }
            Assert.Null(Group(form, 7));
            Assert.False(Ui.Run(() => Item<Panel>(form, "pnlMain").Contains(group)));
        }

        [Fact]
        public void Group_panels_follow_the_maximized_window_width()
        {
            BriteVoForm form = Connected(device);
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            GroupControl group = Group(form, 1);
            // The expected width restates the form's own offsets from the window width and the
            // main panel's left edge. It is polled because the maximized layout settles after the
            // window opens.
            Ui.WaitFor(() => form.WindowState == FormWindowState.Maximized
                && group.Width == form.Width - Item<Panel>(form, "pnlMain").Left - 17 + 7 - 22, "the group panel to span the window");
        }

        [Fact]
        public void Packet_viewer_opens_behind_the_password_and_lists_rx_and_tx_rows()
        {
            BriteVoForm form = Connected(device);
            // The viewer sits behind the password dialog, which is modal, hence the posting
            // ClickMenu.
            ClickMenu(form, "tsmiPacketViewer");
            PasswordForm password = Ui.WaitForForm<PasswordForm>();
            // A wrong password keeps the dialog open with a message and opens no viewer. The right
            // one opens it.
            Ui.Run(() => Item<TextBox>(password, "txtPassword").Text = "wrong");
            Ui.Click(password, "btnOK");
            Assert.Equal("비밀번호가 맞지 않습니다.", Ui.Text(password, "lblMessage"));
            Assert.Null(Ui.OpenForm<PacketViewerForm>());
            Ui.Run(() => Item<TextBox>(password, "txtPassword").Text = "britevo");
            Ui.Click(password, "btnOK");
            PacketViewerForm viewer = Ui.WaitForForm<PacketViewerForm>();

            byte[] status = Frames.Status(1, 1, 0x00, 0x01, 22, 24);
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            ListView rows = Item<ListView>(viewer, "lvPacket");
            // One status frame gives two rows: Rx for the frame and Tx for the ack.
            Ui.WaitFor(() => rows.Items.Count == 2, "an Rx and a Tx row");
            // Column 1 is the direction, columns 2 to 15 are the 14 bytes in two-digit hex, and
            // column 16 is the port.
            string[] rx = Ui.Run(() => rows.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray());
            Assert.Equal("Rx", rx[1]);
            Assert.Equal(status.Select(b => b.ToString("X2")), rx.Skip(2).Take(14));
            Assert.Equal(device.Port, rx[16]);
            Assert.Equal("Tx", Ui.Run(() => rows.Items[1].SubItems[1].Text));
            Assert.Equal(Frames.Ack.Select(b => b.ToString("X2")), Ui.Run(() => rows.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Take(14).Select(c => c.Text).ToArray()));

            // btnStart toggles. While stopped, no row is added.
            Ui.Click(viewer, "btnStart");   // 정지
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            Thread.Sleep(300);
            Assert.Equal(2, Ui.Run(() => rows.Items.Count));
            Ui.Click(viewer, "btnStart");   // 시작

            // With Tx unchecked, only the Rx row is added, giving 3 rows.
            Ui.Run(() => Item<CheckBox>(viewer, "chkTx").Checked = false);
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            Ui.WaitFor(() => rows.Items.Count == 3, "the Rx row alone");
            // Unchecking Rx while Tx is off checks Tx again, so both never end up off.
            Ui.Run(() => Item<CheckBox>(viewer, "chkRx").Checked = false);
            Assert.True(Ui.Run(() => Item<CheckBox>(viewer, "chkTx").Checked));

            Ui.Click(viewer, "btnClear");
            Assert.Equal(0, Ui.Run(() => rows.Items.Count));
            Ui.Click(viewer, "btnExit");
            // Exit clears the form's reference to the viewer.
            Assert.Null(Ui.Field(form, "packetViewerForm"));
        }

        [Fact]
        public void Exit_closes_the_ports_and_the_window()
        {
            BriteVoForm form = Connected(device);
            device.Report(1, 1, 0x00, 0x01, 22, 24);
            Communicator port = Ui.Run(() => (Communicator)Ports(form)[device.Port]);
            // Run rather than Post. When it returns, the window is disposed or hidden and its port
            // is closed.
            Ui.Run(() => Item<ToolStripMenuItem>(form, "tsmiExit").PerformClick());
            Assert.True(Ui.Run(() => form.IsDisposed || !form.Visible));
            Assert.False(port.IsOpen);
        }
    }
}
