namespace GunControl {
public partial class GunControlForm : Telerik.WinControls.UI.RadForm {
	private void InitializeComponent ()
   {
      // Every timer is created on this container, so disposing the form also disposes them and
      // stops their Tick events.
      components = new System.ComponentModel.Container();
      // Most layout and text comes from resource keys passed to ApplyResources below. Renaming a
      // key without renaming the matching resource entry leaves that control without its layout
      // and text.
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(GunControlForm));
      armTimer = new System.Windows.Forms.Timer(components);
      logGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      logTextBox = new Telerik.WinControls.UI.RadTextBox();
      gunControlGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      stopDepthTextBox = new System.Windows.Forms.TextBox();
      onTheFlyLabel = new Telerik.WinControls.UI.RadLabel();
      onTheFlyToggle = new Telerik.WinControls.UI.RadToggleSwitch();
      stopDepthLabel = new Telerik.WinControls.UI.RadLabel();
      warriorDepthTextBox = new System.Windows.Forms.TextBox();
      warriorDepthLabel = new Telerik.WinControls.UI.RadLabel();
      abortButton = new Telerik.WinControls.UI.RadButton();
      armGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      enableButton = new RoundButton();
      armButton = new RoundButton();
      bottomSwitchTextBox = new System.Windows.Forms.TextBox();
      switchCheckButton = new Telerik.WinControls.UI.RadButton();
      statusStrip = new Telerik.WinControls.UI.RadStatusStrip();
      statusLabel = new Telerik.WinControls.UI.RadLabelElement();
      voltageSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
      currentSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      voltageLabel = new Telerik.WinControls.UI.RadLabelElement();
      currentMaxSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      currentLabel = new Telerik.WinControls.UI.RadLabelElement();
      maxSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      maxCurrentLabel = new Telerik.WinControls.UI.RadLabelElement();
      timeSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      leftStatusLabel = new Telerik.WinControls.UI.RadLabelElement();
      leftSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      rightStatusLabel = new Telerik.WinControls.UI.RadLabelElement();
      rightSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      timeLabel = new Telerik.WinControls.UI.RadLabelElement();
      depthTimer = new System.Windows.Forms.Timer(components);
      otfTimer = new System.Windows.Forms.Timer(components);
      officeTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
      contextMenu = new Telerik.WinControls.UI.RadContextMenu(components);
      skipSwitchMenuItem = new Telerik.WinControls.UI.RadMenuItem();
      attachNeckMenuItem = new Telerik.WinControls.UI.RadMenuItem();
      switchStatusDisplay = new LegendControl();
      toolStringControl = new ToolStringControl();
      recheckTimer = new System.Windows.Forms.Timer(components);
      ((System.ComponentModel.ISupportInitialize)(logGroupBox)).BeginInit();
      logGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(logTextBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(gunControlGroupBox)).BeginInit();
      gunControlGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(onTheFlyLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(onTheFlyToggle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(stopDepthLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(warriorDepthLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(abortButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(armGroupBox)).BeginInit();
      armGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(switchCheckButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(statusStrip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      SuspendLayout();
      // This timer ticks once a second and runs OnArmTimerTick. The event wiring, not the field
      // name, decides which handler runs.
      armTimer.Interval = 1000;
      armTimer.Tick += new System.EventHandler(OnArmTimerTick);
      logGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      // The log text box belongs to this group box. The box is keyed and named
      // "groupBoxOperatorLog".
      logGroupBox.Controls.Add(logTextBox);
      resources.ApplyResources(logGroupBox, "groupBoxOperatorLog");
      logGroupBox.Name = "groupBoxOperatorLog";
      resources.ApplyResources(logTextBox, "textBoxOperatorLog");
      // With a WinForms text box, MaxLength only limits what the user types. Text set from code is
      // not cut off at 2048 characters.
      logTextBox.MaxLength = 2048;
      logTextBox.Multiline = true;
      logTextBox.Name = "textBoxOperatorLog";
      // Read-only with a vertical scroll bar, so the operator can scroll the log but not edit it.
      logTextBox.ReadOnly = true;
      logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      gunControlGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      gunControlGroupBox.BackColor = System.Drawing.Color.Transparent;
      // These controls sit inside the group box keyed "groupBoxGunControl". Their positions come
      // from resources, relative to that box.
      gunControlGroupBox.Controls.Add(stopDepthTextBox);
      gunControlGroupBox.Controls.Add(onTheFlyLabel);
      gunControlGroupBox.Controls.Add(onTheFlyToggle);
      gunControlGroupBox.Controls.Add(stopDepthLabel);
      gunControlGroupBox.Controls.Add(warriorDepthTextBox);
      gunControlGroupBox.Controls.Add(warriorDepthLabel);
      gunControlGroupBox.Controls.Add(abortButton);
      gunControlGroupBox.Controls.Add(armGroupBox);
      gunControlGroupBox.Controls.Add(switchCheckButton);
      resources.ApplyResources(gunControlGroupBox, "groupBoxGunControl");
      gunControlGroupBox.Name = "groupBoxGunControl";
      stopDepthTextBox.BackColor = System.Drawing.SystemColors.Control;
      stopDepthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(stopDepthTextBox, "textBoxStopDepth");
      stopDepthTextBox.ForeColor = System.Drawing.Color.Black;
      stopDepthTextBox.Name = "textBoxStopDepth";
      // The display-only text boxes in this form are read-only, have shortcuts off and are left
      // out of tab order, so they never take focus or hold user edits.
      stopDepthTextBox.ReadOnly = true;
      stopDepthTextBox.ShortcutsEnabled = false;
      stopDepthTextBox.TabStop = false;
      onTheFlyLabel.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(onTheFlyLabel, "labelOnTheFly");
      onTheFlyLabel.ForeColor = System.Drawing.Color.Black;
      onTheFlyLabel.Name = "labelOnTheFly";
      resources.ApplyResources(onTheFlyToggle, "toggleSwitchOnTheFly");
      onTheFlyToggle.Name = "toggleSwitchOnTheFly";
      onTheFlyToggle.TabStop = false;
      onTheFlyToggle.ThemeName = "Office2010Blue";
      onTheFlyToggle.ThumbTickness = 19;
      // Flipping this toggle raises ValueChanged and calls OnOnTheFlyChanged. This also happens
      // when code sets its value, not only on a user click.
      onTheFlyToggle.ValueChanged += new System.EventHandler(OnOnTheFlyChanged);
      resources.ApplyResources(stopDepthLabel, "labelStopDepth");
      stopDepthLabel.ForeColor = System.Drawing.Color.Black;
      stopDepthLabel.Name = "labelStopDepth";
      warriorDepthTextBox.BackColor = System.Drawing.SystemColors.Control;
      warriorDepthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(warriorDepthTextBox, "textBoxWarriorDepth");
      warriorDepthTextBox.ForeColor = System.Drawing.Color.Black;
      warriorDepthTextBox.Name = "textBoxWarriorDepth";
      warriorDepthTextBox.ReadOnly = true;
      warriorDepthTextBox.ShortcutsEnabled = false;
      warriorDepthTextBox.TabStop = false;
      resources.ApplyResources(warriorDepthLabel, "labelWarriorDepth");
      warriorDepthLabel.ForeColor = System.Drawing.Color.Black;
      warriorDepthLabel.Name = "labelWarriorDepth";
      resources.ApplyResources(abortButton, "buttonAbort");
      abortButton.Image = (global::System.Drawing.Image)(ImageResources.Stop);
      abortButton.Name = "buttonAbort";
      abortButton.TextWrap = true;
      abortButton.ThemeName = "Office2010Blue";
      // Abort is a plain button click. No confirmation step is attached here.
      abortButton.Click += new System.EventHandler(OnAbortClicked);
      armGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      armGroupBox.Controls.Add(enableButton);
      armGroupBox.Controls.Add(armButton);
      armGroupBox.Controls.Add(bottomSwitchTextBox);
      resources.ApplyResources(armGroupBox, "groupBoxShooting");
      armGroupBox.Name = "groupBoxShooting";
      resources.ApplyResources(enableButton, "buttonEnable");
      enableButton.ButtonColor = System.Drawing.Color.Gray;
      enableButton.ButtonHoverColor = System.Drawing.Color.Blue;
      enableButton.FontFamilyName = "Segoe UI";
      enableButton.FontSize = 12;
      enableButton.TextFontStyle = System.Drawing.FontStyle.Bold;
      enableButton.TextColor = System.Drawing.Color.DarkGray;
      enableButton.TextHoverColor = System.Drawing.Color.Red;
      // The round button shows two lines of text: UpperText on top, LowerText below.
      enableButton.LowerText = "Fire";
      enableButton.UpperText = "Enable";
      enableButton.IsClickable = true;
      enableButton.Name = "buttonEnable";
      // ButtonClicked on the Enable/Fire button runs OnReleaseClicked. The Arm button below runs
      // OnArmClicked.
      enableButton.ButtonClicked += new System.EventHandler<System.EventArgs>(OnReleaseClicked);
      resources.ApplyResources(armButton, "buttonArm");
      armButton.ButtonColor = System.Drawing.Color.Gray;
      armButton.ButtonHoverColor = System.Drawing.Color.Blue;
      armButton.FontFamilyName = "Segoe UI";
      armButton.FontSize = 12;
      armButton.TextFontStyle = System.Drawing.FontStyle.Bold;
      armButton.TextColor = System.Drawing.Color.DarkGray;
      armButton.TextHoverColor = System.Drawing.Color.Red;
      // The Arm button leaves its lower line empty, so only "ARM" is shown.
      armButton.LowerText = "";
      armButton.UpperText = "ARM";
      armButton.IsClickable = true;
      armButton.Name = "buttonArm";
      armButton.ButtonClicked += new System.EventHandler<System.EventArgs>(OnArmClicked);
      bottomSwitchTextBox.BackColor = System.Drawing.SystemColors.Control;
      bottomSwitchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(bottomSwitchTextBox, "textBoxBottomSwitch");
      bottomSwitchTextBox.ForeColor = System.Drawing.Color.Red;
      bottomSwitchTextBox.Name = "textBoxBottomSwitch";
      bottomSwitchTextBox.ReadOnly = true;
      bottomSwitchTextBox.ShortcutsEnabled = false;
      bottomSwitchTextBox.TabStop = false;
      resources.ApplyResources(switchCheckButton, "buttonSwitchCheck");
      switchCheckButton.Image = (global::System.Drawing.Image)(ImageResources.Start);
      switchCheckButton.Name = "buttonSwitchCheck";
      switchCheckButton.TextWrap = true;
      switchCheckButton.ThemeName = "Office2010Blue";
      // The switch-check button runs OnSwitchCheckClick.
      switchCheckButton.Click += new System.EventHandler(OnSwitchCheckClick);
      resources.ApplyResources(statusStrip, "statusBar");
      // Items appear in the status strip in this array's order. Each labelled value is followed by
      // a separator, and the armed-time label comes last. Adding or moving an item means editing
      // this list.
      statusStrip.Items.AddRange(new Telerik.WinControls.RadItem[]{statusLabel, voltageSeparator, progressBar, currentSeparator, voltageLabel, currentMaxSeparator, currentLabel, maxSeparator, maxCurrentLabel, timeSeparator, leftStatusLabel, leftSeparator, rightStatusLabel, rightSeparator, timeLabel});
      statusStrip.Name = "statusBar";
      ((Telerik.WinControls.RadElement)(statusStrip.RootElement)).MaxSize = new System.Drawing.Size(0, 26);
      ((Telerik.WinControls.RadElement)(statusStrip.RootElement)).MinSize = new System.Drawing.Size(600, 26);
      statusStrip.TabStop = false;
      statusStrip.ThemeName = "Office2010Blue";
      statusLabel.AccessibleDescription = "labelStatus";
      statusLabel.AccessibleName = "labelStatus";
      resources.ApplyResources(statusLabel, "labelStatus");
      ((Telerik.WinControls.RadElement)(statusLabel)).MaxSize = new System.Drawing.Size(170, 26);
      ((Telerik.WinControls.RadElement)(statusLabel)).MinSize = new System.Drawing.Size(170, 26);
      statusLabel.Name = "labelStatus";
      // SetSpring false stops an item from stretching to fill leftover strip width. That is set
      // for every item, so the widths given here are the final widths.
      statusStrip.SetSpring(statusLabel, false);
      statusLabel.TextWrap = true;
      voltageSeparator.AccessibleDescription = "separator0";
      voltageSeparator.AccessibleName = "separator0";
      resources.ApplyResources(voltageSeparator, "separator0");
      voltageSeparator.Name = "separator0";
      statusStrip.SetSpring(voltageSeparator, false);
      voltageSeparator.VisibleInOverflowMenu = false;
      progressBar.AccessibleDescription = "progressBar";
      progressBar.AccessibleName = "progressBar";
      resources.ApplyResources(progressBar, "progressBar");
      ((Telerik.WinControls.RadElement)(progressBar)).AutoSize = false;
      ((Telerik.WinControls.RadElement)(progressBar)).Bounds = new System.Drawing.Rectangle(0, 1, 80, 26);
      ((Telerik.WinControls.RadElement)(progressBar)).MaxSize = new System.Drawing.Size(80, 26);
      ((Telerik.WinControls.RadElement)(progressBar)).MinSize = new System.Drawing.Size(80, 26);
      progressBar.Name = "progressBar";
      progressBar.SeparatorColor1 = System.Drawing.Color.White;
      progressBar.SeparatorColor2 = System.Drawing.Color.White;
      progressBar.SeparatorColor3 = System.Drawing.Color.White;
      progressBar.SeparatorColor4 = System.Drawing.Color.White;
      progressBar.SeparatorGradientAngle = 0;
      // The stripe gradient moves between two white stops at 40% and 60%, so the separators look
      // plain white.
      progressBar.SeparatorGradientPercentage1 = 0.4F;
      progressBar.SeparatorGradientPercentage2 = 0.6F;
      progressBar.SeparatorNumberOfColors = 2;
      ((Telerik.WinControls.UI.LightVisualElement)(progressBar)).ShowHorizontalLine = false;
      progressBar.ShowProgressIndicators = true;
      statusStrip.SetSpring(progressBar, false);
      progressBar.StepWidth = 14;
      progressBar.SweepAngle = 90;
      // The progress bar starts empty.
      progressBar.Value1 = 0;
      currentSeparator.AccessibleDescription = "commandBarSeparator1";
      currentSeparator.AccessibleName = "commandBarSeparator1";
      resources.ApplyResources(currentSeparator, "separator1");
      currentSeparator.Name = "separator1";
      statusStrip.SetSpring(currentSeparator, false);
      currentSeparator.VisibleInOverflowMenu = false;
      resources.ApplyResources(voltageLabel, "labelVoltage");
      ((Telerik.WinControls.RadElement)(voltageLabel)).MaxSize = new System.Drawing.Size(60, 26);
      ((Telerik.WinControls.RadElement)(voltageLabel)).MinSize = new System.Drawing.Size(60, 26);
      voltageLabel.Name = "labelVoltage";
      statusStrip.SetSpring(voltageLabel, false);
      voltageLabel.TextWrap = true;
      currentMaxSeparator.AccessibleDescription = "commandBarSeparator2";
      currentMaxSeparator.AccessibleName = "commandBarSeparator2";
      resources.ApplyResources(currentMaxSeparator, "separator2");
      currentMaxSeparator.Name = "separator2";
      statusStrip.SetSpring(currentMaxSeparator, false);
      currentMaxSeparator.VisibleInOverflowMenu = false;
      resources.ApplyResources(currentLabel, "labelCurrent");
      ((Telerik.WinControls.RadElement)(currentLabel)).MaxSize = new System.Drawing.Size(55, 26);
      ((Telerik.WinControls.RadElement)(currentLabel)).MinSize = new System.Drawing.Size(55, 26);
      currentLabel.Name = "labelCurrent";
      statusStrip.SetSpring(currentLabel, false);
      currentLabel.TextWrap = true;
      maxSeparator.AccessibleDescription = "commandBarSeparator3";
      maxSeparator.AccessibleName = "commandBarSeparator3";
      resources.ApplyResources(maxSeparator, "separator3");
      maxSeparator.Name = "separator3";
      statusStrip.SetSpring(maxSeparator, false);
      maxSeparator.VisibleInOverflowMenu = false;
      // Accessible names repeat several times: three separators share "commandBarSeparator1".
      // Screen readers cannot tell those separators apart.
      maxCurrentLabel.AccessibleDescription = "Max Current";
      maxCurrentLabel.AccessibleName = "Max Current";
      resources.ApplyResources(maxCurrentLabel, "labelMaxCurrent");
      ((Telerik.WinControls.RadElement)(maxCurrentLabel)).MaxSize = new System.Drawing.Size(87, 26);
      ((Telerik.WinControls.RadElement)(maxCurrentLabel)).MinSize = new System.Drawing.Size(87, 26);
      maxCurrentLabel.Name = "labelMaxCurrent";
      statusStrip.SetSpring(maxCurrentLabel, false);
      maxCurrentLabel.TextWrap = true;
      timeSeparator.AccessibleDescription = "commandBarSeparator1";
      timeSeparator.AccessibleName = "commandBarSeparator1";
      resources.ApplyResources(timeSeparator, "separator4");
      timeSeparator.Name = "separator4";
      statusStrip.SetSpring(timeSeparator, false);
      timeSeparator.VisibleInOverflowMenu = false;
      leftStatusLabel.AccessibleDescription = "labelToolVoltage";
      leftStatusLabel.AccessibleName = "labelToolVoltage";
      resources.ApplyResources(leftStatusLabel, "labelToolVoltage");
      ((Telerik.WinControls.RadElement)(leftStatusLabel)).MaxSize = new System.Drawing.Size(90, 26);
      ((Telerik.WinControls.RadElement)(leftStatusLabel)).MinSize = new System.Drawing.Size(90, 26);
      leftStatusLabel.Name = "labelToolVoltage";
      statusStrip.SetSpring(leftStatusLabel, false);
      leftStatusLabel.TextWrap = true;
      leftSeparator.AccessibleDescription = "separator5";
      leftSeparator.AccessibleName = "separator5";
      resources.ApplyResources(leftSeparator, "separator5");
      leftSeparator.Name = "separator5";
      statusStrip.SetSpring(leftSeparator, false);
      leftSeparator.VisibleInOverflowMenu = false;
      rightStatusLabel.AccessibleDescription = "temperature";
      rightStatusLabel.AccessibleName = "temperature";
      resources.ApplyResources(rightStatusLabel, "labelTemperature");
      ((Telerik.WinControls.RadElement)(rightStatusLabel)).MaxSize = new System.Drawing.Size(75, 26);
      ((Telerik.WinControls.RadElement)(rightStatusLabel)).MinSize = new System.Drawing.Size(75, 26);
      rightStatusLabel.Name = "labelTemperature";
      statusStrip.SetSpring(rightStatusLabel, false);
      rightStatusLabel.TextWrap = true;
      rightSeparator.AccessibleDescription = "commandBarSeparator1";
      rightSeparator.AccessibleName = "commandBarSeparator1";
      resources.ApplyResources(rightSeparator, "separator6");
      rightSeparator.Name = "separator6";
      statusStrip.SetSpring(rightSeparator, false);
      rightSeparator.VisibleInOverflowMenu = false;
      timeLabel.AccessibleDescription = "lblArmedTimer";
      timeLabel.AccessibleName = "lblArmedTimer";
      resources.ApplyResources(timeLabel, "labelArmedTimeLeft");
      ((Telerik.WinControls.VisualElement)(timeLabel)).Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      ((Telerik.WinControls.VisualElement)(timeLabel)).ForeColor = System.Drawing.Color.Red;
      ((Telerik.WinControls.RadElement)(timeLabel)).MaxSize = new System.Drawing.Size(0, 26);
      ((Telerik.WinControls.RadElement)(timeLabel)).MinSize = new System.Drawing.Size(0, 26);
      timeLabel.Name = "labelArmedTimeLeft";
      statusStrip.SetSpring(timeLabel, false);
      timeLabel.TextWrap = true;
      ((Telerik.WinControls.RadElement)(timeLabel)).Visibility = Telerik.WinControls.ElementVisibility.Hidden;
      // These two timers use a 10 ms interval. WinForms timers run on the UI thread and cannot
      // actually tick faster than the system timer resolution, which is far coarser than 10 ms.
      // Each handler must finish quickly, or the form will stop responding.
      depthTimer.Interval = 10;
      depthTimer.Tick += new System.EventHandler(OnDepthTimerTick);
      otfTimer.Interval = 10;
      otfTimer.Tick += new System.EventHandler(OnPollTimerTick);
      // The context menu has no handlers wired here. What opens it and what its items do is set
      // elsewhere.
      contextMenu.Items.AddRange(new Telerik.WinControls.RadItem[]{skipSwitchMenuItem, attachNeckMenuItem});
      skipSwitchMenuItem.AccessibleDescription = "menuItemSkip";
      resources.ApplyResources(skipSwitchMenuItem, "menuItemSkip");
      ((Telerik.WinControls.VisualElement)(skipSwitchMenuItem)).Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      skipSwitchMenuItem.Name = "menuItemSkip";
      attachNeckMenuItem.AccessibleDescription = "menuItemSkipResume";
      resources.ApplyResources(attachNeckMenuItem, "menuItemAttach");
      ((Telerik.WinControls.VisualElement)(attachNeckMenuItem)).Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      attachNeckMenuItem.Name = "menuItemAttach";
      resources.ApplyResources(switchStatusDisplay, "gunLegend");
      switchStatusDisplay.Name = "gunLegend";
      switchStatusDisplay.TabStop = false;
      resources.ApplyResources(toolStringControl, "controlToolString");
      // The tool-string control starts with both ERT and RIH modes off.
      toolStringControl.IsERTChecked = false;
      toolStringControl.IsRihMode = false;
      toolStringControl.Name = "controlToolString";
      toolStringControl.TabStop = false;
      // Right-clicking a node in the tool string runs OnTreeViewContextMenuOpening before the menu
      // appears.
      toolStringControl.NodeContextMenuOpening += new System.EventHandler<Telerik.WinControls.UI.TreeViewContextMenuOpeningEventArgs>(OnTreeViewContextMenuOpening);
      // The recheck timer's interval comes from ShortDelayMs. Timer.Interval throws if it is set
      // below 1, so that constant must be at least 1.
      recheckTimer.Interval = ShortDelayMs;
      recheckTimer.Tick += new System.EventHandler(OnRefreshTick);
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.SystemColors.Control;
      // The order of Controls.Add sets z-order, which also decides docking precedence among docked
      // children.
      Controls.Add(switchStatusDisplay);
      Controls.Add(statusStrip);
      Controls.Add(gunControlGroupBox);
      Controls.Add(logGroupBox);
      Controls.Add(toolStringControl);
      // A fixed border, no maximize box, and the root MaxSize of 800 by 555 together keep the form
      // at its designed size.
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      Name = "FormGunControl";
      RootElement.ApplyShapeToControl = true;
      ((Telerik.WinControls.RadElement)(RootElement)).MaxSize = new System.Drawing.Size(800, 555);
      ThemeName = "Office2010Blue";
      // OnFormClosing runs before the form closes. The timers above are only disposed after that.
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
      Load += new System.EventHandler(OnFormLoad);
      ((System.ComponentModel.ISupportInitialize)(logGroupBox)).EndInit();
      logGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(logTextBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(gunControlGroupBox)).EndInit();
      gunControlGroupBox.ResumeLayout(false);
      // PerformLayout runs after ResumeLayout(false) so child positions are worked out once, after
      // all properties are set.
      gunControlGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(onTheFlyLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(onTheFlyToggle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(stopDepthLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(warriorDepthLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(abortButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(armGroupBox)).EndInit();
      armGroupBox.ResumeLayout(false);
      armGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(switchCheckButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(statusStrip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      ResumeLayout(false);
      PerformLayout();
   }
}
}
