/*
 * Shows a dialog with one tab per serial converter, each tab holding a SerialOptionControl that is
 * given this form and a port name. Tabs are built in IndexOption order from the caller's hashtable
 * of Communicator values. Connect and Disconnect take a port name and forward it to the owning
 * BriteVoForm. Disconnect lowers the IndexOption values above the removed tab and then rebuilds
 * every tab. The add button appends one blank tab at a time.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenroLor.Serial;

#endregion

namespace RenroLor.Building.BriteVo
{
	public class SerialOptionForm : Form
	{
		/// <summary>
		/// This is the caller's hashtable, held by reference, so Disconnect changes IndexOption on
		/// its Communicator values in place.
		/// </summary>
		private Hashtable serialPortHash;
		private IContainer components;
		private TabControl tbcSerial;
		private TabPage tbpCommon;
		private Button btnCancel;
		private Button btnAddConverter;

		public SerialOptionForm(Hashtable serialHash)
		{
 			InitializeComponent();

			serialPortHash = serialHash;
			if (serialPortHash.Count > 0)
			{
				tbcSerial.TabPages.Clear();
				Communicator communicator = null;
				SerialOptionControl serialOptionControl = null;
				TabPage tabPage = null;
				var hash = Hashtable.Synchronized(new Hashtable());
				// Re-keys the communicators by IndexOption, and Add throws if two of them share an
				// index.
				foreach (DictionaryEntry d in serialPortHash)
				{
					communicator = (Communicator)d.Value;
					hash.Add(communicator.IndexOption, communicator);
				}
				// Reading keys 0 to Count-1 needs the IndexOption values to be exactly 0..n-1,
				// because any gap makes hash[i] null.
				for (int i = 0; i < hash.Count; i++)
				{
					communicator = (Communicator)hash[i];
					tabPage = new TabPage(BriteVoConstants.TAB_NAME_PREFIX+(communicator.IndexOption+1));
					serialOptionControl = new SerialOptionControl(this, communicator.PortName);
					serialOptionControl.Location = new Point(0, 0);
					tabPage.Controls.Add(serialOptionControl);
					tbcSerial.TabPages.Add(tabPage);
				}
				
			}
			else
			{
				// With no ports, the designer's single tab gets one control with no port name.
				var serialOptionControl = new SerialOptionControl(this, null);
				serialOptionControl.Location = new Point(0, 0);
				tbcSerial.SelectedTab.Controls.Add(serialOptionControl);
				
			}
		}

		public Hashtable SerialPortHash
		{
			get { return serialPortHash; }
			set { serialPortHash = value; }
		}


	
		/// <summary>
		/// Owner must be a BriteVoForm, and the selected tab index is sent along with the port
		/// name; the form closes even when portName is null.
		/// </summary>
		public void Connect(String portName)
		{
			if (portName != null)
			{
				((BriteVoForm) Owner).Connect(portName,tbcSerial.SelectedIndex);
			}
			Close();
		}


		public void Disconnect(String portName)
		{
			if (portName != null)
			{
				((BriteVoForm) Owner).CloseOnePort(portName);
			}

			if (tbcSerial.TabCount > 1)
			{
				int selectedIndex = tbcSerial.SelectedIndex;
				// Under Mono, removing the tab that holds the focused button makes the TabControl
				// read SelectedTab at an index that is gone; the first tab is selected first.
				tbcSerial.SelectedIndex = 0;
				tbcSerial.TabPages.Clear();
				Communicator communicator = null;
				SerialOptionControl serialOptionControl = null;
				TabPage tabPage = null;
				var hash = Hashtable.Synchronized(new Hashtable());
				foreach (DictionaryEntry d in serialPortHash)
				{
					communicator = (Communicator)d.Value;
					// Closes the gap left by the removed tab: with tabs 0, 1 and 2 and tab 1
					// selected, index 2 becomes 1, so the keys stay contiguous for the loop below.
					if (communicator.IndexOption > selectedIndex)
					{
						communicator.IndexOption = communicator.IndexOption - 1;
					}
					hash.Add(communicator.IndexOption, communicator);
				}

				for (int i = 0; i < hash.Count; i++)
				{
					communicator = (Communicator)hash[i];
					tabPage = new TabPage(BriteVoConstants.TAB_NAME_PREFIX+(communicator.IndexOption+1));
					serialOptionControl = new SerialOptionControl(this, communicator.PortName);
					serialOptionControl.Location = new Point(0, 0);
					tabPage.Controls.Add(serialOptionControl);
					tbcSerial.TabPages.Add(tabPage);

				}	
			}
		}
		
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		



		private void btnAddConverter_Click(object sender, EventArgs e)
		{
			// Allows at most one tab beyond the open ports, below MAX_CONVERTER_CONNECTION: with 2
			// ports and 2 tabs a third is added, but with 3 tabs nothing happens.
			if (tbcSerial.TabCount < serialPortHash.Count + 1 && tbcSerial.TabCount < BriteVoConstants.MAX_CONVERTER_CONNECTION)
			{
				int newTabNumber = tbcSerial.TabCount+1;
				string tabString = BriteVoConstants.TAB_NAME_PREFIX + newTabNumber;
				var serialOptionControl = new SerialOptionControl(this, null);
				serialOptionControl.Location = new Point(0, 0);
				var tabPage = new TabPage(tabString);
				tabPage.Controls.Add(serialOptionControl);
				tbcSerial.Controls.Add(tabPage);
				// Selects the new blank tab, which is always last.
				tbcSerial.SelectedIndex = newTabNumber-1;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
 			tbcSerial = new TabControl();
			tbpCommon = new TabPage();
			btnCancel = new Button();
			btnAddConverter = new Button();
			tbcSerial.SuspendLayout();
			SuspendLayout();
			// 
			// tbcSerial
			// 
			tbcSerial.Controls.Add(tbpCommon);
			tbcSerial.Location = new Point(3, 3);
			tbcSerial.Name = "tbcSerial";
			tbcSerial.SelectedIndex = 0;
			tbcSerial.Size = new Size(320, 120);
			tbcSerial.TabIndex = 0;
			// 
			// tbpCommon
			// 
			tbpCommon.Location = new Point(4, 21);
			tbpCommon.Name = "tbpCommon";
			tbpCommon.Padding = new Padding(3);
			tbpCommon.Size = new Size(312, 95);
			tbpCommon.TabIndex = 0;
			tbpCommon.Text = "컨버터1";
			tbpCommon.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			btnCancel.Cursor = Cursors.Hand;
			btnCancel.Location = new Point(244, 126);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 1;
			btnCancel.Text = "닫기";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// btnAddConverter
			// 
			btnAddConverter.Cursor = Cursors.Hand;
			btnAddConverter.Location = new Point(7, 126);
			btnAddConverter.Name = "btnAddConverter";
			btnAddConverter.Size = new Size(75, 23);
			btnAddConverter.TabIndex = 3;
			btnAddConverter.Text = "컨버터추가";
			btnAddConverter.UseVisualStyleBackColor = true;
			btnAddConverter.Click += new EventHandler(btnAddConverter_Click);
			// 
			// SerialOptionForm
			// 
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(326, 154);
			Controls.Add(btnAddConverter);
			Controls.Add(btnCancel);
			Controls.Add(tbcSerial);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SerialOptionForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "컨버터 연결설정";
			tbcSerial.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
