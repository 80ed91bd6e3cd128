/*
 * Lets the user pick a serial port and confirm that a board answers on it. Ports come from
 * SerialPort.GetPortNames, and those whose WMI instance name contains FtdiMarker are labelled and
 * moved to the front. Open probes the selected port with a firmware revision query; on success it
 * stores the port in the shared settings ComPort and closes the form. Auto-detect repeats that
 * probe over every listed port. Revision exposes the value from the last probe.
 */
using Talvevex.CFSoftware;
using Talvevex.Communication;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using RadDropDownStyle = Telerik.WinControls.RadDropDownStyle;
namespace GunControl
{
	/// <summary>
	/// Closing the dialog with a non-empty ComPort setting means a board answered on that port.
	/// </summary>
	public class PortSelectorForm : RadForm
	{
		
		/// <summary>
		/// Compared against the upper-cased WMI instance name, so it has to stay in upper case.
		/// </summary>
		private const string FtdiMarker = "FTDI";
		private RadGroupBox groupBox;
		private RadDropDownList comboBoxPorts;
		private RadSplitButton buttonAutoDetect;
		private RadMenuButtonItem buttonItemOpen;
		private RadMenuButtonItem buttonItemAutoDetect;
		private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
		private RichTextBox textBox;
		/// <summary>
		/// Passed by ref to the revision query and reset to "0.0" before each probe.
		/// </summary>
		private string revision = "0.0";
		/// <summary>
		/// Maps port names such as COM3 to their WMI instance names. It is rebuilt on every refresh
		/// and is empty when the query fails.
		/// </summary>
		private Dictionary<string, string> portInstanceNames = new Dictionary<string, string>();
		private System.ComponentModel.IContainer components = null;

		public PortSelectorForm()
		{
			InitializeComponent();
			BackColor = Program.FormBackColor;
		}

		public string Revision
		{
			get
			{
				return revision;
			}
		}

		private void FormPortSelector_Load(object sender, EventArgs e)
		{
			// ComPort is cleared on load, so the selection check in RefreshPortList can only match
			// after a later refresh.
			Program.ControlFire.AppSettings.Data.ComPort = "";
			buttonItemOpen.Text = Strings2.Common_Open;
			buttonItemAutoDetect.Text = Strings2.Port_AutoDetect;
			RefreshPortList();
			buttonItemOpen.ButtonElement.ToolTipText = Strings2.OpensComPortConnectsToBoard;
			buttonItemAutoDetect.ButtonElement.ToolTipText = Strings2.ScansForAvailComPorts;
		}

		private void RefreshPortList()
		{
            // The WMI map is loaded first because IsFtdiPort reads it while the items are built.
            LoadPortInstanceNames();
            string[] portNames = SerialPort.GetPortNames();
            comboBoxPorts.Items.Clear();
			for (int i = 0; i < portNames.Length; i++)
			{
				string portName = portNames[i];
				bool isFtdi = IsFtdiPort(portName);
				// Example: COM4, whose instance name contains the marker in any case, shows as
				// "COM4 (FTDI)", while its Value stays "COM4", which is what the probe opens.
				string displayText = isFtdi ? StringHelper.Format("{0} ({1})", new object[]
				{
					portName,
					"FTDI"
				}) : portName;
				RadListDataItem radListDataItem = new RadListDataItem(displayText, portName);
				if (isFtdi)
				{
					// Adapter ports go to the front, so with several adapters they end up in
					// reverse of GetPortNames order.
					comboBoxPorts.Items.Insert(0, radListDataItem);
				}
				else
				{
					comboBoxPorts.Items.Add(radListDataItem);
				}
				// Reselects the port stored in settings, if any. The item keeps the selection even
				// when later items are inserted before it.
				if (portName == Program.ControlFire.AppSettings.Data.ComPort)
				{
					comboBoxPorts.SelectedItem = radListDataItem;
				}
			}
		}

		private bool IsFtdiPort(string portName)
		{
			string instanceName;
			// A port missing from the WMI map counts as non-adapter, so every port lists plainly
			// when the query failed.
			return portInstanceNames.TryGetValue(portName, out instanceName) && instanceName.ToUpperInvariant().Contains(FtdiMarker);
		}

		private void LoadPortInstanceNames()
		{
			try
			{
				portInstanceNames.Clear();
				// Reads the MSSerial_PortName class in the root\WMI namespace, which pairs each
				// port name with a driver instance name.
				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("root\\WMI", "SELECT * FROM MSSerial_PortName"))
				{
					using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectSearcher.Get().GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ManagementObject obj = (ManagementObject)enumerator.Current;
							// A null PortName also makes Add throw, and through the catch that
							// empties the map.
							string instanceName = (string)obj["InstanceName"];
							string portName = (string)obj["PortName"];
							// A repeated PortName makes Add throw, and the catch then empties the
							// whole map.
							portInstanceNames.Add(portName, instanceName);
						}
					}
				}
			}
			catch
			{
				// Any WMI failure leaves the map empty rather than half-filled.
				portInstanceNames.Clear();
			}
		}

		private void ButtonItemOpen_Click(object sender, EventArgs e)
		{
			// Closes the split button's drop-down before the probe runs.
			buttonAutoDetect.HideDropDown();
			// The revision is reset before each try so a failed probe never leaves an earlier
			// board's value in Revision.
			revision = "0.0";
			Cursor.Current = Cursors.WaitCursor;
			// With no selection, an error is shown and ComPort is cleared whichever the sender is.
			if (comboBoxPorts.SelectedItem == null)
			{
				Dialog.ShowError(Strings2.SelectValidPort);
				comboBoxPorts.Text = "";
				Program.ControlFire.AppSettings.Data.ComPort = "";
			}
			else
			{
				// Value holds the bare port name, not the labelled display text.
				string portName = (string)comboBoxPorts.SelectedItem.Value;
				QueryPerfRevision queryPerfRevision = new QueryPerfRevision();
				// Start reports whether the board answered; revision is passed by ref so the query
				// can fill it.
				if (queryPerfRevision.Start(portName, ref revision))
				{
					Program.ControlFire.AppSettings.Data.ComPort = portName;
					// The dialog has closed once ComPort is set, so auto-detect also calls Close
					// after its loop.
					Close();
				}
				else if (sender != null)
				{
					// The message is the not-responding text, then the port name and a full stop,
					// then the probe's Error text.
					Dialog.ShowError(StringHelper.Format("{0} {1}. {2}", new object[]
					{
						Strings2.CannotQueryFirmwareFollowingPortNotResponding,
						portName,
						queryPerfRevision.Error
					}));
					comboBoxPorts.Text = "";
					Program.ControlFire.AppSettings.Data.ComPort = "";
				}
			}
			Cursor.Current = Cursors.Default;
		}

		private void ButtonItemAutoDetect_Click(object sender, EventArgs e)
		{
			buttonAutoDetect.HideDropDown();
			// ComPort is cleared first so a value left from an earlier session cannot end the scan
			// as if a board had answered.
			Program.ControlFire.AppSettings.Data.ComPort = "";
            // Refreshing puts adapter ports at the front before the loop starts.
            RefreshPortList();
			// Disabled and repainted at once so the button shows as busy while the probes run
			// inside this click handler.
			buttonAutoDetect.Enabled = false;
			buttonAutoDetect.Refresh();
			foreach (RadListDataItem item in comboBoxPorts.Items)
			{
				// Insertion at the front of the list means adapter ports are probed before any
				// other port.
				comboBoxPorts.SelectedItem = item;
				comboBoxPorts.Refresh();
				// Passing a null sender makes a failed probe stay silent, so auto-detect shows no
				// error per port and only checks whether ComPort was set.
				ButtonItemOpen_Click(null, EventArgs.Empty);
				// ButtonItemOpen_Click sets ComPort only when the revision query succeeds, so a
				// non-empty value marks the found board.
				if (!string.IsNullOrEmpty(Program.ControlFire.AppSettings.Data.ComPort))
				{
					// Stops at the first port that answered, which leaves that port selected.
					break;
				}
			}
			buttonAutoDetect.Enabled = true;
			buttonAutoDetect.Refresh();
			// On success the dialog closes with ComPort set. Otherwise the user is told that no
			// board was found, and the dialog stays open with ComPort empty.
			if (!string.IsNullOrEmpty(Program.ControlFire.AppSettings.Data.ComPort))
			{
				Close();
			}
			else
			{
				Dialog.ShowInfo(Strings2.CouldNotDetectBoard);
			}
		}

		private void ButtonRefresh_Click(object sender, EventArgs e)
		{
			RefreshPortList();
		}

		private void ComboBoxPorts_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
		{
			try
			{
				// Errors are swallowed because the position may be out of range for the current
				// items, such as after a clear.
				comboBoxPorts.SelectedItem = comboBoxPorts.Items[e.Position];
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handlers that InitializeComponent attached, then disposes the
				// components container.
				buttonItemOpen.Click -= new EventHandler(ButtonItemOpen_Click);
				buttonItemAutoDetect.Click -= new EventHandler(ButtonItemAutoDetect_Click);
				comboBoxPorts.SelectedIndexChanged -= new PositionChangedEventHandler(ComboBoxPorts_SelectedIndexChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Most layout, text and image values are read from the form's resource file through
		/// ApplyResources and GetObject, so changes to them belong in that file.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PortSelectorForm));
			groupBox = new RadGroupBox();
			buttonAutoDetect = new RadSplitButton();
			buttonItemAutoDetect = new RadMenuButtonItem();
			buttonItemOpen = new RadMenuButtonItem();
			comboBoxPorts = new RadDropDownList();
			office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
			textBox = new RichTextBox();
			groupBox.BeginInit();
			groupBox.SuspendLayout();
			buttonAutoDetect.BeginInit();
			comboBoxPorts.BeginInit();
			BeginInit();
			SuspendLayout();
			componentResourceManager.ApplyResources(groupBox, "groupBox");
			groupBox.AccessibleRole = AccessibleRole.Grouping;
			groupBox.Controls.Add(buttonAutoDetect);
			groupBox.Controls.Add(comboBoxPorts);
			groupBox.HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Left;
			groupBox.Name = "groupBox";
			groupBox.TabStop = false;
			groupBox.ThemeName = "ControlDefault";
			componentResourceManager.ApplyResources(buttonAutoDetect, "buttonAutoDetect");
			buttonAutoDetect.DefaultItem = buttonItemAutoDetect;
			buttonAutoDetect.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
			buttonAutoDetect.ImageAlignment = ContentAlignment.TopCenter;
			buttonAutoDetect.Items.AddRange(new Telerik.WinControls.RadItem[]
			{
				buttonItemAutoDetect,
				buttonItemOpen
			});
			buttonAutoDetect.Name = "buttonAutoDetect";
			buttonAutoDetect.ThemeName = "Office2010Blue";
			buttonItemAutoDetect.AccessibleDescription = "buttonItemAutoDetect";
			buttonItemAutoDetect.AccessibleName = "buttonItemAutoDetect";
			componentResourceManager.ApplyResources(buttonItemAutoDetect, "buttonItemAutoDetect");
			buttonItemAutoDetect.ButtonElement.AccessibleDescription = "Scan for Ports";
			buttonItemAutoDetect.ButtonElement.AccessibleName = "Scan for Ports";
			buttonItemAutoDetect.ButtonElement.Alignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Alignment");
			buttonItemAutoDetect.ButtonElement.AngleTransform = (float)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.AngleTransform");
			buttonItemAutoDetect.ButtonElement.FlipText = (bool)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.FlipText");
			buttonItemAutoDetect.ButtonElement.Image = (Image)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Image");
			buttonItemAutoDetect.ButtonElement.ImageIndex = (int)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.ImageIndex");
			buttonItemAutoDetect.ButtonElement.ImageKey = componentResourceManager.GetString("buttonItemAutoDetect.ButtonElement.ImageKey");
			buttonItemAutoDetect.ButtonElement.KeyTip = componentResourceManager.GetString("buttonItemAutoDetect.ButtonElement.KeyTip");
			buttonItemAutoDetect.ButtonElement.Margin = (Padding)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Margin");
			buttonItemAutoDetect.ButtonElement.MeasureTrailingSpaces = (bool)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.MeasureTrailingSpaces");
			buttonItemAutoDetect.ButtonElement.Padding = (Padding)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Padding");
			buttonItemAutoDetect.ButtonElement.RightToLeft = (bool)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.RightToLeft");
			buttonItemAutoDetect.ButtonElement.Text = componentResourceManager.GetString("buttonItemAutoDetect.ButtonElement.Text");
			buttonItemAutoDetect.ButtonElement.TextAlignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.TextAlignment");
			buttonItemAutoDetect.ButtonElement.TextOrientation = (Orientation)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.TextOrientation");
			buttonItemAutoDetect.ButtonElement.ToolTipText = componentResourceManager.GetString("buttonItemAutoDetect.ButtonElement.ToolTipText");
			buttonItemAutoDetect.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
			buttonItemAutoDetect.Font = new Font("Segoe UI", 9f);
			buttonItemAutoDetect.Name = "buttonItemAutoDetect";
			buttonItemAutoDetect.Click += new EventHandler(ButtonItemAutoDetect_Click);
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).Image = (Image)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Image1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).ImageIndex = (int)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.ImageIndex1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).ImageKey = componentResourceManager.GetString("buttonItemAutoDetect.ButtonElement.ImageKey1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).TextOrientation = (Orientation)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.TextOrientation1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).FlipText = (bool)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.FlipText1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).Padding = (Padding)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Padding1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).Margin = (Padding)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Margin1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).Alignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.Alignment1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).RightToLeft = (bool)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.RightToLeft1");
			((RadButtonElement)buttonItemAutoDetect.GetChildAt(2)).AngleTransform = (float)componentResourceManager.GetObject("buttonItemAutoDetect.ButtonElement.AngleTransform1");
			buttonItemOpen.AccessibleDescription = "buttonItemOpen";
			buttonItemOpen.AccessibleName = "buttonItemOpen";
			componentResourceManager.ApplyResources(buttonItemOpen, "buttonItemOpen");
			buttonItemOpen.ButtonElement.Alignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Alignment");
			buttonItemOpen.ButtonElement.AngleTransform = (float)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.AngleTransform");
			buttonItemOpen.ButtonElement.FlipText = (bool)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.FlipText");
			buttonItemOpen.ButtonElement.Image = (Image)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Image");
			buttonItemOpen.ButtonElement.ImageIndex = (int)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.ImageIndex");
			buttonItemOpen.ButtonElement.ImageKey = componentResourceManager.GetString("buttonItemOpen.ButtonElement.ImageKey");
			buttonItemOpen.ButtonElement.KeyTip = componentResourceManager.GetString("buttonItemOpen.ButtonElement.KeyTip");
			buttonItemOpen.ButtonElement.Margin = (Padding)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Margin");
			buttonItemOpen.ButtonElement.MeasureTrailingSpaces = (bool)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.MeasureTrailingSpaces");
			buttonItemOpen.ButtonElement.Padding = (Padding)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Padding");
			buttonItemOpen.ButtonElement.RightToLeft = (bool)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.RightToLeft");
			buttonItemOpen.ButtonElement.Text = componentResourceManager.GetString("buttonItemOpen.ButtonElement.Text");
			buttonItemOpen.ButtonElement.TextAlignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.TextAlignment");
			buttonItemOpen.ButtonElement.TextOrientation = (Orientation)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.TextOrientation");
			buttonItemOpen.ButtonElement.ToolTipText = componentResourceManager.GetString("buttonItemOpen.ButtonElement.ToolTipText");
			buttonItemOpen.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
			buttonItemOpen.Font = new Font("Segoe UI", 9f);
			buttonItemOpen.Name = "buttonItemOpen";
			buttonItemOpen.Click += new EventHandler(ButtonItemOpen_Click);
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).Image = (Image)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Image1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).ImageIndex = (int)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.ImageIndex1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).ImageKey = componentResourceManager.GetString("buttonItemOpen.ButtonElement.ImageKey1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).TextOrientation = (Orientation)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.TextOrientation1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).FlipText = (bool)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.FlipText1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).Padding = (Padding)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Padding1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).Margin = (Padding)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Margin1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).Alignment = (ContentAlignment)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.Alignment1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).RightToLeft = (bool)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.RightToLeft1");
			((RadButtonElement)buttonItemOpen.GetChildAt(2)).AngleTransform = (float)componentResourceManager.GetObject("buttonItemOpen.ButtonElement.AngleTransform1");
			componentResourceManager.ApplyResources(comboBoxPorts, "comboBoxPorts");
			comboBoxPorts.AutoCompleteDisplayMember = null;
			comboBoxPorts.AutoCompleteValueMember = null;
			comboBoxPorts.DropDownStyle = RadDropDownStyle.DropDownList;
			comboBoxPorts.Name = "comboBoxPorts";
			comboBoxPorts.ThemeName = "Office2010Blue";
			comboBoxPorts.SelectedIndexChanged += new PositionChangedEventHandler(ComboBoxPorts_SelectedIndexChanged);
			componentResourceManager.ApplyResources(textBox, "textBox");
			textBox.BorderStyle = BorderStyle.None;
			textBox.ForeColor = SystemColors.WindowText;
			textBox.Name = "textBox";
			textBox.ReadOnly = true;
			textBox.TabStop = false;
			componentResourceManager.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Control;
			Controls.Add(textBox);
			Controls.Add(groupBox);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			Name = "FormPortSelector";
			RootElement.ApplyShapeToControl = true;
			ShowIcon = false;
			ThemeName = "Office2010Blue";
			Load += new EventHandler(FormPortSelector_Load);
			groupBox.EndInit();
			groupBox.ResumeLayout(false);
			groupBox.PerformLayout();
			buttonAutoDetect.EndInit();
			comboBoxPorts.EndInit();
			EndInit();
			ResumeLayout(false);
		}
	}
}
