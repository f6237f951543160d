/*
 * Tests the room name editor and the about box, both opened from the main window's menu. Room
 * names are saved to a file beside the test binaries, which Dispose deletes, and the editor also
 * keeps them in a static cache. One test clears that cache to force a reload from the file.
 * Windows and the simulated converter come from Ui, Device and the ConverterTests helpers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenroLor.Building.BriteVo;
using Xunit;

namespace BriteVo.Tests
{
    /// <summary>
    /// 각방 이름 수정 and BriteVo 정보, opened from the main window's menu.
    /// </summary>
    public class DialogTests : IDisposable
    {
        private readonly Device device = new Device();
        /// <summary>
        /// The name file lives in the binaries' folder, not the working folder.
        /// </summary>
        private readonly string nameFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RoomNameEditForm.ROOM_NAME_FILE);

        public void Dispose()
        {
            Ui.CloseAll();
            device.Dispose();
            // Deleting the file lets the next test start with no saved names.
            File.Delete(nameFile);
        }

        private static RoomNameEditForm OpenRoomNameEdit(BriteVoForm form, byte groupNo, byte roomNo)
        {
            // Posted because the editor is modal.
            Ui.Post(() => ((ToolStripMenuItem)Ui.Field(form, "roomNameEditToolStripMenuItem")).PerformClick());
            RoomNameEditForm edit = Ui.WaitForForm<RoomNameEditForm>();
            // typed into the boxes' text fields, as a user types, not set through Value
            Ui.Run(() => ((Control)Ui.Field(edit, "nudGroup")).Controls.OfType<TextBox>().Single().Text = groupNo.ToString());
            Ui.Run(() => ((Control)Ui.Field(edit, "nudRoom")).Controls.OfType<TextBox>().Single().Text = roomNo.ToString());
            return edit;
        }

        [Fact]
        public void A_saved_room_name_is_kept_and_shown_on_the_room_panel_until_it_is_cleared()
        {
            BriteVoForm form = ConverterTests.Connected(device);
            device.Report(3, 5, 0x00, 0x01, 22, 24);
            RoomControl room = ConverterTests.Room(ConverterTests.Group(form, 3), 5);

            RoomNameEditForm edit = OpenRoomNameEdit(form, 3, 5);
            Ui.Run(() => ((TextBox)Ui.Field(edit, "txtName")).Text = "회의실");
            Ui.Click(edit, "btnSave");
            Ui.Click(edit, "btnClose");
            // Each saved line holds group, room and name, separated by tabs.
            Assert.Contains("3\t5\t회의실", File.ReadAllLines(nameFile));
            // The panel takes the new name on the next report of that room.
            device.Report(3, 5, 0x00, 0x01, 22, 24);
            Assert.Equal("회의실", Ui.Text(room, "lblRoomName"));

            // a new start reads the names back from the file
            typeof(RoomNameEditForm).GetField("roomNames", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            edit = OpenRoomNameEdit(form, 3, 5);
            Assert.Equal("회의실", Ui.Text(edit, "txtName"));
            Ui.Click(edit, "btnDelete");
            Ui.Click(edit, "btnClose");
            device.Report(3, 5, 0x00, 0x01, 22, 24);
            // Once the name is deleted, the panel goes back to the default name.
            Assert.Equal("305호", Ui.Text(room, "lblRoomName"));
        }

        [Fact]
        public void About_shows_the_product_name_and_version()
        {
            BriteVoForm form = Ui.OpenMainForm();
            Ui.Post(() => ((ToolStripMenuItem)Ui.Field(form, "tsmiAbout")).PerformClick());
            AboutForm about = Ui.WaitForForm<AboutForm>();
            // The expected texts come from the program assembly's own version resource.
            FileVersionInfo program = FileVersionInfo.GetVersionInfo(typeof(BriteVoForm).Assembly.Location);
            Assert.Equal(program.ProductName, Ui.Text(about, "lblProduct"));
            Assert.Equal("버전 " + program.ProductVersion, Ui.Text(about, "lblVersion"));
            Ui.Click(about, "btnClose");
            Ui.WaitFor(() => Ui.OpenForm<AboutForm>() == null, "the about dialog to close");
        }
    }
}
