/*
 * Declares the child controls of the room panel as fields of the partial RoomControl class; they
 * are created, laid out and wired to handlers in InitializeComponent in the other part of the
 * class.
 */
namespace RenroLor.Building.BriteVo {
	partial class RoomControl {
		System.ComponentModel.IContainer components;
		System.Windows.Forms.Label lblTemp;
		System.Windows.Forms.Button btnDown;
		System.Windows.Forms.Button btnUp;
		System.Windows.Forms.Label lblTempSet;
		System.Windows.Forms.Button btnLock;
		System.Windows.Forms.Panel pnlTemp;
		System.Windows.Forms.Panel pnlTempSet;
		System.Windows.Forms.Label lblRoomName;
		System.Windows.Forms.Label lblCheckIn;
		System.Windows.Forms.PictureBox pcbLocked;
		System.Windows.Forms.Button btnPower;
		/// <summary>
		/// Small colored strip whose back color shows the valve state.
		/// </summary>
		System.Windows.Forms.Label lblValve;
		System.Windows.Forms.Panel pnlRoomName;
		System.DirectoryServices.DirectorySearcher directorySearcher1;
		System.Windows.Forms.Label lblTempTitle;
		System.Windows.Forms.Label lblTempSetTitle;
		/// <summary>
		/// Sized to cover nearly the whole control, so bringing it to front hides the room display.
		/// </summary>
		System.Windows.Forms.Panel pnlDummy;
		System.Windows.Forms.Label lblDummy;
		System.Windows.Forms.Label lblTempSqure;
		System.Windows.Forms.Label lblTempSetSquare;
		System.Windows.Forms.GroupBox gbDummy;
	}
}
