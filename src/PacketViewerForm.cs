/*
 * Shows serial traffic as rows in a list view, one row per received or sent packet, and acts as a
 * serial observer. The host fetches the three callbacks through the get…Delegate methods and calls
 * them with the port object and the packet bytes. Each callback checks the pause flag and its
 * direction flag, formats the bytes into a row and appends it through AddDataToListView. The Rx
 * and Tx check boxes set the direction flags, the start button toggles the pause flag, and closing
 * the form hands control back to the owning BriteVoForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenroLor.Building.BriteVo.common;
using RenroLor.Serial;

namespace RenroLor.Building.BriteVo
{
    public partial class PacketViewerForm : Form, ISerialObservable
    {
        /// <summary>
        /// Read by the callbacks on every packet; the check box handlers keep them equal to the
        /// boxes.
        /// </summary>
        private bool showRx = false;
        private bool showTx = false;
        /// <summary>
        /// True while capturing; btnStart_Click flips it, and while it is false every packet in
        /// either direction is dropped, not buffered.
        /// </summary>
        private bool showFlag = true;
        /// <summary>
        /// When set, received packets are filtered by their header bytes; sent packets are never
        /// checked against it.
        /// </summary>
        private bool showPCOnly = true;
        public PacketViewerForm()
        {
            InitializeComponent();

            // The callbacks are stored in fields so that the getters return the same delegate
            // instances on every call.
            portNotAvailableDelegate = PortNotAvailable;
            dataReceiveDelegate = ObserveReceiveData;
            dataSendDelegate = ObserveSendData;

            // InitializeComponent sets Checked before it hooks CheckedChanged, so the handlers did
            // not run; the flags are copied here and both become true.
            showRx = chkRx.Checked;
            showTx = chkTx.Checked;
        }

        private void PacketViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Owner must be a BriteVoForm; a missing or different owner throws on close.
            BriteVoForm parent = (BriteVoForm)Owner;
            parent.HidePacketViewerForm();
        }

        private void AddDataToListView(string[] row, Color foreColor, Color backColor)
        {
            // Uses image index 0 and no font; the row's cells take the given fore and back
            // colours.
            ListViewItem item = new ListViewItem(row, 0, foreColor, backColor, null);
            lvPacket.Items.Add(item);
            // Scrolls to the newest row; rows accumulate until btnClear_Click empties the list.
            lvPacket.EnsureVisible(lvPacket.Items.Count - 1);
        }

        private PortNotAvailableCallback portNotAvailableDelegate;
        private DataReceiveCallback dataReceiveDelegate;
        private DataSendCallback dataSendDelegate;

        public PortNotAvailableCallback getPortNotAvailableDelegate()
        {
            return portNotAvailableDelegate;
        }

        public DataReceiveCallback getDataReceiveDelegate()
        {
            return dataReceiveDelegate;
        }

        public DataSendCallback getDataSendDelegate()
        {
            return dataSendDelegate;
        }

        /// <summary>
        /// Left empty, so an unavailable port adds no row.
        /// </summary>
        private void PortNotAvailable(object serialPort)
        {
        }

        private void ObserveReceiveData(object serialPort, byte[] data)
        {
            if (showFlag && showRx)
            {
                // Rx rows are listed only when bytes 1 to 4 are B0 00 A0 00, so shorter packets
                // are not listed.
                if (showPCOnly)
                {
                    if (data.Length > 4 &&
                        data[1] == BriteVoConstants.PACKET_ID_CM &&
                        data[2] == BriteVoConstants.PACKET_ID_CM2 &&
                        data[3] == BriteVoConstants.PACKET_ID_PC &&
                        data[4] == BriteVoConstants.PACKET_ID_PC2)
                    {
                        // One cell per byte plus time, direction and port; a 14-byte packet gives
                        // 17 cells, one per column from Time through D0 to D13 and COM.
                        string[] row = new string[2 + data.Length + 1];
                        row[0] = DateTime.Now.ToString();
                        row[1] = "Rx";
                        // Cell i holds byte i - 2, so byte 0 lands in the D0 column.
                        for (int i = 2; i < data.Length + 2; i++)
                        {
                            row[i] = BriteVoUtility.ByteTo16String(data[i - 2]);
                        }
                        // The sender must be a Communicator, whose PortName fills the last cell;
                        // any other type throws InvalidCastException here.
                        row[row.Length - 1] = ((Communicator)serialPort).PortName;
                        AddDataToListView(row, Color.Black, Color.White);
                    }
                }
                else
                {
                    // Without the header filter every received packet is listed, in the same
                    // layout as above.
                    string[] row = new string[2 + data.Length + 1];
                    row[0] = DateTime.Now.ToString();
                    row[1] = "Rx";
                    for (int i = 2; i < data.Length + 2; i++)
                    {
                        row[i] = BriteVoUtility.ByteTo16String(data[i - 2]);
                    }
                    row[row.Length - 1] = ((Communicator)serialPort).PortName;
                    AddDataToListView(row, Color.Black, Color.White);
                }
            }
        }

        private void ObserveSendData(object serialPort, byte[] data)
        {
            if (showFlag && showTx)
            {
                // Same layout as received rows; sent rows get a light cyan background to tell them
                // apart.
                string[] row = new string[2 + data.Length + 1];
                row[0] = DateTime.Now.ToString();
                row[1] = "Tx";
                for (int i = 2; i < data.Length + 2; i++)
                {
                    row[i] = BriteVoUtility.ByteTo16String(data[i - 2]);
                }
                row[row.Length - 1] = ((Communicator)serialPort).PortName;
                AddDataToListView(row, Color.Black, Color.LightCyan);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Only new rows are gated; rows already listed stay.
            showFlag = !showFlag;

            if (showFlag)
            {
                btnStart.Text = "정지";
                btnStart.ForeColor = Color.Red;
            }
            else
            {
                btnStart.Text = "시작";
                btnStart.ForeColor = Color.Blue;
            }
        }

        private void chkRx_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRx.Checked)
            {
                showRx = true;
            }
            else
            {
                showRx = false;

                // Unchecking one box while the other is off checks the other, whose handler turns
                // its direction back on, so at least one direction stays shown.
                if (chkTx.Checked == false)
                {
                    chkTx.Checked = true;
                }
            }
        }

        private void chkTx_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTx.Checked)
            {
                showTx = true;
            }
            else
            {
                showTx = false;

                if (chkRx.Checked == false)
                {
                    chkRx.Checked = true;
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lvPacket.Items.Clear();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
