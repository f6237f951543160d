/*
 * Lets the user pick a serial port and connect or disconnect it through the owning
 * SerialOptionForm. The constructor sets the mode: with no port it scans for ports and shows the
 * connect label; with a port it lists just that port and shows the disconnect label. The button's
 * text doubles as the mode flag that btnOK_Click reads. SearchSerialPort queries WMI for active
 * ports, drops those already in the owner's SerialPortHash, sorts the rest and binds them to the
 * combo box, and drop-downs rescan while portName is null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenroLor.Building.BriteVo
{
    public class SerialOptionControl : System.Windows.Forms.UserControl
    {

        private const String BUTTON_TEXT_CONNECT = "연결";
        private const String BUTTON_TEXT_DISCONNECT = "연결끊기";
        private const String ERROR_NO_COM_PORT = "시리얼(COM)포트 없음";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox cbbPort;
        private System.Windows.Forms.Label label1;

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
            this.btnOK = new System.Windows.Forms.Button();
            this.cbbPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Location = new System.Drawing.Point(230, 36);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbbPort
            // 
            this.cbbPort.FormattingEnabled = true;
            this.cbbPort.Location = new System.Drawing.Point(73, 38);
            this.cbbPort.Name = "cbbPort";
            this.cbbPort.Size = new System.Drawing.Size(151, 20);
            this.cbbPort.TabIndex = 4;
            this.cbbPort.DropDown += new System.EventHandler(this.cbbPort_DropDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "포트선택";

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbbPort);
            this.Controls.Add(this.label1);
            this.Name = "SerialOptionControl";
            this.Size = new System.Drawing.Size(312, 95);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owner that performs connects and disconnects, and whose SerialPortHash lists the ports
        /// already taken.
        /// </summary>
        SerialOptionForm ownerForm;
        /// <summary>
        /// Null means connect mode; otherwise it holds the port this control has connected.
        /// </summary>
        String portName = null;

        public SerialOptionControl(SerialOptionForm form, String port)
        {
            InitializeComponent();

            ownerForm = form;

            portName = port;
            if (portName == null)
            {
                SearchSerialPort();
                cbbPort.Focus();
                btnOK.Text = BUTTON_TEXT_CONNECT;
            }
            else
            {
                // Added to Items directly, since no DataSource is bound yet; the combo holds just
                // this one port.
                cbbPort.Items.Add(port);
                cbbPort.SelectedIndex = 0;
                btnOK.Text = BUTTON_TEXT_DISCONNECT;
            }
        }

        public String PortName
        {
            set
            {
                portName = value;
            }
            get
            {
                return portName;
            }
        }

        public void SearchSerialPort()
        {
            ArrayList list = new ArrayList();
            try
            {
                System.Management.ManagementObjectSearcher searcher =
                        new System.Management.ManagementObjectSearcher("root\\WMI",
                        "SELECT * FROM MSSerial_PortName");

                foreach (System.Management.ManagementObject queryObj in searcher.Get())
                {
                    // Active is compared through its string form, so only ports reporting True are
                    // kept.
                    if (queryObj["Active"].ToString().Equals("True"))
                    {
                        // Ports already in the owner's hash are skipped, so a port the owner holds
                        // is not offered again.
                        if (!ownerForm.SerialPortHash.Contains(queryObj["PortName"].ToString()))
                        {
                            list.Add(new ComPort(queryObj["PortName"].ToString(), queryObj["PortName"].ToString()));
                        }
                    }
                }

                // The binding is removed first because Items cannot be cleared while a DataSource
                // is set.
                cbbPort.DataSource = null;
                cbbPort.Items.Clear();
                if (list.Count <= 0)
                {
                    // With no free port, the message becomes the only entry; btnOK_Click turns a
                    // pick of it into Connect(null).
                    list.Add(ERROR_NO_COM_PORT);
                    cbbPort.DataSource = list;
                }
                else
                {
                    IComparer comparer = new ComPortComparer();
                    list.Sort(comparer);
                    cbbPort.DataSource = list;
                    // The combo shows each ComPort's DisplayName and uses its ComName as the
                    // value.
                    cbbPort.DisplayMember = "DisplayName";
                    cbbPort.ValueMember = "ComName";

                    if (portName != null)
                    {
                        // FindStringExact returns -1 when the name is absent, and index -1 leaves
                        // nothing selected.
                        int index = cbbPort.FindStringExact(portName);
                        cbbPort.SelectedIndex = index;
                    }
                }
            }
            catch (Exception)
            {
                // On a failure the message is shown only if no port was collected; otherwise the
                // combo keeps what it had.
                if (list.Count == 0)
                {
                    list.Add(ERROR_NO_COM_PORT);
                    cbbPort.DataSource = list;
                }
            }
        }

        private void cbbPort_DropDown(object sender, EventArgs e)
        {
            // In disconnect mode, the single connected port is kept and no rescan happens. After
            // a disconnect on this tab every drop-down rescans.
            if (portName == null)
            {
                SearchSerialPort();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            // The mode is read from the button label, which the constructor and this handler keep
            // in step with portName.
            if (btnOK.Text == BUTTON_TEXT_CONNECT)
            {
                common.Logger.log.Debug("[" + this + "] $ " + "Connect Button : " + btnOK.Text);

                // The combo's text is the picked or typed port; with none, nothing is connected.
                if (cbbPort.Text.Length > 0 && !cbbPort.Text.Equals(ERROR_NO_COM_PORT))
                {
                    ownerForm.Connect(cbbPort.Text);
                }
                else
                {
                    ownerForm.Connect(null);
                }
            }
            else
            {
                // Disconnects the stored port, not whatever the combo currently shows.
                ownerForm.Disconnect(portName);
                // Rescans after disconnect so the list shows free ports again. The rescan
                // reselects portName, which is then cleared so later drop-downs rescan.
                SearchSerialPort();
                portName = null;
                cbbPort.Focus();
                btnOK.Text = BUTTON_TEXT_CONNECT;
            }
        }
    }
}
