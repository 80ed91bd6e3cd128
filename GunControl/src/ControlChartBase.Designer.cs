namespace GunControl
{
	public abstract partial class ControlChartBase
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
                myChartTrackballController.TextNeeded -= MyChartTrackballController_TextNeeded;
                menuItemMaxAmps.Click -= MenuItemMaxAmps_Click;
                menuItemMaxVolts.Click -= MenuItemMaxVolts_Click;

                menuItemDepth.ToggleStateChanged -= MenuItemDepth_ToggleStateChanged;
                menuItemTrackball.ToggleStateChanged -= MenuItemTrackball_ToggleStateChanged;
                menuItemResistance.ToggleStateChanged -= MenuItemResistance_ToggleStateChanged;

                pictureBoxSave.Click -= new System.EventHandler(this.PictureBoxSave_Click);

                pictureBoxZoomIn.Click -= PictureBoxZoomIn_Click;
                pictureBoxZoomOut.Click -= new System.EventHandler(this.PictureBoxZoomOut_Click);

                chart.ContextMenuOpening -= Chart_ContextMenuOpening;
                this.components.Dispose();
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
            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlChartBase));
            this.chart = new Telerik.WinControls.UI.RadChartView();
            this.pictureBoxOpen = new System.Windows.Forms.PictureBox();
            this.pictureBoxSave = new System.Windows.Forms.PictureBox();
            this.pictureBoxZoomOut = new System.Windows.Forms.PictureBox();
            this.pictureBoxZoomIn = new System.Windows.Forms.PictureBox();
            this.contextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.menuItemTrackball = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemResistance = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemMaxVolts = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemMaxAmps = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemDepth = new Telerik.WinControls.UI.RadMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.chart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoomIn)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.AreaDesign = cartesianArea1;
            this.chart.Controls.Add(this.pictureBoxOpen);
            this.chart.Controls.Add(this.pictureBoxSave);
            this.chart.Controls.Add(this.pictureBoxZoomOut);
            this.chart.Controls.Add(this.pictureBoxZoomIn);
            resources.ApplyResources(this.chart, "chart");
            this.chart.LegendTitle = "Legend";
            this.chart.Name = "chart";
            // 
            // 
            // 
            this.chart.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.Auto;
            this.chart.RootElement.FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentBounds;
            this.chart.ShowGrid = false;
            this.chart.ContextMenuOpening += new Telerik.WinControls.UI.ChartViewContextMenuOpeningEventHandler(this.Chart_ContextMenuOpening);
            // 
            // pictureBoxOpen
            // 
            this.pictureBoxOpen.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBoxOpen, "pictureBoxOpen");
            this.pictureBoxOpen.Name = "pictureBoxOpen";
            this.pictureBoxOpen.TabStop = false;
            this.pictureBoxOpen.Click += new System.EventHandler(this.OnOpenClicked);
            // 
            // pictureBoxSave
            // 
            this.pictureBoxSave.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSave.Image = global::GunControl.ImageResources.Save;
            resources.ApplyResources(this.pictureBoxSave, "pictureBoxSave");
            this.pictureBoxSave.Name = "pictureBoxSave";
            this.pictureBoxSave.TabStop = false;
            this.pictureBoxSave.Click += new System.EventHandler(this.PictureBoxSave_Click);
            // 
            // pictureBoxZoomOut
            // 
            this.pictureBoxZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxZoomOut.Image = global::GunControl.ImageResources.ZoomOut;
            resources.ApplyResources(this.pictureBoxZoomOut, "pictureBoxZoomOut");
            this.pictureBoxZoomOut.Name = "pictureBoxZoomOut";
            this.pictureBoxZoomOut.TabStop = false;
            this.pictureBoxZoomOut.Click += new System.EventHandler(this.PictureBoxZoomOut_Click);
            // 
            // pictureBoxZoomIn
            // 
            this.pictureBoxZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxZoomIn.Image = global::GunControl.ImageResources.ZoomIn;
            resources.ApplyResources(this.pictureBoxZoomIn, "pictureBoxZoomIn");
            this.pictureBoxZoomIn.Name = "pictureBoxZoomIn";
            this.pictureBoxZoomIn.TabStop = false;
            this.pictureBoxZoomIn.Click += new System.EventHandler(this.PictureBoxZoomIn_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.menuItemTrackball,
            this.menuItemResistance,
            this.menuItemMaxVolts,
            this.menuItemMaxAmps,
            this.menuItemDepth});
            // 
            // menuItemTrackball
            // 
            this.menuItemTrackball.CheckOnClick = true;
            this.menuItemTrackball.IsChecked = true;
            this.menuItemTrackball.Name = "menuItemTrackball";
            resources.ApplyResources(this.menuItemTrackball, "menuItemTrackball");
            this.menuItemTrackball.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // menuItemResistance
            // 
            this.menuItemResistance.CheckOnClick = true;
            this.menuItemResistance.Name = "menuItemResistance";
            resources.ApplyResources(this.menuItemResistance, "menuItemResistance");
            // 
            // menuItemMaxVolts
            // 
            this.menuItemMaxVolts.Name = "menuItemMaxVolts";
            resources.ApplyResources(this.menuItemMaxVolts, "menuItemMaxVolts");
            // 
            // menuItemMaxAmps
            // 
            this.menuItemMaxAmps.Name = "menuItemMaxAmps";
            resources.ApplyResources(this.menuItemMaxAmps, "menuItemMaxAmps");
            // 
            // menuItemDepth
            // 
            this.menuItemDepth.CheckOnClick = true;
            this.menuItemDepth.IsChecked = true;
            this.menuItemDepth.Name = "menuItemDepth";
            resources.ApplyResources(this.menuItemDepth, "menuItemDepth");
            this.menuItemDepth.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // ControlChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.MaximumSize = new System.Drawing.Size(650, 435);
            this.MinimumSize = new System.Drawing.Size(650, 435);
            this.Name = "ControlChart";
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.chart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoomIn)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        private Telerik.WinControls.UI.RadChartView chart;
        private Telerik.WinControls.UI.RadContextMenu contextMenu;
        private Telerik.WinControls.UI.RadMenuItem menuItemMaxAmps;
        private Telerik.WinControls.UI.RadMenuItem menuItemMaxVolts;
        private System.Windows.Forms.PictureBox pictureBoxOpen;
        private System.Windows.Forms.PictureBox pictureBoxSave;
        private System.Windows.Forms.PictureBox pictureBoxZoomOut;
        private System.Windows.Forms.PictureBox pictureBoxZoomIn;
        private System.Windows.Forms.ToolTip toolTip;
        private Telerik.WinControls.UI.RadMenuItem menuItemTrackball;
        private Telerik.WinControls.UI.RadMenuItem menuItemDepth;
        private Telerik.WinControls.UI.RadMenuItem menuItemResistance;
    }
}
