namespace GunControl
{
	partial class SpsPowerCycleForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsPowerCycleForm));
			this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
			this.buttonCancel = new Telerik.WinControls.UI.RadButton();
			this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
			this.progressBar = new Telerik.WinControls.UI.RadProgressBar();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.pictureBoxDrum = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TextWrap = true;
			this.buttonCancel.ThemeName = "Office2010Blue";
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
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
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			this.progressBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
			this.progressBar.RootElement.MinSize = new System.Drawing.Size(0, 26);
			this.progressBar.ThemeName = "Office2010Blue";
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.TimerTick);
			// 
			// pictureBoxDrum
			// 
			resources.ApplyResources(this.pictureBoxDrum, "pictureBoxDrum");
			this.pictureBoxDrum.Image = GunControl.ImageResources.Pass;
			this.pictureBoxDrum.Name = "pictureBoxDrum";
			this.pictureBoxDrum.TabStop = false;
			// 
			// SpsPowerCycleForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pictureBoxDrum);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.textBoxInstructions);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormSPSPowerCycle";
			this.RootElement.ApplyShapeToControl = true;
			this.ShowIcon = false;
			this.ThemeName = "Office2010Blue";
			this.Load += new System.EventHandler(this.FormPowerCycleLoad);
			((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
		private Telerik.WinControls.UI.RadButton buttonCancel;
		private System.Windows.Forms.RichTextBox textBoxInstructions;
		private Telerik.WinControls.UI.RadProgressBar progressBar;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.PictureBox pictureBoxDrum;
	}
}
