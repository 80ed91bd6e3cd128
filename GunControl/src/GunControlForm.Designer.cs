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
      depthTimer = new System.Windows.Forms.Timer(components);
      switchGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      logTextBox = new Telerik.WinControls.UI.RadTextBox();
      logGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      commandTextBox = new System.Windows.Forms.TextBox();
      statusLabel = new Telerik.WinControls.UI.RadLabel();
      gunControlToggle = new Telerik.WinControls.UI.RadToggleSwitch();
      titleLabel = new Telerik.WinControls.UI.RadLabel();
      warriorDepthTextBox = new System.Windows.Forms.TextBox();
      warriorDepthLabel = new Telerik.WinControls.UI.RadLabel();
      abortButton = new Telerik.WinControls.UI.RadButton();
      armGroupBox = new Telerik.WinControls.UI.RadGroupBox();
      dispatchPanel = new RoundButton();
      hostControl = new RoundButton();
      operatorTextBox = new System.Windows.Forms.TextBox();
      skipButton = new Telerik.WinControls.UI.RadButton();
      statusStrip = new Telerik.WinControls.UI.RadStatusStrip();
      voltageLabel = new Telerik.WinControls.UI.RadLabelElement();
      voltageSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
      currentSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      currentLabel = new Telerik.WinControls.UI.RadLabelElement();
      currentMaxSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      currentMaxLabel = new Telerik.WinControls.UI.RadLabelElement();
      maxSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      maxCurrentLabel = new Telerik.WinControls.UI.RadLabelElement();
      timeSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      leftStatusLabel = new Telerik.WinControls.UI.RadLabelElement();
      leftSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      rightStatusLabel = new Telerik.WinControls.UI.RadLabelElement();
      rightSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
      timeLabel = new Telerik.WinControls.UI.RadLabelElement();
      intervalTimer = new System.Windows.Forms.Timer(components);
      otfTimer = new System.Windows.Forms.Timer(components);
      officeTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
      contextMenu = new Telerik.WinControls.UI.RadContextMenu(components);
      skipSwitchMenuItem = new Telerik.WinControls.UI.RadMenuItem();
      attachNeckMenuItem = new Telerik.WinControls.UI.RadMenuItem();
      switchStatusDisplay = new LegendControl();
      armPanel = new ToolStringControl();
      blinkTimer = new System.Windows.Forms.Timer(components);
      ((System.ComponentModel.ISupportInitialize)(switchGroupBox)).BeginInit();
      switchGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(logTextBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(logGroupBox)).BeginInit();
      logGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(statusLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(gunControlToggle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(titleLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(warriorDepthLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(abortButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(armGroupBox)).BeginInit();
      armGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(skipButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(statusStrip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      SuspendLayout();
      // This timer ticks once a second and runs OnArmTimerTick. The event wiring, not the field
      // name, decides which handler runs.
      depthTimer.Interval = 1000;
      depthTimer.Tick += new System.EventHandler(OnArmTimerTick);
      switchGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      // The log text box belongs to this group box. The box is keyed and named
      // "groupBoxOperatorLog", even though its field is called switchGroupBox.
      switchGroupBox.Controls.Add(logTextBox);
      resources.ApplyResources(switchGroupBox, "groupBoxOperatorLog");
      switchGroupBox.Name = "groupBoxOperatorLog";
      resources.ApplyResources(logTextBox, "textBoxOperatorLog");
      // With a WinForms text box, MaxLength only limits what the user types. Text set from code is
      // not cut off at 2048 characters.
      logTextBox.MaxLength = 2048;
      logTextBox.Multiline = true;
      logTextBox.Name = "textBoxOperatorLog";
      // Read-only with a vertical scroll bar, so the operator can scroll the log but not edit it.
      logTextBox.ReadOnly = true;
      logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      logGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      logGroupBox.BackColor = System.Drawing.Color.Transparent;
      // These controls sit inside the group box keyed "groupBoxGunControl". Their positions come
      // from resources, relative to that box.
      logGroupBox.Controls.Add(commandTextBox);
      logGroupBox.Controls.Add(statusLabel);
      logGroupBox.Controls.Add(gunControlToggle);
      logGroupBox.Controls.Add(titleLabel);
      logGroupBox.Controls.Add(warriorDepthTextBox);
      logGroupBox.Controls.Add(warriorDepthLabel);
      logGroupBox.Controls.Add(abortButton);
      logGroupBox.Controls.Add(armGroupBox);
      logGroupBox.Controls.Add(skipButton);
      resources.ApplyResources(logGroupBox, "groupBoxGunControl");
      logGroupBox.Name = "groupBoxGunControl";
      commandTextBox.BackColor = System.Drawing.SystemColors.Control;
      commandTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(commandTextBox, "textBoxStopDepth");
      commandTextBox.ForeColor = System.Drawing.Color.Black;
      commandTextBox.Name = "textBoxStopDepth";
      // The display-only text boxes in this form are read-only, have shortcuts off and are left
      // out of tab order, so they never take focus or hold user edits.
      commandTextBox.ReadOnly = true;
      commandTextBox.ShortcutsEnabled = false;
      commandTextBox.TabStop = false;
      statusLabel.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(statusLabel, "labelOnTheFly");
      statusLabel.ForeColor = System.Drawing.Color.Black;
      statusLabel.Name = "labelOnTheFly";
      resources.ApplyResources(gunControlToggle, "toggleSwitchOnTheFly");
      gunControlToggle.Name = "toggleSwitchOnTheFly";
      gunControlToggle.TabStop = false;
      gunControlToggle.ThemeName = "Office2010Blue";
      gunControlToggle.ThumbTickness = 19;
      // Flipping this toggle raises ValueChanged and calls OnOnTheFlyChanged. This also happens
      // when code sets its value, not only on a user click.
      gunControlToggle.ValueChanged += new System.EventHandler(OnOnTheFlyChanged);
      resources.ApplyResources(titleLabel, "labelStopDepth");
      titleLabel.ForeColor = System.Drawing.Color.Black;
      titleLabel.Name = "labelStopDepth";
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
      armGroupBox.Controls.Add(dispatchPanel);
      armGroupBox.Controls.Add(hostControl);
      armGroupBox.Controls.Add(operatorTextBox);
      resources.ApplyResources(armGroupBox, "groupBoxShooting");
      armGroupBox.Name = "groupBoxShooting";
      resources.ApplyResources(dispatchPanel, "buttonEnable");
      dispatchPanel.ButtonColor = System.Drawing.Color.Gray;
      dispatchPanel.ButtonHoverColor = System.Drawing.Color.Blue;
      dispatchPanel.FontFamilyName = "Segoe UI";
      dispatchPanel.FontSize = 12;
      dispatchPanel.TextFontStyle = System.Drawing.FontStyle.Bold;
      dispatchPanel.TextColor = System.Drawing.Color.DarkGray;
      dispatchPanel.TextHoverColor = System.Drawing.Color.Red;
      // The round button shows two lines of text: UpperText on top, LowerText below.
      dispatchPanel.LowerText = "Fire";
      dispatchPanel.UpperText = "Enable";
      dispatchPanel.IsClickable = true;
      dispatchPanel.Name = "buttonEnable";
      // ButtonClicked on the Enable/Fire button runs OnReleaseClicked. The Arm button below runs
      // OnArmClicked.
      dispatchPanel.ButtonClicked += new System.EventHandler<System.EventArgs>(OnReleaseClicked);
      resources.ApplyResources(hostControl, "buttonArm");
      hostControl.ButtonColor = System.Drawing.Color.Gray;
      hostControl.ButtonHoverColor = System.Drawing.Color.Blue;
      hostControl.FontFamilyName = "Segoe UI";
      hostControl.FontSize = 12;
      hostControl.TextFontStyle = System.Drawing.FontStyle.Bold;
      hostControl.TextColor = System.Drawing.Color.DarkGray;
      hostControl.TextHoverColor = System.Drawing.Color.Red;
      // The Arm button leaves its lower line empty, so only "ARM" is shown.
      hostControl.LowerText = "";
      hostControl.UpperText = "ARM";
      hostControl.IsClickable = true;
      hostControl.Name = "buttonArm";
      hostControl.ButtonClicked += new System.EventHandler<System.EventArgs>(OnArmClicked);
      operatorTextBox.BackColor = System.Drawing.SystemColors.Control;
      operatorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(operatorTextBox, "textBoxBottomSwitch");
      operatorTextBox.ForeColor = System.Drawing.Color.Red;
      operatorTextBox.Name = "textBoxBottomSwitch";
      operatorTextBox.ReadOnly = true;
      operatorTextBox.ShortcutsEnabled = false;
      operatorTextBox.TabStop = false;
      resources.ApplyResources(skipButton, "buttonSwitchCheck");
      skipButton.Image = (global::System.Drawing.Image)(ImageResources.Start);
      skipButton.Name = "buttonSwitchCheck";
      skipButton.TextWrap = true;
      skipButton.ThemeName = "Office2010Blue";
      // The switch-check button (field name skipButton) runs OnSwitchCheckClick.
      skipButton.Click += new System.EventHandler(OnSwitchCheckClick);
      resources.ApplyResources(statusStrip, "statusBar");
      // Items appear in the status strip in this array's order. Each labelled value is followed by
      // a separator, and the armed-time label comes last. Adding or moving an item means editing
      // this list.
      statusStrip.Items.AddRange(new Telerik.WinControls.RadItem[]{voltageLabel, voltageSeparator, progressBar, currentSeparator, currentLabel, currentMaxSeparator, currentMaxLabel, maxSeparator, maxCurrentLabel, timeSeparator, leftStatusLabel, leftSeparator, rightStatusLabel, rightSeparator, timeLabel});
      statusStrip.Name = "statusBar";
      ((Telerik.WinControls.RadElement)(statusStrip.RootElement)).MaxSize = new System.Drawing.Size(0, 26);
      ((Telerik.WinControls.RadElement)(statusStrip.RootElement)).MinSize = new System.Drawing.Size(600, 26);
      statusStrip.TabStop = false;
      statusStrip.ThemeName = "Office2010Blue";
      voltageLabel.AccessibleDescription = "labelStatus";
      voltageLabel.AccessibleName = "labelStatus";
      resources.ApplyResources(voltageLabel, "labelStatus");
      ((Telerik.WinControls.RadElement)(voltageLabel)).MaxSize = new System.Drawing.Size(170, 26);
      ((Telerik.WinControls.RadElement)(voltageLabel)).MinSize = new System.Drawing.Size(170, 26);
      voltageLabel.Name = "labelStatus";
      // SetSpring false stops an item from stretching to fill leftover strip width. That is set
      // for every item, so the widths given here are the final widths.
      statusStrip.SetSpring(voltageLabel, false);
      voltageLabel.TextWrap = true;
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
      // The field names currentLabel and currentMaxLabel do not match their resource keys
      // ("labelVoltage", "labelCurrent"). The key decides which text and layout each one receives.
      resources.ApplyResources(currentLabel, "labelVoltage");
      ((Telerik.WinControls.RadElement)(currentLabel)).MaxSize = new System.Drawing.Size(60, 26);
      ((Telerik.WinControls.RadElement)(currentLabel)).MinSize = new System.Drawing.Size(60, 26);
      currentLabel.Name = "labelVoltage";
      statusStrip.SetSpring(currentLabel, false);
      currentLabel.TextWrap = true;
      currentMaxSeparator.AccessibleDescription = "commandBarSeparator2";
      currentMaxSeparator.AccessibleName = "commandBarSeparator2";
      resources.ApplyResources(currentMaxSeparator, "separator2");
      currentMaxSeparator.Name = "separator2";
      statusStrip.SetSpring(currentMaxSeparator, false);
      currentMaxSeparator.VisibleInOverflowMenu = false;
      resources.ApplyResources(currentMaxLabel, "labelCurrent");
      ((Telerik.WinControls.RadElement)(currentMaxLabel)).MaxSize = new System.Drawing.Size(55, 26);
      ((Telerik.WinControls.RadElement)(currentMaxLabel)).MinSize = new System.Drawing.Size(55, 26);
      currentMaxLabel.Name = "labelCurrent";
      statusStrip.SetSpring(currentMaxLabel, false);
      currentMaxLabel.TextWrap = true;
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
      intervalTimer.Interval = 10;
      intervalTimer.Tick += new System.EventHandler(OnDepthTimerTick);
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
      resources.ApplyResources(armPanel, "controlToolString");
      // The tool-string control starts with both ERT and RIH modes off.
      armPanel.IsERTChecked = false;
      armPanel.IsRihMode = false;
      armPanel.Name = "controlToolString";
      armPanel.TabStop = false;
      // Right-clicking a node in the tool string runs OnTreeViewContextMenuOpening before the menu
      // appears.
      armPanel.NodeContextMenuOpening += new System.EventHandler<Telerik.WinControls.UI.TreeViewContextMenuOpeningEventArgs>(OnTreeViewContextMenuOpening);
      // The blink timer's interval comes from ShortDelayMs. Timer.Interval throws if it is set
      // below 1, so that constant must be at least 1.
      blinkTimer.Interval = ShortDelayMs;
      blinkTimer.Tick += new System.EventHandler(OnRefreshTick);
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.SystemColors.Control;
      // The order of Controls.Add sets z-order, which also decides docking precedence among docked
      // children.
      Controls.Add(switchStatusDisplay);
      Controls.Add(statusStrip);
      Controls.Add(logGroupBox);
      Controls.Add(switchGroupBox);
      Controls.Add(armPanel);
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
      ((System.ComponentModel.ISupportInitialize)(switchGroupBox)).EndInit();
      switchGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(logTextBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(logGroupBox)).EndInit();
      logGroupBox.ResumeLayout(false);
      // PerformLayout runs after ResumeLayout(false) so child positions are worked out once, after
      // all properties are set.
      logGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(statusLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(gunControlToggle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(titleLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(warriorDepthLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(abortButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(armGroupBox)).EndInit();
      armGroupBox.ResumeLayout(false);
      armGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(skipButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(statusStrip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      ResumeLayout(false);
      PerformLayout();
   }
}
}
