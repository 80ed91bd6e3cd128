namespace GunControl
{
	partial class SpsCalibrateForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				timer.Tick -= TimerTick;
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsCalibrateForm));
			this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
			this.groupInstructions = new Telerik.WinControls.UI.RadGroupBox();
			this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
			this.buttonCalibrate = new Telerik.WinControls.UI.RadButton();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.pictureBoxArm = new System.Windows.Forms.PictureBox();
			this.pictureBoxVoltage = new System.Windows.Forms.PictureBox();
			this.pictureBoxDrum = new System.Windows.Forms.PictureBox();
			this.pictureBoxFire = new System.Windows.Forms.PictureBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).BeginInit();
			this.groupInstructions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonCalibrate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVoltage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFire)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupInstructions
			// 
			resources.ApplyResources(this.groupInstructions, "groupInstructions");
			this.groupInstructions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.groupInstructions.Controls.Add(this.textBoxInstructions);
			this.groupInstructions.Name = "groupInstructions";
			this.groupInstructions.TabStop = false;
			this.groupInstructions.ThemeName = "ControlDefault";
			// 
			// textBoxInstructions
			// 
			resources.ApplyResources(this.textBoxInstructions, "textBoxInstructions");
			this.textBoxInstructions.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxInstructions.Name = "textBoxInstructions";
			this.textBoxInstructions.ReadOnly = true;
			this.textBoxInstructions.TabStop = false;
			// 
			// buttonCalibrate
			// 
			resources.ApplyResources(this.buttonCalibrate, "buttonCalibrate");
			this.buttonCalibrate.Name = "buttonCalibrate";
			this.buttonCalibrate.TextWrap = true;
			this.buttonCalibrate.ThemeName = "Office2010Blue";
			this.buttonCalibrate.Click += new System.EventHandler(this.ButtonCalibrateClick);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.TimerTick);
			// 
			// pictureBoxArm
			// 
			resources.ApplyResources(this.pictureBoxArm, "pictureBoxArm");
			this.pictureBoxArm.Image = GunControl.ImageResources.Fail;
			this.pictureBoxArm.Name = "pictureBoxArm";
			this.pictureBoxArm.TabStop = false;
			// 
			// pictureBoxVoltage
			// 
			resources.ApplyResources(this.pictureBoxVoltage, "pictureBoxVoltage");
			this.pictureBoxVoltage.Image = GunControl.ImageResources.Fail;
			this.pictureBoxVoltage.Name = "pictureBoxVoltage";
			this.pictureBoxVoltage.TabStop = false;
			// 
			// pictureBoxDrum
			// 
			resources.ApplyResources(this.pictureBoxDrum, "pictureBoxDrum");
			this.pictureBoxDrum.Image = GunControl.ImageResources.Fail;
			this.pictureBoxDrum.Name = "pictureBoxDrum";
			this.pictureBoxDrum.TabStop = false;
			// 
			// pictureBoxFire
			// 
			resources.ApplyResources(this.pictureBoxFire, "pictureBoxFire");
			this.pictureBoxFire.Image = GunControl.ImageResources.Fail;
			this.pictureBoxFire.Name = "pictureBoxFire";
			this.pictureBoxFire.TabStop = false;
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Image = GunControl.ImageResources.SPS_Calibrate;
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			// 
			// SpsCalibrateForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pictureBoxArm);
			this.Controls.Add(this.pictureBoxVoltage);
			this.Controls.Add(this.buttonCalibrate);
			this.Controls.Add(this.pictureBoxDrum);
			this.Controls.Add(this.pictureBoxFire);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.groupInstructions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FormSPSCalibrate";
			this.RootElement.ApplyShapeToControl = true;
			this.ThemeName = "Office2010Blue";
			this.Load += new System.EventHandler(this.FormSPSCalibrateLoad);
			((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).EndInit();
			this.groupInstructions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonCalibrate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVoltage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFire)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private bool _calibrating;
		private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
		private Telerik.WinControls.UI.RadGroupBox groupInstructions;
		private System.Windows.Forms.RichTextBox textBoxInstructions;
		private System.Windows.Forms.PictureBox pictureBox;
		private Telerik.WinControls.UI.RadButton buttonCalibrate;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.PictureBox pictureBoxFire;
		private System.Windows.Forms.PictureBox pictureBoxDrum;
		private System.Windows.Forms.PictureBox pictureBoxVoltage;
		private System.Windows.Forms.PictureBox pictureBoxArm;
	}
}
