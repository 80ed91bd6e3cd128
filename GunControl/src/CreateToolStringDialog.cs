/*
 * Scans a tool string through Program.ControlFire, shows each switch found in a grid bound to the
 * active string's tools, lets the operator change tool types, firing durations and depths, and
 * saves the string to a file in the job folder. buttonScan_Click starts ControlFire.Create with
 * six callbacks. Each callback re-invokes itself on the UI thread when needed, updates the power
 * labels and adds to errorText. OnScanFinished re-enables the controls, applies the configured
 * switch types and compares the count found with the count expected. While the scan runs,
 * isScanning blocks closing; afterwards isScanValid decides the dialog result, and results holds
 * per-row detonator data that cell formatting reads by row index. After edits, timerStringLength
 * triggers one delayed refresh of the displayed depth columns.
 */
using Talvevex.Communication;
using Talvevex.CFSoftware;
using Strings = Talvevex.CFSoftware.Strings;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace GunControl
{
	public partial class CreateToolStringDialog : RadForm
	{
		/// <summary>
		/// Base name of the log files written while the string is unsaved; buttonSave_Click renames
		/// its .log and .txt files to the saved string's name.
		/// </summary>
		private const string NewStringLogName = "GunString(New)";
		/// <summary>
		/// Pixels added to the form and grid when the three shown-depth columns appear, and removed
		/// when they are hidden; ShowDetoColumn also uses it to offset the summary button.
		/// </summary>
		private const int DepthColumnsWidth = 280;
		/// <summary>
		/// Error lines collected by the scan callbacks; cleared at each scan start and shown in the
		/// error dialog only when the switch count does not match.
		/// </summary>
		private string errorText = "";
		/// <summary>
		/// Last non-negative maximum current reported during the scan; passed to the error dialog
		/// and reset to 0 by ResetPowerLabels.
		/// </summary>
		private short maxCurrent = 0;
		/// <summary>
		/// Number of dots appended to the scanning status; timerWorking_Tick cycles it through 0 to
		/// 3.
		/// </summary>
		private int dotCount;
		/// <summary>
		/// Choice count of the last drop-down opened, read when its popup closes to choose the hint
		/// text.
		/// </summary>
		private int dropDownItemCount;
		/// <summary>
		/// One row per switch read in the current scan: OnSerialNumberQueried adds a blank row and
		/// OnDetoQueried fills the last one, so row i lines up with grid row i.
		/// </summary>
		private ResultRowCollection results = new ResultRowCollection();
		/// <summary>
		/// True from the scan click until OnScanFinished; while it is set the form refuses to close
		/// and the status shows progress dots.
		/// </summary>
		private bool isScanning;
		private bool isGridModified;
		/// <summary>
		/// Set only when the finished scan found exactly the expected count; a save returns
		/// DialogResult.Yes only if this is true.
		/// </summary>
		private bool isScanValid;

		public CreateToolStringDialog()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// Setting this also updates the title, adding a trailing "*" while it is true; the save
		/// prompt in AskToSaveChanges appears only when it is true.
		/// </summary>
		public bool IsGridModified
		{
			get { return isGridModified; }
			set
			{
				isGridModified = value;
				Text = isGridModified ? Strings2.Create_CreateToolString + "*" : Strings2.Create_CreateToolString;
			}
		}

		/// <summary>
		/// Parsed from the count combo in the invariant culture; FillCountComboBox gives it "1" to
		/// "110", and text that is not an integer makes int.Parse throw.
		/// </summary>
		private int ExpectedSwitchCount
		{
			get { return int.Parse(comboBoxCount.Text, System.Globalization.NumberStyles.Integer, StringHelper.InvariantCulture); }
		}

		/// <summary>
		/// Counts the top, second-from-top and bottom positions whose configured type is not None,
		/// so the result is 0 to 3.
		/// </summary>
		public int CustomSwitchTypes
		{
			get
			{
				int num = 0;
				if (AppSettings.TopSwitchType != SwitchType.None) { num++; }
				if (AppSettings.SecondFromTopSwitchType != SwitchType.None) { num++; }
				if (AppSettings.BottomSwitchType != SwitchType.None) { num++; }
				return num;
			}
		}

		#endregion Properties

		#region Helpers

		/// <summary>
		/// These helpers go through Program.ControlFire on every access, so each read returns
		/// whatever that object currently holds.
		/// </summary>
		private static AppSettings AppSettings
		{
			get { return AppSettingsFile.Data; }
		}

		private static AppSettingsFile AppSettingsFile
		{
			get { return Program.ControlFire.AppSettings; }
		}
		private static ActiveToolString ActiveString
		{
			get { return Program.ControlFire.ActiveString; }
		}

		private static WirelineSettingCollection WLSettings
		{
			get { return Program.ControlFire.WLSettings; }
		}

		#endregion Helpers

		/// <summary>
		/// Starts a fresh string: it empties the active string, points the logger at the new-string
		/// log in the job folder, deletes old files of that name, then resets the labels and binds
		/// the grid. Any exception ends the setup at that point without a message.
		/// </summary>
		private void CreateToolStringDialog_Load(object sender, EventArgs e)
		{
			try
			{
				BackColor = Program.FormBackColor;
				// A scan needs a configured COM port; with none, the scan button stays disabled.
				buttonScan.Enabled = !string.IsNullOrEmpty(AppSettings.ComPort);

				checkBoxDepth.Text = AppSettings.IsDepthInFeet ? Strings2.Create_EnterDepthFeet : Strings2.Create_EnterDepthMeters;
				checkBoxDepth.Checked = AppSettings.IsWarriorDepthEnabled;

				// Emptying the active string first means the bound grid opens with no rows, and
				// the scan builds the string from nothing.
				ActiveString.Clear();
				Logger.FileName = NewStringLogName;
				Logger.FolderPath = AppSettings.JobFolderPath;
				// Removes log files left by an earlier unsaved session under the same name before
				// the new header is written.
				Logger.DeleteLogFiles();
				Logger.WriteOperator("");
				Logger.WriteOperator("Main > Create String");
				Logger.WriteOperator(StringHelper.Format("Communication Voltage={0} V, Current Limit={1} mA", Program.ControlFire.WLSettings.Voltage, Program.ControlFire.WLSettings.CurrentLimit));

				IsGridModified = false;
				ResetProgressBar();
				ResetPowerLabels();
				UpdateStatusLabel();
				FillCountComboBox();
				// The red wireline warning is visible only when IsWirelineSettingsChanged finds a
				// difference.
				textBoxWLSettings.Visible = IsWirelineSettingsChanged();
				SetColumnHeaders(gridView);

				checkBoxDepth.Checked = AppSettings.IsWarriorDepthEnabled;
				buttonDetoSummary.ButtonElement.ToolTipText = Strings2.SummaryDetoErrors;
				// The grid's rows follow ActiveString.Tools; the code elsewhere calls
				// ResetBindings to show tools added or replaced in that list.
				bindingSourceView.DataSource = ActiveString.Tools;
				InitializeToolTips();
				// Taken last, so the minimum size matches the form as it stands after setup.
				MinimumSize = Size;
			}
			catch
			{
			}
		}

		/* To prevent closing when scan is in process */
		private void CreateToolStringDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close request during a scan is cancelled; OnScanFinished clears isScanning so the
			// form can close afterwards.
			if (isScanning)
			{
				e.Cancel = true;
			}
			else
			{
				// An active string still carrying this placeholder name is emptied on close, and
				// logging then moves to the active string's own name and folder.
				if (ActiveString.Name == "NoGsiFileLoaded")
				{
					ActiveString.Clear();
				}

				Logger.FileName = ActiveString.Name;
				Logger.FolderPath = ActiveString.JobFolderPath;
			}
		}

		#region Utilities

		/// <summary>
		/// Sets the display header from each column's name; columns with other names keep their
		/// header. ActualID and DeltaCurrent do not exist in this dialog's grid, so those cases do
		/// nothing here. Type and Name share one header, as do Firing and FiringDurationSec.
		/// </summary>
		public static void SetColumnHeaders(RadGridView grid)
		{
			foreach (GridViewDataColumn column in grid.Columns)
			{
				switch (column.Name)
				{
					case "Position":
						column.HeaderText = Strings2.Create_Position;
						break;
					case "Id":
						column.HeaderText = Strings2.Create_Id;
						break;
					case "ActualID":
						column.HeaderText = Strings2.Verify_ActualId;
						break;
					case "Revision":
						column.HeaderText = Strings2.Create_Revision;
						break;
					case "Type":
					case "Name":
						column.HeaderText = Strings2.Create_Type;
						break;
					case "ShotDepthShown":
						column.HeaderText = Strings2.Create_ShotDepth;
						break;
					case "CclGrOffsetShown":
						column.HeaderText = Strings2.Create_RefSensorOffset;
						break;
					case "StopDepthShown":
						column.HeaderText = Strings2.Create_StopDepth;
						break;
					case "Deto":
						column.HeaderText = Strings.Deto;
						break;
					case "Voltage":
						column.HeaderText = Strings2.Create_Volts;
						break;
					case "Firing":
					case "FiringDurationSec":
						column.HeaderText = Strings2.FiringDuration;
						break;
					case "Status":
						column.HeaderText = Strings2.Verify_Status;
						break;
					case "DeltaCurrent":
						column.HeaderText = Strings2.Verify_Delta + " (mA)";
						break;
				}
			}
		}

		/// <summary>
		/// Returns true when the current voltage, current limit or fire current limit differs from
		/// WscSettings.xml in the assembly folder, or when any of four delta-current settings
		/// differs from a new AppSettings' defaults. The release-tool term is ORed outside the
		/// negated group, which still makes any single difference among the seven give true.
		/// Failing to read the file leaves false.
		/// </summary>
		public static bool IsWirelineSettingsChanged()
		{
			bool changed = false;
			try
			{
				AppSettings defaults = new AppSettings();
				WirelineSettingCollection savedSettings = new WirelineSettingCollection();
				savedSettings.Open(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml"));

				changed =
					!( savedSettings.Voltage == WLSettings.Voltage
					&& savedSettings.CurrentLimit == WLSettings.CurrentLimit
					&& savedSettings.FireCurrentLimit == WLSettings.FireCurrentLimit
					&& defaults.IsDeltaCurrentExtended == AppSettings.IsDeltaCurrentExtended
					&& defaults.RegularSwitchesDeltaCurrent == AppSettings.RegularSwitchesDeltaCurrent
					&& defaults.ControlFireSafetySubDeltaCurrent == AppSettings.ControlFireSafetySubDeltaCurrent )
					|| defaults.ReleaseToolBallisticDeltaCurrent != AppSettings.ReleaseToolBallisticDeltaCurrent;
			}
			catch
			{ }
			return changed;
		}

		/// <summary>
		/// The 1 to 110 range matches the check in buttonScan_Click; index 0 selects "1".
		/// </summary>
		private void FillCountComboBox()
		{
			comboBoxCount.Items.Clear();
			for (int i = 1; i <= 110; i++)
				comboBoxCount.Items.Add(i.ToString(StringHelper.InvariantCulture));
			comboBoxCount.SelectedIndex = 0;
		}

		private void InitializeToolTips()
		{
			//initialize tooltips for tool string setup
			buttonScan.ButtonElement.ToolTipText = Strings2.Create_SendsCommandToCFBoard;
			buttonSave.ButtonElement.ToolTipText = Strings2.Create_SavesNewString;
			checkBoxDepth.ButtonElement.ToolTipText = Strings2.Create_ShowsHidesDepths;
		}

		/// <summary>
		/// Returns Yes when nothing was modified. Answering Yes saves before continuing; Cancel
		/// stops the caller.
		/// </summary>
		private DialogResult AskToSaveChanges()
		{
			DialogResult result = DialogResult.Yes;
			if (IsGridModified)
			{
				result = MessageBox.Show(Strings2.Create_DoYouWantToSaveToolString, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// The save runs inside this call; Yes is returned even if the operator then
				// cancels the file dialog, so the caller continues.
				if (result == DialogResult.Yes)
				{ buttonSave_Click(this, new EventArgs()); }
			}
			return result;
		}

		#endregion Utilities

		#region TS Scan Sequence

		/// <summary>
		/// Checks for unsaved edits and a valid count, locks the controls, clears the previous
		/// results and starts the scan; the results arrive later through the callbacks passed to
		/// Create.
		/// </summary>
		private void buttonScan_Click(object sender, EventArgs e)
		{
			try
			{
				Program.DataDisplay.LogMessage("Create String - Start");
				Logger.WriteOperator("Create String > Scan");

				// Cancel stops the scan; No goes on and discards the edits.
				if (DialogResult.Cancel == AskToSaveChanges())
				{ return; }

				int count = ExpectedSwitchCount;
				// Rejects counts outside 1 to 110 before any flag or control is changed.
				if (count <= 0 || count > 110)
				{
					Dialog.ShowError(Strings2.Create_EnterValidNumSwitches);
					return;
				}

				//Set Flags
				isScanning = true;
				isScanValid = false;
				ResetProgressBar();
				ResetPowerLabels();
				labelStatus.Text = Strings2.Create_ScanningString;
				dotCount++;

				// The controls stay locked while callbacks arrive. OnScanFinished unlocks all of
				// them except Save, which it enables only when the count matches.
				buttonScan.Enabled = false;
				buttonSave.Enabled = false;
				buttonSwitchTypes.Enabled = false;
				buttonFiringDuration.Enabled = false;
				// Resetting the text makes the next firing-duration click set every gun to 30 s.
				buttonFiringDuration.Text = Strings2.All30Sec;
				buttonDetoSummary.Visible = false;
				checkBoxDepth.Enabled = false;
				gridView.Enabled = false;
				comboBoxCount.Enabled = false;
				IsGridModified = false;
				errorText = "";

				// Results are emptied so that their indexes line up with the tools this scan adds.
				results.Clear();
				RestartWorkingTimer();

				// Arguments map in order to scan start, serial-number query, detonator query,
				// sequence error, power-supply data and scan end. The handlers check
				// InvokeRequired, so they may run on another thread.
				Program.ControlFire.Create(OnScanStarted, OnSerialNumberQueried, OnDetoQueried, OnSequenceError, OnPowerSupplyData, OnScanFinished);
			}
			catch
			{ }
		}

		private void OnScanStarted(object sender, PSEventArgs e)
		{
			try
			{
				// On a worker thread the handler calls itself again through Invoke, which blocks
				// that thread until the UI thread has run it; the nested call takes the else
				// branch.
				if (buttonScan.InvokeRequired)
				{
					EventHandler<PSEventArgs> handler = OnScanStarted;
					Invoke(handler, new object[] { handler, e });
				}
				else
				{
					UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
					// Assigned rather than appended, so the scan-start error replaces anything
					// already in errorText.
					if (!e.Passed)
					{ errorText = e.Error + Environment.NewLine; }
				}
			}
			catch
			{ }
		}

		/* at each SN query */
		private void OnSerialNumberQueried(object sender, QueryEventArgs e)
		{
			try
			{
				if (buttonScan.InvokeRequired)
				{
					EventHandler<QueryEventArgs> handler = new EventHandler<QueryEventArgs>(OnSerialNumberQueried);
					Invoke(handler, new object[] { handler, e });
				}
				else
				{
					UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
					// A result row is added only for a successful query, so results.Count equals
					// the number of switches read so far and OnDetoQueried can write to the last
					// row.
					if (e.Passed)
					{
						results.Add(new ResultRow());
						bindingSourceView.ResetBindings(false);
						gridView.TableElement.ScrollToRow(gridView.RowCount - 1);
					}

					// Timeouts add nothing to errorText; other failures each add one line.
					if (!e.Passed && !e.TimeoutDetected)
					{ errorText += e.Error + Environment.NewLine; }
				}
			}
			catch
			{ }
		}

		/* when detonator is scanned */
		private void OnDetoQueried(object sender, QueryDetoEventArgs e)
		{
			try
			{
				if (buttonScan.InvokeRequired)
				{
					EventHandler<QueryDetoEventArgs> handler = OnDetoQueried;
					Invoke(handler, new object[] { handler, e });
				}
				else
				{
					ShowDetoColumn();

					// The detonator reading belongs to the switch added most recently. This relies
					// on results and ActiveString staying in step; an index error is swallowed by
					// the catch.
					int i = results.Count - 1;
					ToolNode tool = ActiveString[i];
					string error = string.IsNullOrEmpty(e.ErrorMessage) ? "" : StringHelper.Format("{0} {1}: {2}", Strings2.Switch, tool.Id, e.ErrorMessage);
					// V3 and V3b show the ohm value and a switch voltage and make the Voltage
					// column visible. V3a shows ohms with a NaN voltage. Every other type shows
					// Missing or Pass, decided by GunV2Node.IsDetoOpen.
					if (tool is GunV3Node || tool is GunV3bNode)
					{
						gridView.MasterTemplate.Columns["Deto"].HeaderText = StringHelper.Format("{0} ({1})", Strings.Deto, Strings.Ohms);
						results[i] = new ResultRow(e.DetoValue.ToString(), e.SwitchVoltage, error);
						gridView.MasterTemplate.Columns["Voltage"].IsVisible = true;
					}
					else if (tool is GunV3aNode)
					{
						gridView.MasterTemplate.Columns["Deto"].HeaderText = StringHelper.Format("{0} ({1})", Strings.Deto, Strings.Ohms);
						results[i] = new ResultRow(e.DetoValue.ToString(), float.NaN, error);
					}
					else
					{
						string detoText = GunV2Node.IsDetoOpen(e.DetoValue) ? Strings.Missing : Strings.Pass;
						results[i] = new ResultRow(detoText, e.SwitchVoltage, error);
						gridView.MasterTemplate.Columns["Voltage"].IsVisible = true;
					}
				}
			}
			catch
			{ }
		}

		/* when error occurs in sequence */
		private void OnSequenceError(object sender, SequenceEventArgs e)
		{
			try
			{
				if (buttonScan.InvokeRequired)
				{
					EventHandler<SequenceEventArgs> handler = OnSequenceError;
					Invoke(handler, new object[] { handler, e });
				}
				else if (!e.Passed)
				{ errorText += e.Error + Environment.NewLine; }
			}
			catch
			{ }
		}

		/* when voltage and current data is returned */
		private void OnPowerSupplyData(object sender, PSEventArgs e)
		{
			try
			{
				if (buttonScan.InvokeRequired)
				{
					EventHandler<PSEventArgs> handler = OnPowerSupplyData;
					Invoke(handler, new object[] { handler, e });
				}
				else
				{
					UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
					if (!e.Passed)
					{ errorText += e.Error + Environment.NewLine; }
				}
			}
			catch
			{ }
		}

		/* when scan process is finished */
		private void OnScanFinished(object sender, PSEventArgs e)
		{
			try
			{
				if (buttonScan.InvokeRequired)
				{
					EventHandler<PSEventArgs> handler = OnScanFinished;
					Invoke(handler, new object[] { handler, e });
				}
				else
				{
					// Controls are unlocked first. Custom switch types are applied before
					// ResetBindings, so the grid shows the renamed tools.
					timerWorking.Stop();
					buttonScan.Enabled = true;
					checkBoxDepth.Enabled = true;
					comboBoxCount.Enabled = true;
					buttonSwitchTypes.Enabled = true;
					buttonFiringDuration.Enabled = (ActiveString.Count > 0);

					ApplyCustomSwitchTypes();
					bindingSourceView.ResetBindings(false);
					gridView.TableElement.ScrollToRow(gridView.RowCount - 1);
					gridView.Enabled = true;
					UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);

					// The summary button is shown only when the evaluated results report errors.
					results.Evaluate();
					buttonDetoSummary.Visible = results.HasErrors;

					// Example: with 10 expected, finding 12 gives the extra-switches reason, 7
					// gives missing switches and 0 gives no switches found; only exactly 10 marks
					// the scan valid and enables Save.
					int num = ExpectedSwitchCount;
					if (ActiveString.Count == num)
					{
						isScanValid = true;
						buttonSave.Enabled = true;
					}
					else
					{
						Logger.WriteOperator("Switch count mismatch. Expected switches: " + num + ". Switches found: " + ActiveString.Count);

						if (!e.Passed)
						{ errorText += e.Error + Environment.NewLine; }
						Logger.WriteOperator(errorText);

						string reason = "";
						if (ActiveString.Count == 0)
						{ reason = Strings2.Create_NoSwitchesFound; }
						else if (ActiveString.Count > num)
						{ reason = Strings2.Create_ExtraSwitchesDetected; }
						else if (ActiveString.Count < num)
						{ reason = Strings2.Create_MissingSwitches; }
						ErrorForm.ShowErrorDialog(Strings2.Error_CreateToolStringError, errorText, reason, maxCurrent);
					}

					Program.DataDisplay.LogMessage("End of Create String");
					// isScanning is cleared before UpdateStatusLabel, so the status changes from
					// progress dots to "valid string" or "scan needed", and the form may close
					// again.
					isScanning = false;
					ResetProgressBar();
					UpdateStatusLabel();
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Renames the top, second-from-top and bottom tools to the types set in the settings, only
		/// when custom types are enabled and the string has at least as many tools as configured
		/// positions. For example, with 3 positions configured and 2 tools found, nothing changes.
		/// V3a tools never change type, and V3-family tools are not turned into safety switches or
		/// plain plugs.
		/// </summary>
		private void ApplyCustomSwitchTypes()
		{
			try
			{
				if (AppSettings.AreCustomSwitchTypesUsed)
				{
					int num = CustomSwitchTypes;
					if (num <= 0 || ActiveString.Count < num)
					{ return; }

					// With one tool, the bottom index is 0, the same as the top; the second index
					// is -1, so secondTool is null and that step is skipped.
					int bottomIndex = ActiveString.Count - 1;
					int secondIndex = ActiveString.Count > 1 ? 1 : -1; //index of second from top switch

					// Both nodes are read before any rename. ChangeToolType puts a new node into
					// the list, so these variables still hold the nodes as they were; with a
					// single tool, the bottom checks test its original type even after a top
					// rename.
					ToolNode bottomTool = ActiveString[bottomIndex];
					ToolNode secondTool = ActiveString.IsIndexValid(secondIndex) ? ActiveString[secondIndex] : null;

					if (AppSettings.TopSwitchType == SwitchType.Safety)
					{
						if (ActiveString[0] is GunV2Node)
						{ ChangeToolType(0, "Safety Switch (V2)"); }
						else if (!(ActiveString[0] is GunV3Node || ActiveString[0] is GunV3aNode || ActiveString[0] is GunV3bNode))
						{ ChangeToolType(0, "Safety Switch"); }
					}
					else if (AppSettings.TopSwitchType == SwitchType.Ballistic)
					{
						if (ActiveString[0] is GunV2Node)
						{ ChangeToolType(0, "Talvevex Release Tool - Ballistic (V2)"); }
						else if (ActiveString[0] is GunV3Node)
						{ ChangeToolType(0, "Talvevex Release Tool - Ballistic (V3)"); }
						else if (ActiveString[0] is GunV3bNode)
						{ ChangeToolType(0, "Talvevex Release Tool - Ballistic (V3B)"); }
						else if (!(ActiveString[0] is GunV3aNode))
						{ ChangeToolType(0, "Talvevex Release Tool - Ballistic"); }
					}

					if (AppSettings.SecondFromTopSwitchType == SwitchType.Ballistic && secondTool != null)
					{
						if (secondTool is GunV2Node)
						{ ChangeToolType(secondIndex, "Talvevex Release Tool - Ballistic (V2)"); }
						else if (secondTool is GunV3Node)
						{ ChangeToolType(secondIndex, "Talvevex Release Tool - Ballistic (V3)"); }
						else if (secondTool is GunV3bNode)
						{ ChangeToolType(secondIndex, "Talvevex Release Tool - Ballistic (V3B)"); }
						else if (!(secondTool is GunV3aNode))
						{ ChangeToolType(secondIndex, "Talvevex Release Tool - Ballistic"); }
					}

					if (bottomTool != null)
					{
						if (AppSettings.BottomSwitchType == SwitchType.Plug)
						{
							if (bottomTool is GunV2Node)
							{ ChangeToolType(bottomIndex, "Plug (V2)"); }
							else if (!(bottomTool is GunV3Node || bottomTool is GunV3aNode || bottomTool is GunV3bNode))
							{ ChangeToolType(bottomIndex, "Plug"); }
						}
						else if (AppSettings.BottomSwitchType == SwitchType.PowerSet)
						{
							// For PowerSet, V3b and V3 tools become Recon plugs, V2 and the
							// remaining non-V3a tools become Solo plugs, and V3a tools keep their
							// type.
							if (bottomTool is GunV3bNode)
							{ ChangeToolType(bottomIndex, "Plug (V3B) - PowerSet Recon"); }
							else if (bottomTool is GunV3Node)
							{ ChangeToolType(bottomIndex, "Plug (V3) - PowerSet Recon"); }
							else if (bottomTool is GunV2Node)
							{ ChangeToolType(bottomIndex, "Plug (V2) - PowerSet Solo"); }
							else if (!(bottomTool is GunV3aNode || bottomTool is GunV3bNode))
							{ ChangeToolType(bottomIndex, "Plug - PowerSet Solo"); }
						}
					}
				}
			}
			catch
			{ }
		}

		#endregion TS Scan Sequence

		private void buttonDetoSummary_Click(object sender, EventArgs e)
		{
			// The info dialog appears only when the summary has text.
			string summary = results.GetErrorSummary();
			if (!string.IsNullOrEmpty(summary))
			{
				Dialog.ShowInfo(summary);
			}
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			try
			{
				Logger.WriteOperator("Create String  > Save");
				string message;
				bool proceed = true;
				// Saving goes ahead when the string validates with no message, or when the
				// operator answers No to fixing it now. A message with isValid true means warnings
				// only.
				bool isValid = ValidateToolString(out message);
				if (!isValid || !string.IsNullOrEmpty(message))
				{
					proceed = DialogResult.No == Dialog.AskYesNo(message + "\n" + Strings2.DoYouWantToFixGunSheetNow);
				}
				if (proceed)
				{
					saveFileDialog.InitialDirectory = AppSettings.JobFolderPath;
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						// The file must be saved directly in the job folder, compared as an exact
						// path string; anywhere else shows an error and nothing is written.
						if (Path.GetDirectoryName(saveFileDialog.FileName) == AppSettings.JobFolderPath)
						{
							bool isSaved = ActiveString.Save(saveFileDialog.FileName);
							// The new-string log files take the saved string's name, and the
							// logger follows, so later entries go to the saved string's log.
							string newLogPath = Path.Combine(AppSettings.JobFolderPath, NewStringLogName);
							string savedLogPath = Path.Combine(AppSettings.JobFolderPath, ActiveString.Name);
							FileManager.RenameFile(newLogPath + ".log", savedLogPath + ".log");
							FileManager.RenameFile(newLogPath + ".txt", savedLogPath + ".txt");

							Logger.FileName = ActiveString.Name;
							Logger.FolderPath = ActiveString.JobFolderPath;
							// Yes requires a written file, no validation errors and a scan that
							// matched the expected count; otherwise No. Setting DialogResult
							// closes a form shown with ShowDialog.
							if (isSaved && isValid && isScanValid)
							{
								DialogResult = DialogResult.Yes;
								IsGridModified = false;
							}
							else
							{
								if (!isSaved)
								{ Dialog.ShowError(Strings2.Create_SaveToolStringError); }
								DialogResult = DialogResult.No;
							}
						}
						else
						{
							Dialog.ShowError(Strings2.SaveFileToJobFolder);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}. {1}", Strings2.Create_SaveToolStringError, ex.Message));
			}
		}

		/// <summary>
		/// Replaces the node at index with a new node of the type named, keeping Id, Revision,
		/// CclGrOffset and ShotDepth, then renumbers positions. It returns false and changes
		/// nothing for an empty name, an invalid index, the same name or an unknown name. Static,
		/// it works only on the active string.
		/// </summary>
		private static bool ChangeToolType(int index, string name)
		{
			bool changed = false;
			if (!string.IsNullOrEmpty(name) && ActiveString.IsIndexValid(index))
			{
				ToolNode toolNode = ActiveString[index];
				if (name != toolNode.Name)
				{
					string id = toolNode.Id;
					string revision = toolNode.Revision;
					ToolNode node = null;
					// For Tractor Safety Sub, Safety Switch and release-tool names, the old node's
					// ShotDepth is zeroed first, so the depth copied to the new node is 0.
					if (name == "Gun") { node = new GunNode(id, revision); }
					else if (name == "EFI Gun") { node = new EFIGunNode(id, revision); }
					else if (name == "Plug") { node = new PlugNode(id, revision); }
					else if (name == "H1 Plug") { node = new H1PlugNode(id, revision); }
					else if (name == "Plug - PowerSet Solo") { node = new PlugPowerSetNode(id, revision); }
					else if (name == "Tractor Safety Sub") { toolNode.ShotDepth = 0; node = new SafetySubNode(id, revision); }
					else if (name == "Safety Switch") { toolNode.ShotDepth = 0; node = new SafetySwitchNode(id, revision); }
					else if (name == "Talvevex Release Tool - Ballistic") { toolNode.ShotDepth = 0; node = new ReleaseToolBallisticNode(id, revision); }
					else if (name == "Talvevex Release Tool - Electronic") { toolNode.ShotDepth = 0; node = new MotorizedReleaseToolNode(id, revision); }
					else if (name == "Gun (V2)") { node = new GunV2Node(id, revision); }
					else if (name == "Plug (V2)") { node = new PlugV2Node(id, revision); }
					else if (name == "Plug (V2) - PowerSet Solo") { node = new PlugV2PowerSetNode(id, revision); }
					else if (name == "Safety Switch (V2)") { toolNode.ShotDepth = 0; node = new SafetySwitchV2Node(id, revision); }
					else if (name == "Talvevex Release Tool - Ballistic (V2)") { toolNode.ShotDepth = 0; node = new ReleaseToolBallisticV2Node(id, revision); }
					else if (name == "Gun (V3)") { node = new GunV3Node(id, revision); }
					else if (name == "Plug (V3) - PowerSet Recon") { node = new PlugV3PowerSetReconNode(id, revision); }
					else if (name == "Gun (V3a)") { node = new GunV3aNode(id, revision); }
					else if (name == "Gun (V3B)") { node = new GunV3bNode(id, revision); }
					else if (name == "Plug (V3B) - PowerSet Recon") { node = new PlugV3bPowerSetReconNode(id, revision); }
					else if (name == "Talvevex Release Tool - Ballistic (V3B)") { toolNode.ShotDepth = 0; node = new ReleaseToolBallisticV3bNode(id, revision); }
					else if (name == "Talvevex Release Tool - Ballistic (V3)") { toolNode.ShotDepth = 0; node = new ReleaseToolBallisticV3Node(id, revision); }

					if (node != null)
					{
						// Only these two values carry over; every other value of the new node
						// comes from its constructor.
						node.CclGrOffset = toolNode.CclGrOffset;
						node.ShotDepth = toolNode.ShotDepth;
						ActiveString[index] = node;
						ActiveString.UpdateToolsPositions();
						changed = true;
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Toggles every GunNode in the string between 30 s and 12 s; the button text names the
		/// value the next click will set. Example: text All30Sec sets 30 on every gun and changes
		/// the text to All12Sec. Items that are not GunNode keep their duration.
		/// </summary>
		private void buttonFiringDuration_Click(object sender, EventArgs e)
		{
			try
			{
				if (ActiveString.Count > 0)
				{
					int duration;
					if (buttonFiringDuration.Text == Strings2.All30Sec)
					{
						duration = 30;
						buttonFiringDuration.Text = Strings2.All12Sec;
					}
					else
					{
						duration = 12;
						buttonFiringDuration.Text = Strings2.All30Sec;
					}

					foreach (ToolNode item in ActiveString.Items)
					{
						GunNode gunNode = item as GunNode;
						if (gunNode != null) gunNode.FiringDurationSec = duration;
					}
					// Starts the delayed grid refresh instead of rebinding right away.
					timerStringLength.Start();
				}
			}
			catch
			{ }
		}

		/* helper methods to launching forms */

		private void buttonSwitchTypes_Click(object sender, EventArgs e)
		{
			Logger.WriteOperator("");
			Logger.WriteOperator("Main > Switch Type Settings");
			// Settings changed here take effect the next time ApplyCustomSwitchTypes runs, at the
			// end of a scan.
			using (SwitchTypeSettingsForm switchTypeSettingsForm = new SwitchTypeSettingsForm())
			{ switchTypeSettingsForm.ShowDialog(); }
		}

		/* When show depths button is toggled */
		private void checkBoxDepth_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			// Showing depths widens the form before raising MinimumSize. Hiding them lowers
			// MinimumSize before narrowing the form, because a form cannot be made narrower than
			// its MinimumSize.
			try
			{
				bool isChecked = checkBoxDepth.Checked;
				if (isChecked) // resize form larger
				{
					Width = Width + DepthColumnsWidth;
					MinimumSize = Size;
					gridView.Width += DepthColumnsWidth;
					buttonScan.Location = new Point(buttonScan.Location.X + DepthColumnsWidth, buttonScan.Location.Y);
					buttonSave.Location = new Point(buttonSave.Location.X + DepthColumnsWidth, buttonSave.Location.Y);
					buttonSwitchTypes.Location = new Point(buttonSwitchTypes.Location.X + DepthColumnsWidth, buttonSwitchTypes.Location.Y);
					buttonDetoSummary.Location = new Point(buttonDetoSummary.Location.X + DepthColumnsWidth, buttonDetoSummary.Location.Y);
				}
				else
				{
					gridView.Width -= DepthColumnsWidth;
					buttonScan.Location = new Point(buttonScan.Location.X - DepthColumnsWidth, buttonScan.Location.Y);
					buttonSave.Location = new Point(buttonSave.Location.X - DepthColumnsWidth, buttonSave.Location.Y);
					buttonSwitchTypes.Location = new Point(buttonSwitchTypes.Location.X - DepthColumnsWidth, buttonSwitchTypes.Location.Y);
					buttonDetoSummary.Location = new Point(buttonDetoSummary.Location.X - DepthColumnsWidth, buttonDetoSummary.Location.Y);
					MinimumSize = new Size(Width - DepthColumnsWidth, Height);
					Width = Width - DepthColumnsWidth;
				}
				// The three shown-depth columns follow the check box; the bound inch columns stay
				// hidden.
				gridView.Columns["ShotDepthShown"].IsVisible = isChecked;
				gridView.Columns["StopDepthShown"].IsVisible = isChecked;
				gridView.Columns["CclGrOffsetShown"].IsVisible = isChecked;
				Refresh();
				timerStringLength.Start();
			}
			catch
			{ }
		}

		/* when count is changed */
		private void comboBoxCount_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
		{
			// This only enables Save; a count that stops matching leaves the button as it was.
			if (ActiveString.Count == ExpectedSwitchCount)
				buttonSave.Enabled = true;
		}

		/// <summary>
		/// Widens the form once, the first time detonator data arrives, by the Deto and Voltage
		/// column widths (100 + 85 = 185 px as designed). The summary button goes 114 px right of
		/// the firing-duration button, plus the depth width when depths are shown. Only Deto is
		/// made visible here; OnDetoQueried sets Voltage.
		/// </summary>
		private void ShowDetoColumn()
		{
			if (!gridView.MasterTemplate.Columns["Deto"].IsVisible)
			{
				int extraWidth = gridView.MasterTemplate.Columns["Deto"].Width + gridView.MasterTemplate.Columns["Voltage"].Width;

				Width = Width + extraWidth;
				gridView.Width += extraWidth;

				buttonScan.Location = new Point(buttonScan.Location.X + extraWidth, buttonScan.Location.Y);
				buttonSave.Location = new Point(buttonSave.Location.X + extraWidth, buttonSave.Location.Y);
				buttonSwitchTypes.Location = new Point(buttonSwitchTypes.Location.X + extraWidth, buttonSwitchTypes.Location.Y);
				int depthOffset = checkBoxDepth.Checked ? DepthColumnsWidth : 0;
				buttonDetoSummary.Location = new Point(buttonFiringDuration.Location.X + 114 + depthOffset, buttonFiringDuration.Location.Y);

				gridView.MasterTemplate.Columns["Deto"].IsVisible = true;
				MinimumSize = Size;
			}
		}
		/// <summary>
		/// Type and Firing are unbound combo columns, so each row copies its bound Name and
		/// FiringDurationSec into them while they are empty. The loop stops at the smaller of the
		/// row count and the tool count.
		/// </summary>
		private void gridView_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
		{
			try
			{
				int num = gridView.RowCount;
				if (num > 0)
				{
					for (int i = 0; i < num && i < ActiveString.Count; i++)
					{
						GridViewRowInfo row = gridView.Rows[i];
						if (string.IsNullOrEmpty((string) row.Cells["Type"].Value)) { row.Cells["Type"].Value = row.Cells["Name"].Value; }
						if (string.IsNullOrEmpty((string) row.Cells["Firing"].Value)) { row.Cells["Firing"].Value = row.Cells["FiringDurationSec"].Value; }
					}
				}
			}
			catch
			{ }
		}

		private void gridView_CellClick(object sender, GridViewCellEventArgs e)
		{
			// A single click opens the cell editor, so the drop-down set up in
			// CellEditorInitialized appears right away.
			gridView.BeginEdit();
		}

		/// <summary>
		/// Builds the choices for a Type cell from its current text. V3a is tested before V3B and
		/// V3B before V3, because the case-insensitive "V3" test also matches "Gun (V3a)" and "Gun
		/// (V3B)". Plug types are offered only on the last row, and Tractor Safety Sub only in the
		/// first three rows of the plain family.
		/// </summary>
		private void gridView_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (e.Column.Name == "Type" && gridView.CurrentRow.Cells["Type"].Value != null)
				{
					List<string> list;
					int index = gridView.CurrentRow.Index;
					bool isLastRow = index == gridView.RowCount - 1;
					string text = gridView.CurrentRow.Cells["Type"].Value.ToString();
					if (StringHelper.ContainsNoCase(text, "V3a"))
					{
						list = new List<string>() { "Gun (V3a)" };
					}
					else if (StringHelper.ContainsNoCase(text, "V3B"))
					{
						list = new List<string>() { "Gun (V3B)", "Talvevex Release Tool - Ballistic (V3B)" };
						if (isLastRow) list.Add("Plug (V3B) - PowerSet Recon");
					}
					else if (StringHelper.ContainsNoCase(text, "V3"))
					{
						list = new List<string>() { "Gun (V3)", "Talvevex Release Tool - Ballistic (V3)" };
						if (isLastRow) list.Add("Plug (V3) - PowerSet Recon");
					}
					else if (StringHelper.ContainsNoCase(text, "V2"))
					{
						list = new List<string>() { "Gun (V2)", "Talvevex Release Tool - Ballistic (V2)", "Safety Switch (V2)" };
						if (isLastRow) { list.Add("Plug (V2)"); list.Add("Plug (V2) - PowerSet Solo"); }
					}
					else
					{
						list = new List<string>() { "Gun", "EFI Gun", "Safety Switch", "Talvevex Release Tool - Ballistic", "Talvevex Release Tool - Electronic" };
						if(index < 3) list.Add("Tractor Safety Sub");
						if(isLastRow) { list.Add("Plug"); list.Add("Plug - PowerSet Solo"); }
					}
					// A current type not in the list gives index -1, and ShowDropDownList then
					// selects the first choice.
					ShowDropDownList(list, list.IndexOf(text), list.Count);
				}
				else if (e.Column.Name == "Firing" && gridView.CurrentRow.Cells["Firing"].Value != null)
				{
					List<int> list;
					// The Firing cell is read as text, so a value that is not a numeric string
					// throws here and the catch skips the drop-down.
					int num = int.Parse((string)gridView.CurrentRow.Cells["Firing"].Value);
					string text = gridView.CurrentRow.Cells["Type"].Value.ToString();
					// Exact names are tested before the "Plug" and "Safety" substring tests. For
					// example, "Talvevex Release Tool - Ballistic (V2)" gets 12, 30 or 120 s.
					if (text == "Talvevex Release Tool - Ballistic (V2)") { list = new List<int>() { 12, 30, 120 }; }
					else if (text == "Talvevex Release Tool - Electronic") { list = new List<int>() { 1200 }; }
					else if (StringHelper.ContainsNoCase(text, "Plug")) { list = new List<int>() { 30 }; }
					else if (StringHelper.ContainsNoCase(text, "Safety")) { list = new List<int>() { 0 }; }
					else { list = new List<int>() { 12, 30 }; }
					ShowDropDownList(list, list.IndexOf(num), list.Count);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Expects the active editor to be a drop-down list editor; any other editor makes the cast
		/// throw, which the callers catch. Opening the popup marks the grid modified even if the
		/// value is left unchanged.
		/// </summary>
		private void ShowDropDownList(object dataSource, int selectedIndex, int count)
		{
			if (gridView.ActiveEditor != null)
			{
				RadDropDownListEditor radDropDownListEditor = (RadDropDownListEditor)gridView.ActiveEditor;
				RadDropDownListEditorElement radDropDownListEditorElement = (RadDropDownListEditorElement)radDropDownListEditor.EditorElement;
				radDropDownListEditorElement.DefaultItemsCountInDropDown = 20;
				radDropDownListEditorElement.DataSource = dataSource;
				// The grid reuses its editor, so the handler is removed before it is added again.
				radDropDownListEditorElement.PopupClosed -= dropDownEditor_PopupClosed;
				radDropDownListEditorElement.PopupClosed += dropDownEditor_PopupClosed;
				radDropDownListEditorElement.ShowPopup();
				dropDownItemCount = count;
				// Example: selectedIndex -1, or one past the list, selects index 0.
				radDropDownListEditorElement.SelectedIndex = (selectedIndex != -1 && selectedIndex < count) ? selectedIndex : 0;
				IsGridModified = true;
				labelNote.Text = count > 1 ? Strings2.SelectValueFromList : "";
				labelNote.Visible = true;
			}
		}

		private void dropDownEditor_PopupClosed(object sender, RadPopupClosedEventArgs args)
		{
			// The hint after closing depends on the choice count: several choices ask to commit
			// with Enter or cancel with Esc, a single choice asks only for Enter.
			labelNote.Text = dropDownItemCount > 1 ? Strings2.PressEnterToCommitOrEscToCancel : Strings2.PressEnterToContinue;
		}

		/// <summary>
		/// Runs for each painted cell. It adds a drop-down arrow to Type and Firing, hides depth
		/// cells for tool types without a depth, and copies Deto and Voltage values from results by
		/// row index. A row with no result throws, and that cell keeps its default look.
		/// </summary>
		private void gridView_CellFormatting(object sender, CellFormattingEventArgs e)
		{
			try
			{
				GridCellElement cell = e.CellElement;
				if (cell.ColumnInfo.Name == "Type" || cell.ColumnInfo.Name == "Firing")
				{
					cell.Image = ImageResources.arrow_down;
					cell.ImageLayout = ImageLayout.Zoom;
					cell.TextImageRelation = TextImageRelation.TextBeforeImage;
					cell.ImageAlignment = ContentAlignment.MiddleRight;
				}
				else if (cell.ColumnInfo.Name == "ShotDepthShown" || cell.ColumnInfo.Name == "StopDepthShown")
				{
					string name = (string)cell.RowInfo.Cells["Type"].Value;
					if (ToolString.IsDepthApplicable(name))
					{
						cell.ForeColor = Color.Black;
						cell.Visibility = ElementVisibility.Visible;
					}
					else
					{
						// Non-depth tools get white text and a hidden element, so a value in those
						// cells does not show.
						cell.ForeColor = Color.White;
						cell.Visibility = ElementVisibility.Hidden;
					}
				}
				else if (cell.ColumnInfo.Name == "Deto")
				{
					// Red text marks a row whose result has an error message.
					cell.ForeColor = string.IsNullOrEmpty(results[e.RowIndex].Error) ? Color.Black : Color.Red;
					cell.RowInfo.Cells["Deto"].Value = results[e.RowIndex].Deto;
				}
				else if (cell.ColumnInfo.Name == "Voltage")
				{
					cell.RowInfo.Cells["Voltage"].Value = results[e.RowIndex].Voltage;
				}
			}
			catch
			{ }
		}

		private void gridView_CellEndEdit(object sender, GridViewCellEventArgs e)
		{
			try
			{
				labelNote.Visible = false;
				if (e.Column.Name == "Type" && gridView.CurrentRow.Cells["Type"].Value != null)
				{
					string text = (string)gridView.CurrentRow.Cells["Type"].Value;
					// A real type change replaces the node, so the delayed refresh rebinds the
					// grid and recomputes the shown depths.
					if (ChangeToolType(e.RowIndex, text)) timerStringLength.Start();
				}
				else if (e.Column.Name == "Firing" && gridView.CurrentRow.Cells["Firing"].Value != null)
				{
					string text = (string)gridView.CurrentRow.Cells["Firing"].Value;
					// The committed firing choice is parsed and written straight to the tool at
					// the edited row.
					ActiveString[e.RowIndex].FiringDurationSec = int.Parse(text);
				}
			}
			catch
			{ }
		}

		private void timerStringLength_Tick(object sender, EventArgs e)
		{
			try
			{
				// Stopping first makes the timer one-shot: each Start gives one refresh 250 ms
				// later.
				timerStringLength.Stop();
				UpdateShownDepths();
			}
			catch
			{ }
		}

		private void UpdateShownDepths()
		{
			// The handler is detached so that writing the shown cells does not convert them back
			// into the inch columns; it is reattached at the end.
			gridView.CellValueChanged -= gridView_CellValueChanged;
			bindingSourceView.ResetBindings(false);
			// Shown values are filled only when rows and tools line up one to one; each is the
			// stored inch value converted to the display unit.
			if (ActiveString.Count == gridView.RowCount)
			{
				for (int i = 0; i < ActiveString.Count; i++)
				{
					float valueInches = ActiveString[i].ShotDepth;
					GridViewCellInfo gridViewCellInfo = gridView.Rows[i].Cells["ShotDepthShown"];
					gridViewCellInfo.Value = AppSettingsFile.ConvertInchesToUnit(valueInches);

					valueInches = ActiveString[i].CclGrOffset;
					gridViewCellInfo = gridView.Rows[i].Cells["CclGrOffsetShown"];
					gridViewCellInfo.Value = AppSettingsFile.ConvertInchesToUnit(valueInches);

					valueInches = ActiveString[i].StopDepth;
					gridViewCellInfo = gridView.Rows[i].Cells["StopDepthShown"];
					gridViewCellInfo.Value = AppSettingsFile.ConvertInchesToUnit(valueInches);
				}
			}
			gridView.CellValueChanged += gridView_CellValueChanged;
		}

		/// <summary>
		/// Runs only when the sender is a data cell element. An edited shown depth or offset is
		/// converted back to inches in its bound column, then StopDepthShown is recomputed from the
		/// stored StopDepth.
		/// </summary>
		private void gridView_CellValueChanged(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (sender is GridDataCellElement gridDataCellElement)
				{
					float value = Convert.ToSingle(gridDataCellElement.Value, StringHelper.InvariantCulture);

					switch (gridDataCellElement.ColumnInfo.Name)
					{
						case "ShotDepthShown":
							float shotDepth = AppSettingsFile.ConvertUnitToInches(value);
							gridDataCellElement.RowInfo.Cells["ShotDepth"].Value = Convert.ToDecimal(shotDepth);
							break;
						case "CclGrOffsetShown":
							float offset = AppSettingsFile.ConvertUnitToInches(value);
							gridDataCellElement.RowInfo.Cells["CclGrOffset"].Value = Convert.ToDecimal(offset);
							break;
					}
					float stopDepth = Convert.ToSingle(gridDataCellElement.RowInfo.Cells["StopDepth"].Value, StringHelper.InvariantCulture);
					float stopDepthShown = AppSettingsFile.ConvertInchesToUnit(stopDepth);
					gridDataCellElement.RowInfo.Cells["StopDepthShown"].Value = Convert.ToDecimal(stopDepthShown);
				}
			}
			catch
			{ }
		}

		private void gridView_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			// Pasting is refused, so values enter the grid only through its editors.
			e.Cancel = true;
		}

		private void RestartWorkingTimer()
		{
			timerWorking.Stop();
			// Resetting here starts each scan's status with no dots.
			dotCount = 0;
			timerWorking.Start();
		}

		/// <summary>
		/// Each tick shows the current dot count, then advances it 0, 1, 2, 3, 0.
		/// </summary>
		private void timerWorking_Tick(object sender, EventArgs e)
		{
			UpdateStatusLabel();
			dotCount++;
			dotCount %= 4;
		}

		/// <summary>
		/// Scanning wins over everything else; otherwise an enabled Save button means a valid
		/// string, shown in bold green, and anything else means a scan is needed.
		/// </summary>
		private void UpdateStatusLabel()
		{
			string status = "";
			System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
			this.labelStatus.ForeColor = System.Drawing.Color.Black;
			if (isScanning)
			{ status = AppendProgressDots(Strings2.Create_ScanningString); }
			else if (this.buttonSave.Enabled)
			{
				status = Strings2.Create_ValidStringFound;
				this.labelStatus.ForeColor = System.Drawing.Color.DarkGreen;
				fontStyle = System.Drawing.FontStyle.Bold;
			}
			else
			{ status = Strings2.Create_ScanNeeded; }

			// A font is made only when the style changes, not on every tick of the working timer.
			if (labelStatus.Font.Style != fontStyle)
				labelStatus.Font = new Font(labelStatus.Font.FontFamily.Name, labelStatus.Font.Size, fontStyle);
			labelStatus.Text = status;
		}

		/* when IsScanning is true, to show that form is working */
		private string AppendProgressDots(string text)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(text, labelStatus.MinSize.Width);
			for (int i = 0; i < dotCount; i++)
				stringBuilder.Append('.');
			return stringBuilder.ToString();
		}

		private void ResetProgressBar()
		{
			progressBar.Value1 = 0;
			progressBar.Value2 = 0;
			progressBar.Text = "";
		}

		private void ResetPowerLabels()
		{
			labelVoltage.Text = StringHelper.Format("  V");
			labelCurrent.Text = StringHelper.Format("  mA");
			labelMaxCurrent.Text = StringHelper.Format("{0}:   mA", Strings2.Common_Max);
			labelMaxCurrent.ForeColor = Color.Black;
			labelDeltaCurrent.Text = StringHelper.Format("{0}:   mA", Strings2.Verify_Delta);
			maxCurrent = 0;
		}

		/// <summary>
		/// A negative argument means there is no reading, and that label keeps its text. The
		/// progress bar shows switches found as a share of those expected.
		/// </summary>
		private void UpdatePowerLabels(short voltage, short current, short currentMax, short deltaCurrent)
		{
			if (voltage >= 0)
			{
				labelVoltage.Text = StringHelper.Format("{0} V", voltage);
			}

			if (current >= 0)
			{
				labelCurrent.Text = StringHelper.Format("{0} mA", current);
			}

			if (deltaCurrent >= 0)
			{
				labelDeltaCurrent.Text = StringHelper.Format("{0}: {1} mA", Strings2.Verify_Delta, deltaCurrent);
			}

			if (currentMax >= 0)
			{
				maxCurrent = currentMax;
				// The maximum is shown in red when it exceeds the wireline current limit.
				labelMaxCurrent.ForeColor = currentMax > Program.ControlFire.WLSettings.CurrentLimit ? Color.Red : Color.Black;
				labelMaxCurrent.Text = StringHelper.Format("{0}: {1} mA", Strings2.Common_Max, currentMax);
			}

			// number of switches-to-added ratio.
			try
			{
				int num = ExpectedSwitchCount;
				if (num > 0)
				{
					// Decimal division keeps the fraction: 3 of 8 gives 37.5, cut to 37. Finding
					// 12 of 10 gives 120, which is over 100, so the bar shows unknown instead.
					int percent = (int)(((decimal)ActiveString.Count / (decimal)num) * 100);
					if (percent < 0 || percent > 100)
					{
						progressBar.Value1 = 0;
						progressBar.Value2 = 100;
						progressBar.Text = "% " + Strings2.Create_Unknown;
					}
					else
					{
						progressBar.Value1 = percent;
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Offsets that decrease from a tool to the next one down are errors. Shot depths that
		/// decrease between depth tools are only warnings. With stop depth enabled or mandatory,
		/// any depth tool with a shot depth of 0 or less is an error. Returns true when there are
		/// no errors, with errors then warnings in message; with fewer than two tools only the
		/// depth check runs.
		/// </summary>
		public static bool ValidateToolString(out string message)
		{
			message = "";
			string errors = "";
			string warnings = "";

			if (ActiveString.Count >= 2)
			{
				ToolNode toolNode = null;
				ToolNode toolNodeAbove = null;
				for (int i = 1; i < ActiveString.Count; i++)
				{
					toolNode = ActiveString[i];
					toolNodeAbove = ActiveString[i - 1];
					if (toolNode.CclGrOffset < toolNodeAbove.CclGrOffset)
					{
						// Example: offsets 10 then 5 on consecutive tools give one error line for
						// the lower tool, with both values in the display unit.
						errors += StringHelper.Format("{0} offset {1} < {2} offset {3}.\n", toolNode.ToString(), AppSettingsFile.ConvertInchesToUnit(toolNode.CclGrOffset), toolNodeAbove.ToString(), AppSettingsFile.ConvertInchesToUnit(toolNodeAbove.CclGrOffset));
					}

					// Shot depths are compared with the nearest depth tool above, skipping tools
					// without a depth. Example: depths 100, none, 90 give a warning at the third
					// tool against the first.
					toolNode = GetDepthTool(i);
					toolNodeAbove = FindDepthToolAbove(i - 1);
					//if null is returned, it is for a tool with no setable depth.
					//we must find the depth of the tool, toward the top, that does save a tool depth.
					if (toolNode != null && toolNodeAbove != null && toolNode.ShotDepth < toolNodeAbove.ShotDepth)
					{
						warnings += StringHelper.Format("{0} shot depth {1} < {2} shot depth {3}.\n", toolNode.ToString(), AppSettingsFile.ConvertInchesToUnit(toolNode.ShotDepth), toolNodeAbove.ToString(), AppSettingsFile.ConvertInchesToUnit(toolNodeAbove.ShotDepth));
					}
				}
			}

			if (!string.IsNullOrEmpty(errors))
			{ errors = StringHelper.Format("{0}\n{1}", Strings2.Create_ErrorOffsetsNotInAscendingOrder, errors); }

			//check what depth tools have the wrong depth
			if (AppSettings.IsWarriorStopDepthEnabled || AppSettings.IsWarriorStopDepthMandatory)
			{
				foreach (ToolNode tool in ActiveString.Items)
				{
					if (ToolString.IsDepthApplicable(tool.Name) && tool.ShotDepth <= 0)
					{
						errors += "\n" + Strings2.ErrorShotDepthsMustBePositive + "\n";
						break;
					}
				}
			}

			bool hasErrors = !string.IsNullOrEmpty(errors);
			bool hasWarnings = !string.IsNullOrEmpty(warnings);

			if (hasWarnings)
				warnings = StringHelper.Format("\n{0}\n{1}", Strings2.Create_WarningShotDepthsNotInAscendingOrder, warnings);

			if (hasErrors || hasWarnings)
				message = errors + "\n" + warnings;

			return !hasErrors;
		}

		/* scan tools from the index toward the top; find tool that saves depth */
		private static ToolNode FindDepthToolAbove(int index)
		{
			// Scans from index toward the top and returns the first depth tool found, or null if
			// none has a depth.
			ToolNode item = null;
			for (int i = index; i >= 0; i--)
			{
				ToolNode toolNode = ActiveString[i];
				if (ToolString.IsDepthApplicable(toolNode.Name))
				{
					item = toolNode;
					break;
				}
			}
			return item;
		}

		/* returns the tool at the index if it saves a depth; else null */
		private static ToolNode GetDepthTool(int index)
		{
			ToolNode item = null;
			ToolNode toolNode = ActiveString[index];
			if (ToolString.IsDepthApplicable(toolNode.Name))
				item = toolNode;

			return item;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stops the working timer and detaches the handlers, so no tick or grid event
				// reaches the form while it is torn down; the grid rows are cleared before the
				// components are disposed.
				if (timerWorking != null)
				{
					timerWorking.Stop();
					timerWorking.Tick -= timerWorking_Tick;
				}
				if (gridView != null)
				{
					gridView.RowsChanged		-= gridView_RowsChanged;
					gridView.CellEndEdit		-= gridView_CellEndEdit;
					gridView.CellFormatting		-= gridView_CellFormatting;
					gridView.CellValueChanged	-= gridView_CellValueChanged;
					gridView.CellEditorInitialized -= gridView_CellEditorInitialized;
					gridView.Rows.Clear();
				}
				checkBoxDepth.ToggleStateChanged 	-= checkBoxDepth_ToggleStateChanged;
				buttonScan.Click 					-= buttonScan_Click;
				buttonSave.Click 					-= buttonSave_Click;

				if (components != null) components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
