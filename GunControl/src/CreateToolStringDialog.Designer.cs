using Talvevex.Communication;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.Themes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GunControl
{
    public partial class CreateToolStringDialog
    {
        #region Designer Code
        private IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateToolStringDialog));
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn6 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn7 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn8 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn9 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn10 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn11 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn12 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn13 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn14 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn15 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn16 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn17 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn18 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn19 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn20 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn21 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn22 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn23 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn24 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn25 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn26 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn27 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn28 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn29 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn1 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn30 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn2 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn3 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn4 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn5 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn6 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn7 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn8 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn9 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn10 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn11 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn31 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.enumBindingSource1 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource2 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource3 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource4 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource5 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource6 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource7 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource8 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource9 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource10 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource11 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource12 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource13 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource14 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource15 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource16 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource17 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource18 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource19 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource20 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource21 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource22 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource23 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource24 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource25 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.officeBlue = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.timerWorking = new System.Windows.Forms.Timer(this.components);
            this.enumBindingSource26 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource27 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.enumBindingSource28 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.buttonScan = new Telerik.WinControls.UI.RadButton();
            this.buttonSave = new Telerik.WinControls.UI.RadButton();
            this.statusBar = new Telerik.WinControls.UI.RadStatusStrip();
            this.labelStatus = new Telerik.WinControls.UI.RadLabelElement();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
            this.labelVoltage = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator3 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelMaxCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator4 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelDeltaCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.labelCount = new Telerik.WinControls.UI.RadLabel();
            this.comboBoxCount = new Telerik.WinControls.UI.RadDropDownList();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.checkBoxDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.gridView = new Telerik.WinControls.UI.RadGridView();
            this.bindingSourceView = new System.Windows.Forms.BindingSource(this.components);
            this.buttonFiringDuration = new Telerik.WinControls.UI.RadButton();
            this.timerStringLength = new System.Windows.Forms.Timer(this.components);
            this.buttonDetoSummary = new Telerik.WinControls.UI.RadButton();
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonSwitchTypes = new Telerik.WinControls.UI.RadButton();
            this.textBoxWLSettings = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.labelCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFiringDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetoSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSwitchTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // enumBindingSource1
            // 
            this.enumBindingSource1.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn1
            // 
            gridViewComboBoxColumn1.DataSource = this.enumBindingSource1;
            gridViewComboBoxColumn1.DataType = typeof(ToolState);
            gridViewComboBoxColumn1.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn1, "gridViewComboBoxColumn1");
            gridViewComboBoxColumn1.FieldName = "NodeState";
            gridViewComboBoxColumn1.IsAutoGenerated = true;
            gridViewComboBoxColumn1.Name = "NodeState";
            gridViewComboBoxColumn1.ValueMember = "Value";
            // 
            // enumBindingSource1
            // 
            this.enumBindingSource1.Target = gridViewComboBoxColumn1;
            // 
            // enumBindingSource2
            // 
            this.enumBindingSource2.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn2
            // 
            gridViewComboBoxColumn2.DataSource = this.enumBindingSource2;
            gridViewComboBoxColumn2.DataType = typeof(ToolState);
            gridViewComboBoxColumn2.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn2, "gridViewComboBoxColumn2");
            gridViewComboBoxColumn2.FieldName = "NodeState";
            gridViewComboBoxColumn2.IsAutoGenerated = true;
            gridViewComboBoxColumn2.Name = "NodeState";
            gridViewComboBoxColumn2.ValueMember = "Value";
            // 
            // enumBindingSource2
            // 
            this.enumBindingSource2.Target = gridViewComboBoxColumn2;
            // 
            // enumBindingSource3
            // 
            this.enumBindingSource3.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn3
            // 
            gridViewComboBoxColumn3.DataSource = this.enumBindingSource3;
            gridViewComboBoxColumn3.DataType = typeof(ToolState);
            gridViewComboBoxColumn3.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn3, "gridViewComboBoxColumn3");
            gridViewComboBoxColumn3.FieldName = "NodeState";
            gridViewComboBoxColumn3.IsAutoGenerated = true;
            gridViewComboBoxColumn3.Name = "NodeState";
            gridViewComboBoxColumn3.ValueMember = "Value";
            // 
            // enumBindingSource3
            // 
            this.enumBindingSource3.Target = gridViewComboBoxColumn3;
            // 
            // enumBindingSource4
            // 
            this.enumBindingSource4.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn4
            // 
            gridViewComboBoxColumn4.DataSource = this.enumBindingSource4;
            gridViewComboBoxColumn4.DataType = typeof(ToolState);
            gridViewComboBoxColumn4.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn4, "gridViewComboBoxColumn4");
            gridViewComboBoxColumn4.FieldName = "NodeState";
            gridViewComboBoxColumn4.IsAutoGenerated = true;
            gridViewComboBoxColumn4.Name = "NodeState";
            gridViewComboBoxColumn4.ValueMember = "Value";
            // 
            // enumBindingSource4
            // 
            this.enumBindingSource4.Target = gridViewComboBoxColumn4;
            // 
            // enumBindingSource5
            // 
            this.enumBindingSource5.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn5
            // 
            gridViewComboBoxColumn5.DataSource = this.enumBindingSource5;
            gridViewComboBoxColumn5.DataType = typeof(ToolState);
            gridViewComboBoxColumn5.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn5, "gridViewComboBoxColumn5");
            gridViewComboBoxColumn5.FieldName = "NodeState";
            gridViewComboBoxColumn5.IsAutoGenerated = true;
            gridViewComboBoxColumn5.Name = "NodeState";
            gridViewComboBoxColumn5.ValueMember = "Value";
            // 
            // enumBindingSource5
            // 
            this.enumBindingSource5.Target = gridViewComboBoxColumn5;
            // 
            // enumBindingSource6
            // 
            this.enumBindingSource6.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn6
            // 
            gridViewComboBoxColumn6.DataSource = this.enumBindingSource6;
            gridViewComboBoxColumn6.DataType = typeof(ToolState);
            gridViewComboBoxColumn6.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn6, "gridViewComboBoxColumn6");
            gridViewComboBoxColumn6.FieldName = "NodeState";
            gridViewComboBoxColumn6.IsAutoGenerated = true;
            gridViewComboBoxColumn6.Name = "NodeState";
            gridViewComboBoxColumn6.ValueMember = "Value";
            // 
            // enumBindingSource6
            // 
            this.enumBindingSource6.Target = gridViewComboBoxColumn6;
            // 
            // enumBindingSource7
            // 
            this.enumBindingSource7.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn7
            // 
            gridViewComboBoxColumn7.DataSource = this.enumBindingSource7;
            gridViewComboBoxColumn7.DataType = typeof(ToolState);
            gridViewComboBoxColumn7.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn7, "gridViewComboBoxColumn7");
            gridViewComboBoxColumn7.FieldName = "NodeState";
            gridViewComboBoxColumn7.IsAutoGenerated = true;
            gridViewComboBoxColumn7.Name = "NodeState";
            gridViewComboBoxColumn7.ValueMember = "Value";
            // 
            // enumBindingSource7
            // 
            this.enumBindingSource7.Target = gridViewComboBoxColumn7;
            // 
            // enumBindingSource8
            // 
            this.enumBindingSource8.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn8
            // 
            gridViewComboBoxColumn8.DataSource = this.enumBindingSource8;
            gridViewComboBoxColumn8.DataType = typeof(ToolState);
            gridViewComboBoxColumn8.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn8, "gridViewComboBoxColumn8");
            gridViewComboBoxColumn8.FieldName = "NodeState";
            gridViewComboBoxColumn8.IsAutoGenerated = true;
            gridViewComboBoxColumn8.Name = "NodeState";
            gridViewComboBoxColumn8.ValueMember = "Value";
            // 
            // enumBindingSource8
            // 
            this.enumBindingSource8.Target = gridViewComboBoxColumn8;
            // 
            // enumBindingSource9
            // 
            this.enumBindingSource9.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn9
            // 
            gridViewComboBoxColumn9.DataSource = this.enumBindingSource9;
            gridViewComboBoxColumn9.DataType = typeof(ToolState);
            gridViewComboBoxColumn9.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn9, "gridViewComboBoxColumn9");
            gridViewComboBoxColumn9.FieldName = "NodeState";
            gridViewComboBoxColumn9.IsAutoGenerated = true;
            gridViewComboBoxColumn9.Name = "NodeState";
            gridViewComboBoxColumn9.ValueMember = "Value";
            // 
            // enumBindingSource9
            // 
            this.enumBindingSource9.Target = gridViewComboBoxColumn9;
            // 
            // enumBindingSource10
            // 
            this.enumBindingSource10.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn10
            // 
            gridViewComboBoxColumn10.DataSource = this.enumBindingSource10;
            gridViewComboBoxColumn10.DataType = typeof(ToolState);
            gridViewComboBoxColumn10.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn10, "gridViewComboBoxColumn10");
            gridViewComboBoxColumn10.FieldName = "NodeState";
            gridViewComboBoxColumn10.IsAutoGenerated = true;
            gridViewComboBoxColumn10.Name = "NodeState";
            gridViewComboBoxColumn10.ValueMember = "Value";
            // 
            // enumBindingSource10
            // 
            this.enumBindingSource10.Target = gridViewComboBoxColumn10;
            // 
            // enumBindingSource11
            // 
            this.enumBindingSource11.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn11
            // 
            gridViewComboBoxColumn11.DataSource = this.enumBindingSource11;
            gridViewComboBoxColumn11.DataType = typeof(ToolState);
            gridViewComboBoxColumn11.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn11, "gridViewComboBoxColumn11");
            gridViewComboBoxColumn11.FieldName = "NodeState";
            gridViewComboBoxColumn11.IsAutoGenerated = true;
            gridViewComboBoxColumn11.Name = "NodeState";
            gridViewComboBoxColumn11.ValueMember = "Value";
            // 
            // enumBindingSource11
            // 
            this.enumBindingSource11.Target = gridViewComboBoxColumn11;
            // 
            // enumBindingSource12
            // 
            this.enumBindingSource12.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn12
            // 
            gridViewComboBoxColumn12.DataSource = this.enumBindingSource12;
            gridViewComboBoxColumn12.DataType = typeof(ToolState);
            gridViewComboBoxColumn12.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn12, "gridViewComboBoxColumn12");
            gridViewComboBoxColumn12.FieldName = "NodeState";
            gridViewComboBoxColumn12.IsAutoGenerated = true;
            gridViewComboBoxColumn12.Name = "NodeState";
            gridViewComboBoxColumn12.ValueMember = "Value";
            // 
            // enumBindingSource12
            // 
            this.enumBindingSource12.Target = gridViewComboBoxColumn12;
            // 
            // enumBindingSource13
            // 
            this.enumBindingSource13.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn13
            // 
            gridViewComboBoxColumn13.DataSource = this.enumBindingSource13;
            gridViewComboBoxColumn13.DataType = typeof(ToolState);
            gridViewComboBoxColumn13.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn13, "gridViewComboBoxColumn13");
            gridViewComboBoxColumn13.FieldName = "NodeState";
            gridViewComboBoxColumn13.IsAutoGenerated = true;
            gridViewComboBoxColumn13.Name = "NodeState";
            gridViewComboBoxColumn13.ValueMember = "Value";
            // 
            // enumBindingSource13
            // 
            this.enumBindingSource13.Target = gridViewComboBoxColumn13;
            // 
            // enumBindingSource14
            // 
            this.enumBindingSource14.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn14
            // 
            gridViewComboBoxColumn14.DataSource = this.enumBindingSource14;
            gridViewComboBoxColumn14.DataType = typeof(ToolState);
            gridViewComboBoxColumn14.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn14, "gridViewComboBoxColumn14");
            gridViewComboBoxColumn14.FieldName = "NodeState";
            gridViewComboBoxColumn14.IsAutoGenerated = true;
            gridViewComboBoxColumn14.Name = "NodeState";
            gridViewComboBoxColumn14.ValueMember = "Value";
            // 
            // enumBindingSource14
            // 
            this.enumBindingSource14.Target = gridViewComboBoxColumn14;
            // 
            // enumBindingSource15
            // 
            this.enumBindingSource15.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn15
            // 
            gridViewComboBoxColumn15.DataSource = this.enumBindingSource15;
            gridViewComboBoxColumn15.DataType = typeof(ToolState);
            gridViewComboBoxColumn15.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn15, "gridViewComboBoxColumn15");
            gridViewComboBoxColumn15.FieldName = "NodeState";
            gridViewComboBoxColumn15.IsAutoGenerated = true;
            gridViewComboBoxColumn15.Name = "NodeState";
            gridViewComboBoxColumn15.ValueMember = "Value";
            // 
            // enumBindingSource15
            // 
            this.enumBindingSource15.Target = gridViewComboBoxColumn15;
            // 
            // enumBindingSource16
            // 
            this.enumBindingSource16.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn16
            // 
            gridViewComboBoxColumn16.DataSource = this.enumBindingSource16;
            gridViewComboBoxColumn16.DataType = typeof(ToolState);
            gridViewComboBoxColumn16.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn16, "gridViewComboBoxColumn16");
            gridViewComboBoxColumn16.FieldName = "NodeState";
            gridViewComboBoxColumn16.IsAutoGenerated = true;
            gridViewComboBoxColumn16.Name = "NodeState";
            gridViewComboBoxColumn16.ValueMember = "Value";
            // 
            // enumBindingSource16
            // 
            this.enumBindingSource16.Target = gridViewComboBoxColumn16;
            // 
            // enumBindingSource17
            // 
            this.enumBindingSource17.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn17
            // 
            gridViewComboBoxColumn17.DataSource = this.enumBindingSource17;
            gridViewComboBoxColumn17.DataType = typeof(ToolState);
            gridViewComboBoxColumn17.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn17, "gridViewComboBoxColumn17");
            gridViewComboBoxColumn17.FieldName = "NodeState";
            gridViewComboBoxColumn17.IsAutoGenerated = true;
            gridViewComboBoxColumn17.Name = "NodeState";
            gridViewComboBoxColumn17.ValueMember = "Value";
            // 
            // enumBindingSource17
            // 
            this.enumBindingSource17.Target = gridViewComboBoxColumn17;
            // 
            // enumBindingSource18
            // 
            this.enumBindingSource18.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn18
            // 
            gridViewComboBoxColumn18.DataSource = this.enumBindingSource18;
            gridViewComboBoxColumn18.DataType = typeof(ToolState);
            gridViewComboBoxColumn18.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn18, "gridViewComboBoxColumn18");
            gridViewComboBoxColumn18.FieldName = "NodeState";
            gridViewComboBoxColumn18.IsAutoGenerated = true;
            gridViewComboBoxColumn18.Name = "NodeState";
            gridViewComboBoxColumn18.ValueMember = "Value";
            // 
            // enumBindingSource18
            // 
            this.enumBindingSource18.Target = gridViewComboBoxColumn18;
            // 
            // enumBindingSource19
            // 
            this.enumBindingSource19.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn19
            // 
            gridViewComboBoxColumn19.DataSource = this.enumBindingSource19;
            gridViewComboBoxColumn19.DataType = typeof(ToolState);
            gridViewComboBoxColumn19.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn19, "gridViewComboBoxColumn19");
            gridViewComboBoxColumn19.FieldName = "NodeState";
            gridViewComboBoxColumn19.IsAutoGenerated = true;
            gridViewComboBoxColumn19.Name = "NodeState";
            gridViewComboBoxColumn19.ValueMember = "Value";
            // 
            // enumBindingSource19
            // 
            this.enumBindingSource19.Target = gridViewComboBoxColumn19;
            // 
            // enumBindingSource20
            // 
            this.enumBindingSource20.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn20
            // 
            gridViewComboBoxColumn20.DataSource = this.enumBindingSource20;
            gridViewComboBoxColumn20.DataType = typeof(ToolState);
            gridViewComboBoxColumn20.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn20, "gridViewComboBoxColumn20");
            gridViewComboBoxColumn20.FieldName = "NodeState";
            gridViewComboBoxColumn20.IsAutoGenerated = true;
            gridViewComboBoxColumn20.Name = "NodeState";
            gridViewComboBoxColumn20.ValueMember = "Value";
            // 
            // enumBindingSource20
            // 
            this.enumBindingSource20.Target = gridViewComboBoxColumn20;
            // 
            // enumBindingSource21
            // 
            this.enumBindingSource21.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn21
            // 
            gridViewComboBoxColumn21.DataSource = this.enumBindingSource21;
            gridViewComboBoxColumn21.DataType = typeof(ToolState);
            gridViewComboBoxColumn21.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn21, "gridViewComboBoxColumn21");
            gridViewComboBoxColumn21.FieldName = "NodeState";
            gridViewComboBoxColumn21.IsAutoGenerated = true;
            gridViewComboBoxColumn21.Name = "NodeState";
            gridViewComboBoxColumn21.ValueMember = "Value";
            // 
            // enumBindingSource21
            // 
            this.enumBindingSource21.Target = gridViewComboBoxColumn21;
            // 
            // enumBindingSource22
            // 
            this.enumBindingSource22.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn22
            // 
            gridViewComboBoxColumn22.DataSource = this.enumBindingSource22;
            gridViewComboBoxColumn22.DataType = typeof(ToolState);
            gridViewComboBoxColumn22.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn22, "gridViewComboBoxColumn22");
            gridViewComboBoxColumn22.FieldName = "NodeState";
            gridViewComboBoxColumn22.IsAutoGenerated = true;
            gridViewComboBoxColumn22.Name = "NodeState";
            gridViewComboBoxColumn22.ValueMember = "Value";
            // 
            // enumBindingSource22
            // 
            this.enumBindingSource22.Target = gridViewComboBoxColumn22;
            // 
            // enumBindingSource23
            // 
            this.enumBindingSource23.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn23
            // 
            gridViewComboBoxColumn23.DataSource = this.enumBindingSource23;
            gridViewComboBoxColumn23.DataType = typeof(ToolState);
            gridViewComboBoxColumn23.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn23, "gridViewComboBoxColumn23");
            gridViewComboBoxColumn23.FieldName = "NodeState";
            gridViewComboBoxColumn23.IsAutoGenerated = true;
            gridViewComboBoxColumn23.Name = "NodeState";
            gridViewComboBoxColumn23.ValueMember = "Value";
            // 
            // enumBindingSource23
            // 
            this.enumBindingSource23.Target = gridViewComboBoxColumn23;
            // 
            // enumBindingSource24
            // 
            this.enumBindingSource24.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn24
            // 
            gridViewComboBoxColumn24.DataSource = this.enumBindingSource24;
            gridViewComboBoxColumn24.DataType = typeof(ToolState);
            gridViewComboBoxColumn24.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn24, "gridViewComboBoxColumn24");
            gridViewComboBoxColumn24.FieldName = "NodeState";
            gridViewComboBoxColumn24.IsAutoGenerated = true;
            gridViewComboBoxColumn24.Name = "NodeState";
            gridViewComboBoxColumn24.ValueMember = "Value";
            // 
            // enumBindingSource24
            // 
            this.enumBindingSource24.Target = gridViewComboBoxColumn24;
            // 
            // enumBindingSource25
            // 
            this.enumBindingSource25.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn25
            // 
            gridViewComboBoxColumn25.DataSource = this.enumBindingSource25;
            gridViewComboBoxColumn25.DataType = typeof(ToolState);
            gridViewComboBoxColumn25.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn25, "gridViewComboBoxColumn25");
            gridViewComboBoxColumn25.FieldName = "NodeState";
            gridViewComboBoxColumn25.IsAutoGenerated = true;
            gridViewComboBoxColumn25.Name = "NodeState";
            gridViewComboBoxColumn25.ValueMember = "Value";
            // 
            // enumBindingSource25
            // 
            this.enumBindingSource25.Target = gridViewComboBoxColumn25;
            // 
            // enumBindingSource26
            // 
            this.enumBindingSource26.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn26
            // 
            gridViewComboBoxColumn26.DataSource = this.enumBindingSource26;
            gridViewComboBoxColumn26.DataType = typeof(ToolState);
            gridViewComboBoxColumn26.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn26, "gridViewComboBoxColumn26");
            gridViewComboBoxColumn26.FieldName = "NodeState";
            gridViewComboBoxColumn26.IsAutoGenerated = true;
            gridViewComboBoxColumn26.Name = "NodeState";
            gridViewComboBoxColumn26.ValueMember = "Value";
            // 
            // enumBindingSource26
            // 
            this.enumBindingSource26.Target = gridViewComboBoxColumn26;
            // 
            // enumBindingSource27
            // 
            this.enumBindingSource27.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn27
            // 
            gridViewComboBoxColumn27.DataSource = this.enumBindingSource27;
            gridViewComboBoxColumn27.DataType = typeof(ToolState);
            gridViewComboBoxColumn27.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn27, "gridViewComboBoxColumn27");
            gridViewComboBoxColumn27.FieldName = "NodeState";
            gridViewComboBoxColumn27.IsAutoGenerated = true;
            gridViewComboBoxColumn27.Name = "NodeState";
            gridViewComboBoxColumn27.ValueMember = "Value";
            // 
            // enumBindingSource27
            // 
            this.enumBindingSource27.Target = gridViewComboBoxColumn27;
            // 
            // enumBindingSource28
            // 
            this.enumBindingSource28.Source = typeof(ToolState);
            // 
            // gridViewComboBoxColumn28
            // 
            gridViewComboBoxColumn28.DataSource = this.enumBindingSource28;
            gridViewComboBoxColumn28.DataType = typeof(ToolState);
            gridViewComboBoxColumn28.DisplayMember = "Description";
            resources.ApplyResources(gridViewComboBoxColumn28, "gridViewComboBoxColumn28");
            gridViewComboBoxColumn28.FieldName = "NodeState";
            gridViewComboBoxColumn28.IsAutoGenerated = true;
            gridViewComboBoxColumn28.Name = "NodeState";
            gridViewComboBoxColumn28.ValueMember = "Value";
            // 
            // enumBindingSource28
            // 
            this.enumBindingSource28.Target = gridViewComboBoxColumn28;
            // 
            // labelCount
            // 
            resources.ApplyResources(this.labelCount, "labelCount");
            this.labelCount.Name = "labelCount";
            this.labelCount.ThemeName = "Office2010Blue";
            // 
            // comboBoxCount
            // 
            resources.ApplyResources(this.comboBoxCount, "comboBoxCount");
            this.comboBoxCount.AutoCompleteDisplayMember = null;
            this.comboBoxCount.AutoCompleteValueMember = null;
            this.comboBoxCount.DefaultItemsCountInDropDown = 20;
            this.comboBoxCount.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxCount.Name = "comboBoxCount";
            this.comboBoxCount.ThemeName = "Office2010Blue";
            this.comboBoxCount.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboBoxCount_SelectedIndexChanged);
            // 
            // buttonScan
            // 
            resources.ApplyResources(this.buttonScan, "buttonScan");
            this.buttonScan.Name = "buttonScan";
            this.buttonScan.ThemeName = "Office2010Blue";
            this.buttonScan.Click += new System.EventHandler(this.buttonScan_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.ThemeName = "Office2010Blue";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.labelStatus,
            this.progressBar,
            this.labelVoltage,
            this.commandBarSeparator2,
            this.labelCurrent,
            this.commandBarSeparator3,
            this.labelMaxCurrent,
            this.commandBarSeparator4,
            this.labelDeltaCurrent});
            this.statusBar.Name = "statusBar";
            // 
            // 
            // 
            this.statusBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusBar.RootElement.MinSize = new System.Drawing.Size(582, 26);
            this.statusBar.TabStop = false;
            this.statusBar.ThemeName = "Office2010Blue";
            // 
            // labelStatus
            // 
            this.labelStatus.AccessibleDescription = "lblStatus";
            this.labelStatus.AccessibleName = "lblStatus";
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.AutoSize = false;
            this.labelStatus.Bounds = new System.Drawing.Rectangle(0, 0, 180, 26);
            this.labelStatus.MaxSize = new System.Drawing.Size(180, 26);
            this.labelStatus.MinSize = new System.Drawing.Size(180, 26);
            this.labelStatus.Name = "labelStatus";
            this.statusBar.SetSpring(this.labelStatus, false);
            this.labelStatus.StretchHorizontally = true;
            this.labelStatus.TextWrap = true;
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = "progressBar";
            this.progressBar.AccessibleName = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.AutoSize = false;
            this.progressBar.Bounds = new System.Drawing.Rectangle(0, 0, 100, 26);
            this.progressBar.MaxSize = new System.Drawing.Size(80, 26);
            this.progressBar.MinSize = new System.Drawing.Size(80, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.SeparatorColor1 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor2 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor3 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor4 = System.Drawing.Color.White;
            this.progressBar.SeparatorGradientAngle = 0;
            this.progressBar.SeparatorGradientPercentage1 = 0.4F;
            this.progressBar.SeparatorGradientPercentage2 = 0.6F;
            this.progressBar.SeparatorNumberOfColors = 2;
            this.progressBar.ShowHorizontalLine = false;
            this.progressBar.ShowProgressIndicators = true;
            this.statusBar.SetSpring(this.progressBar, false);
            this.progressBar.StepWidth = 14;
            this.progressBar.SweepAngle = 90;
            this.progressBar.Value1 = 0;
            // 
            // labelVoltage
            // 
            resources.ApplyResources(this.labelVoltage, "labelVoltage");
            this.labelVoltage.MaxSize = new System.Drawing.Size(70, 26);
            this.labelVoltage.MinSize = new System.Drawing.Size(70, 26);
            this.labelVoltage.Name = "labelVoltage";
            this.statusBar.SetSpring(this.labelVoltage, false);
            this.labelVoltage.TextWrap = true;
            // 
            // commandBarSeparator2
            // 
            this.commandBarSeparator2.AccessibleDescription = "separator2";
            this.commandBarSeparator2.AccessibleName = "separator2";
            resources.ApplyResources(this.commandBarSeparator2, "separator2");
            this.commandBarSeparator2.Name = "separator2";
            this.statusBar.SetSpring(this.commandBarSeparator2, false);
            this.commandBarSeparator2.VisibleInOverflowMenu = false;
            // 
            // labelCurrent
            // 
            resources.ApplyResources(this.labelCurrent, "labelCurrent");
            this.labelCurrent.MaxSize = new System.Drawing.Size(70, 26);
            this.labelCurrent.MinSize = new System.Drawing.Size(70, 26);
            this.labelCurrent.Name = "labelCurrent";
            this.statusBar.SetSpring(this.labelCurrent, false);
            this.labelCurrent.TextWrap = true;
            // 
            // commandBarSeparator3
            // 
            this.commandBarSeparator3.AccessibleDescription = "separator3";
            this.commandBarSeparator3.AccessibleName = "separator3";
            resources.ApplyResources(this.commandBarSeparator3, "separator3");
            this.commandBarSeparator3.Name = "separator3";
            this.statusBar.SetSpring(this.commandBarSeparator3, false);
            this.commandBarSeparator3.VisibleInOverflowMenu = false;
            // 
            // labelMaxCurrent
            // 
            this.labelMaxCurrent.AccessibleDescription = "lblCurrentMax";
            this.labelMaxCurrent.AccessibleName = "lblCurrentMax";
            resources.ApplyResources(this.labelMaxCurrent, "labelMaxCurrent");
            this.labelMaxCurrent.MaxSize = new System.Drawing.Size(100, 26);
            this.labelMaxCurrent.MinSize = new System.Drawing.Size(100, 26);
            this.labelMaxCurrent.Name = "labelMaxCurrent";
            this.statusBar.SetSpring(this.labelMaxCurrent, false);
            this.labelMaxCurrent.TextWrap = true;
            // 
            // commandBarSeparator4
            // 
            this.commandBarSeparator4.AccessibleDescription = "separator4";
            this.commandBarSeparator4.AccessibleName = "separator4";
            resources.ApplyResources(this.commandBarSeparator4, "separator4");
            this.commandBarSeparator4.Name = "separator4";
            this.statusBar.SetSpring(this.commandBarSeparator4, false);
            this.commandBarSeparator4.VisibleInOverflowMenu = false;
            // 
            // labelDeltaCurrent
            // 
            this.labelDeltaCurrent.AccessibleDescription = "lblDeltaCurrent";
            this.labelDeltaCurrent.AccessibleName = "lblDeltaCurrent";
            resources.ApplyResources(this.labelDeltaCurrent, "labelDeltaCurrent");
            this.labelDeltaCurrent.MaxSize = new System.Drawing.Size(100, 26);
            this.labelDeltaCurrent.MinSize = new System.Drawing.Size(100, 26);
            this.labelDeltaCurrent.Name = "labelDeltaCurrent";
            this.statusBar.SetSpring(this.labelDeltaCurrent, false);
            this.labelDeltaCurrent.TextWrap = true;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "gsi";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // checkBoxDepth
            // 
            resources.ApplyResources(this.checkBoxDepth, "checkBoxDepth");
            this.checkBoxDepth.Name = "checkBoxDepth";
            this.checkBoxDepth.ThemeName = "Office2010Blue";
            this.checkBoxDepth.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxDepth_ToggleStateChanged);
            // 
            // gridView
            // 
            resources.ApplyResources(this.gridView, "grid");
            this.gridView.BackColor = System.Drawing.SystemColors.Control;
            this.gridView.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridView.ForeColor = System.Drawing.Color.Black;
            this.gridView.MasterTemplate.AllowAddNewRow = false;
            this.gridView.MasterTemplate.AllowCellContextMenu = false;
            this.gridView.MasterTemplate.AllowColumnChooser = false;
            this.gridView.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gridView.MasterTemplate.AllowColumnReorder = false;
            this.gridView.MasterTemplate.AllowDeleteRow = false;
            this.gridView.MasterTemplate.AllowDragToGroup = false;
            this.gridView.MasterTemplate.AllowRowResize = false;
            this.gridView.MasterTemplate.Caption = resources.GetString("grid.MasterTemplate.Caption");
            gridViewTextBoxColumn1.AllowGroup = false;
            gridViewTextBoxColumn1.AllowSort = false;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn1.FieldName = "Position";
            gridViewTextBoxColumn1.IsAutoGenerated = true;
            gridViewTextBoxColumn1.MaxWidth = 70;
            gridViewTextBoxColumn1.MinWidth = 70;
            gridViewTextBoxColumn1.Name = "Position";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn1.VisibleInColumnChooser = false;
            gridViewTextBoxColumn1.Width = 70;
            gridViewTextBoxColumn2.AllowGroup = false;
            gridViewTextBoxColumn2.AllowSort = false;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn2.FieldName = "Name";
            gridViewTextBoxColumn2.IsAutoGenerated = true;
            gridViewTextBoxColumn2.IsVisible = false;
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.VisibleInColumnChooser = false;
            gridViewTextBoxColumn3.AllowGroup = false;
            gridViewTextBoxColumn3.AllowSort = false;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn3.FieldName = "Id";
            gridViewTextBoxColumn3.IsAutoGenerated = true;
            gridViewTextBoxColumn3.MaxWidth = 70;
            gridViewTextBoxColumn3.MinWidth = 70;
            gridViewTextBoxColumn3.Name = "Id";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn3.VisibleInColumnChooser = false;
            gridViewTextBoxColumn3.Width = 70;
            gridViewTextBoxColumn4.AllowGroup = false;
            gridViewTextBoxColumn4.AllowSort = false;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn4, "gridViewTextBoxColumn4");
            gridViewTextBoxColumn4.FieldName = "Revision";
            gridViewTextBoxColumn4.IsAutoGenerated = true;
            gridViewTextBoxColumn4.MaxWidth = 70;
            gridViewTextBoxColumn4.MinWidth = 70;
            gridViewTextBoxColumn4.Name = "Revision";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn4.VisibleInColumnChooser = false;
            gridViewTextBoxColumn4.Width = 70;
            gridViewComboBoxColumn29.AllowGroup = false;
            gridViewComboBoxColumn29.AllowSort = false;
            gridViewComboBoxColumn29.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewComboBoxColumn29, "gridViewComboBoxColumn29");
            gridViewComboBoxColumn29.MaxWidth = 250;
            gridViewComboBoxColumn29.MinWidth = 250;
            gridViewComboBoxColumn29.Name = "Type";
            gridViewComboBoxColumn29.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewComboBoxColumn29.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewComboBoxColumn29.VisibleInColumnChooser = false;
            gridViewComboBoxColumn29.Width = 250;
            gridViewTextBoxColumn5.AllowGroup = false;
            gridViewTextBoxColumn5.AllowSort = false;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn5, "gridViewTextBoxColumn5");
            gridViewTextBoxColumn5.FieldName = "Status";
            gridViewTextBoxColumn5.IsAutoGenerated = true;
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.MinWidth = 50;
            gridViewTextBoxColumn5.Name = "Status";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.VisibleInColumnChooser = false;
            gridViewDecimalColumn1.AllowGroup = false;
            gridViewDecimalColumn1.AllowSort = false;
            gridViewDecimalColumn1.DataType = typeof(int);
            gridViewDecimalColumn1.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn1, "gridViewDecimalColumn1");
            gridViewDecimalColumn1.FieldName = "FiringDurationSec";
            gridViewDecimalColumn1.IsAutoGenerated = true;
            gridViewDecimalColumn1.IsVisible = false;
            gridViewDecimalColumn1.MinWidth = 120;
            gridViewDecimalColumn1.Name = "FiringDurationSec";
            gridViewDecimalColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn1.VisibleInColumnChooser = false;
            gridViewDecimalColumn1.Width = 120;
            gridViewComboBoxColumn30.AllowGroup = false;
            gridViewComboBoxColumn30.AllowSort = false;
            gridViewComboBoxColumn30.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewComboBoxColumn30, "gridViewComboBoxColumn30");
            gridViewComboBoxColumn30.MaxWidth = 130;
            gridViewComboBoxColumn30.MinWidth = 130;
            gridViewComboBoxColumn30.Name = "Firing";
            gridViewComboBoxColumn30.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewComboBoxColumn30.VisibleInColumnChooser = false;
            gridViewComboBoxColumn30.Width = 130;
            gridViewDecimalColumn2.AllowGroup = false;
            gridViewDecimalColumn2.AllowSort = false;
            gridViewDecimalColumn2.DataType = typeof(float);
            gridViewDecimalColumn2.DecimalPlaces = 1;
            gridViewDecimalColumn2.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn2, "gridViewDecimalColumn2");
            gridViewDecimalColumn2.FieldName = "ShotDepth";
            gridViewDecimalColumn2.IsAutoGenerated = true;
            gridViewDecimalColumn2.IsVisible = false;
            gridViewDecimalColumn2.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn2.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn2.MinWidth = 80;
            gridViewDecimalColumn2.Name = "ShotDepth";
            gridViewDecimalColumn2.ReadOnly = true;
            gridViewDecimalColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn2.VisibleInColumnChooser = false;
            gridViewDecimalColumn2.Width = 80;
            gridViewDecimalColumn3.AllowGroup = false;
            gridViewDecimalColumn3.AllowSort = false;
            gridViewDecimalColumn3.DataType = typeof(float);
            gridViewDecimalColumn3.DecimalPlaces = 1;
            gridViewDecimalColumn3.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn3, "gridViewDecimalColumn3");
            gridViewDecimalColumn3.FieldName = "CclGrOffset";
            gridViewDecimalColumn3.IsAutoGenerated = true;
            gridViewDecimalColumn3.IsVisible = false;
            gridViewDecimalColumn3.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn3.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn3.MinWidth = 100;
            gridViewDecimalColumn3.Name = "CclGrOffset";
            gridViewDecimalColumn3.ReadOnly = true;
            gridViewDecimalColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn3.VisibleInColumnChooser = false;
            gridViewDecimalColumn3.Width = 100;
            gridViewDecimalColumn4.AllowGroup = false;
            gridViewDecimalColumn4.AllowSort = false;
            gridViewDecimalColumn4.DataType = typeof(float);
            gridViewDecimalColumn4.DecimalPlaces = 1;
            gridViewDecimalColumn4.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn4, "gridViewDecimalColumn4");
            gridViewDecimalColumn4.FieldName = "StopDepth";
            gridViewDecimalColumn4.IsAutoGenerated = true;
            gridViewDecimalColumn4.IsVisible = false;
            gridViewDecimalColumn4.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn4.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn4.MinWidth = 80;
            gridViewDecimalColumn4.Name = "StopDepth";
            gridViewDecimalColumn4.ReadOnly = true;
            gridViewDecimalColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn4.VisibleInColumnChooser = false;
            gridViewDecimalColumn4.Width = 80;
            gridViewDecimalColumn5.AllowGroup = false;
            gridViewDecimalColumn5.AllowSort = false;
            gridViewDecimalColumn5.DataType = typeof(float);
            gridViewDecimalColumn5.DecimalPlaces = 1;
            gridViewDecimalColumn5.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn5, "gridViewDecimalColumn5");
            gridViewDecimalColumn5.FieldName = "ShotDepthShown";
            gridViewDecimalColumn5.IsVisible = false;
            gridViewDecimalColumn5.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn5.MaxWidth = 80;
            gridViewDecimalColumn5.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn5.MinWidth = 80;
            gridViewDecimalColumn5.Name = "ShotDepthShown";
            gridViewDecimalColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn5.VisibleInColumnChooser = false;
            gridViewDecimalColumn5.Width = 80;
            gridViewDecimalColumn6.AllowGroup = false;
            gridViewDecimalColumn6.AllowSort = false;
            gridViewDecimalColumn6.DataType = typeof(float);
            gridViewDecimalColumn6.DecimalPlaces = 1;
            gridViewDecimalColumn6.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn6, "gridViewDecimalColumn6");
            gridViewDecimalColumn6.FieldName = "CclGrOffsetShown";
            gridViewDecimalColumn6.IsVisible = false;
            gridViewDecimalColumn6.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn6.MaxWidth = 120;
            gridViewDecimalColumn6.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn6.MinWidth = 120;
            gridViewDecimalColumn6.Name = "CclGrOffsetShown";
            gridViewDecimalColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn6.VisibleInColumnChooser = false;
            gridViewDecimalColumn6.Width = 120;
            gridViewDecimalColumn7.AllowGroup = false;
            gridViewDecimalColumn7.AllowSort = false;
            gridViewDecimalColumn7.DataType = typeof(float);
            gridViewDecimalColumn7.DecimalPlaces = 1;
            gridViewDecimalColumn7.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn7, "gridViewDecimalColumn7");
            gridViewDecimalColumn7.FieldName = "StopDepthShown";
            gridViewDecimalColumn7.IsVisible = false;
            gridViewDecimalColumn7.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn7.MaxWidth = 80;
            gridViewDecimalColumn7.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn7.MinWidth = 80;
            gridViewDecimalColumn7.Name = "StopDepthShown";
            gridViewDecimalColumn7.ReadOnly = true;
            gridViewDecimalColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn7.VisibleInColumnChooser = false;
            gridViewDecimalColumn7.Width = 80;
            gridViewTextBoxColumn6.AllowGroup = false;
            gridViewTextBoxColumn6.AllowSort = false;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn6, "gridViewTextBoxColumn6");
            gridViewTextBoxColumn6.FieldName = "Deto";
            gridViewTextBoxColumn6.IsVisible = false;
            gridViewTextBoxColumn6.MaxWidth = 100;
            gridViewTextBoxColumn6.MinWidth = 100;
            gridViewTextBoxColumn6.Name = "Deto";
            gridViewTextBoxColumn6.ReadOnly = true;
            gridViewTextBoxColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn6.VisibleInColumnChooser = false;
            gridViewTextBoxColumn6.Width = 100;
            gridViewTextBoxColumn7.AllowGroup = false;
            gridViewTextBoxColumn7.AllowSort = false;
            gridViewTextBoxColumn7.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn7, "gridViewTextBoxColumn7");
            gridViewTextBoxColumn7.FieldName = "Voltage";
            gridViewTextBoxColumn7.IsVisible = false;
            gridViewTextBoxColumn7.MinWidth = 85;
            gridViewTextBoxColumn7.Name = "Voltage";
            gridViewTextBoxColumn7.ReadOnly = true;
            gridViewTextBoxColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn7.VisibleInColumnChooser = false;
            gridViewTextBoxColumn7.Width = 85;
            gridViewDecimalColumn8.DataType = typeof(int);
            gridViewDecimalColumn8.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn8, "gridViewDecimalColumn8");
            gridViewDecimalColumn8.FieldName = "MinDeltaCurrentLimit";
            gridViewDecimalColumn8.IsAutoGenerated = true;
            gridViewDecimalColumn8.IsVisible = false;
            gridViewDecimalColumn8.Name = "MinDeltaCurrentLimit";
            gridViewDecimalColumn8.ReadOnly = true;
            gridViewDecimalColumn9.DataType = typeof(int);
            gridViewDecimalColumn9.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn9, "gridViewDecimalColumn9");
            gridViewDecimalColumn9.FieldName = "MaxDeltaCurrentLimit";
            gridViewDecimalColumn9.IsAutoGenerated = true;
            gridViewDecimalColumn9.IsVisible = false;
            gridViewDecimalColumn9.Name = "MaxDeltaCurrentLimit";
            gridViewDecimalColumn9.ReadOnly = true;
            gridViewDecimalColumn10.DataType = typeof(int);
            gridViewDecimalColumn10.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn10, "gridViewDecimalColumn10");
            gridViewDecimalColumn10.FieldName = "DefaultDeltaCurrentLimit";
            gridViewDecimalColumn10.IsAutoGenerated = true;
            gridViewDecimalColumn10.IsVisible = false;
            gridViewDecimalColumn10.Name = "DefaultDeltaCurrentLimit";
            gridViewDecimalColumn10.ReadOnly = true;
            gridViewCheckBoxColumn1.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewCheckBoxColumn1, "gridViewCheckBoxColumn1");
            gridViewCheckBoxColumn1.FieldName = "IsSkipped";
            gridViewCheckBoxColumn1.IsAutoGenerated = true;
            gridViewCheckBoxColumn1.IsVisible = false;
            gridViewCheckBoxColumn1.MinWidth = 20;
            gridViewCheckBoxColumn1.Name = "IsSkipped";
            gridViewCheckBoxColumn1.ReadOnly = true;
            gridViewDecimalColumn11.DataType = typeof(int);
            gridViewDecimalColumn11.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn11, "gridViewDecimalColumn11");
            gridViewDecimalColumn11.FieldName = "DeltaCurrentLimit";
            gridViewDecimalColumn11.IsAutoGenerated = true;
            gridViewDecimalColumn11.IsVisible = false;
            gridViewDecimalColumn11.Name = "DeltaCurrentLimit";
            gridViewComboBoxColumn31.DataType = typeof(ToolState);
            gridViewComboBoxColumn31.DisplayMember = "Description";
            gridViewComboBoxColumn31.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewComboBoxColumn31, "gridViewComboBoxColumn31");
            gridViewComboBoxColumn31.FieldName = "NodeState";
            gridViewComboBoxColumn31.IsAutoGenerated = true;
            gridViewComboBoxColumn31.IsVisible = false;
            gridViewComboBoxColumn31.Name = "NodeState";
            gridViewComboBoxColumn31.ValueMember = "Value";
            this.gridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewComboBoxColumn29,
            gridViewTextBoxColumn5,
            gridViewDecimalColumn1,
            gridViewComboBoxColumn30,
            gridViewDecimalColumn2,
            gridViewDecimalColumn3,
            gridViewDecimalColumn4,
            gridViewDecimalColumn5,
            gridViewDecimalColumn6,
            gridViewDecimalColumn7,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewDecimalColumn8,
            gridViewDecimalColumn9,
            gridViewDecimalColumn10,
            gridViewCheckBoxColumn1,
            gridViewDecimalColumn11,
            gridViewComboBoxColumn31});
            this.gridView.MasterTemplate.DataSource = this.bindingSourceView;
            this.gridView.MasterTemplate.EnableGrouping = false;
            this.gridView.MasterTemplate.EnableSorting = false;
            this.gridView.MasterTemplate.SelectionMode = Telerik.WinControls.UI.GridViewSelectionMode.FullRowSelect;
            this.gridView.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor1.PropertyName = "Type";
            this.gridView.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.gridView.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridView.Name = "grid";
            this.gridView.ShowGroupPanel = false;
            this.gridView.TabStop = false;
            this.gridView.ThemeName = "Office2010Blue";
            this.gridView.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.gridView_CellFormatting);
            this.gridView.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gridView_CellEditorInitialized);
            this.gridView.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gridView_CellEndEdit);
            this.gridView.RowsChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.gridView_RowsChanged);
            this.gridView.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gridView_CellClick);
            this.gridView.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gridView_CellValueChanged);
            this.gridView.Pasting += new Telerik.WinControls.UI.GridViewClipboardEventHandler(this.gridView_Pasting);
            // 
            // bindingSourceView
            // 
            this.bindingSourceView.DataSource = typeof(ToolString);
            // 
            // buttonFiringDuration
            // 
            resources.ApplyResources(this.buttonFiringDuration, "buttonFiringDuration");
            this.buttonFiringDuration.Name = "buttonFiringDuration";
            this.buttonFiringDuration.ThemeName = "Office2010Blue";
            this.buttonFiringDuration.Click += new System.EventHandler(this.buttonFiringDuration_Click);
            // 
            // timerWorking
            // 
            this.timerWorking.Interval = 500;
            this.timerWorking.Tick += new System.EventHandler(this.timerWorking_Tick);
            // 
            // timerStringLength
            // 
            this.timerStringLength.Interval = 250;
            this.timerStringLength.Tick += new System.EventHandler(this.timerStringLength_Tick);
            // 
            // buttonDetoSummary
            // 
            resources.ApplyResources(this.buttonDetoSummary, "buttonDetoSummary");
            this.buttonDetoSummary.ForeColor = System.Drawing.Color.Red;
            this.buttonDetoSummary.Name = "buttonDetoSummary";
            this.buttonDetoSummary.ThemeName = "Office2010Blue";
            this.buttonDetoSummary.Click += new System.EventHandler(this.buttonDetoSummary_Click);
            // 
            // labelNote
            // 
            resources.ApplyResources(this.labelNote, "labelNote");
            this.labelNote.ForeColor = System.Drawing.Color.Blue;
            this.labelNote.Name = "labelNote";
            // 
            // buttonSwitchTypes
            // 
            resources.ApplyResources(this.buttonSwitchTypes, "buttonSwitchTypes");
            this.buttonSwitchTypes.Name = "buttonSwitchTypes";
            this.buttonSwitchTypes.ThemeName = "Office2010Blue";
            this.buttonSwitchTypes.Click += new System.EventHandler(this.buttonSwitchTypes_Click);
            // 
            // textBoxWLSettings
            // 
            resources.ApplyResources(this.textBoxWLSettings, "textBoxWLSettings");
            this.textBoxWLSettings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxWLSettings.ForeColor = System.Drawing.Color.Red;
            this.textBoxWLSettings.Name = "textBoxWLSettings";
            this.textBoxWLSettings.ReadOnly = true;
            this.textBoxWLSettings.TabStop = false;
            // 
            // FormCreateToolString
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textBoxWLSettings);
            this.Controls.Add(this.buttonSwitchTypes);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.buttonDetoSummary);
            this.Controls.Add(this.buttonFiringDuration);
            this.Controls.Add(this.gridView);
            this.Controls.Add(this.checkBoxDepth);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonScan);
            this.Controls.Add(this.comboBoxCount);
            this.Controls.Add(this.labelCount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormCreateToolString";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateToolStringDialog_FormClosing);
            this.Load += new System.EventHandler(this.CreateToolStringDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFiringDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetoSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSwitchTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer Code

        private Telerik.WinControls.UI.RadLabel labelCount;
        private Telerik.WinControls.UI.RadDropDownList comboBoxCount;
        private Telerik.WinControls.UI.RadButton buttonScan;
        private Telerik.WinControls.UI.RadButton buttonSave;
        private Telerik.WinControls.UI.RadStatusStrip statusBar;
        private Telerik.WinControls.UI.RadLabelElement labelVoltage;
        private Telerik.WinControls.UI.RadLabelElement labelCurrent;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator2;
        private Telerik.WinControls.UI.RadProgressBarElement progressBar;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private Telerik.WinControls.UI.RadLabelElement labelMaxCurrent;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator4;
        private Telerik.WinControls.UI.RadCheckBox checkBoxDepth;
        private System.Windows.Forms.BindingSource bindingSourceView;
        private Telerik.WinControls.UI.RadGridView gridView;
        private Telerik.WinControls.UI.RadLabelElement labelStatus;
        private Telerik.WinControls.UI.RadLabelElement labelDeltaCurrent;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource1;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource2;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource3;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource4;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource5;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource6;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource7;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource8;
        private Telerik.WinControls.Themes.Office2010BlueTheme officeBlue;
        private System.Windows.Forms.Timer timerWorking;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource9;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource10;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource11;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource12;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource13;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource14;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource15;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource16;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource17;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource18;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource19;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource20;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource21;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource22;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource23;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource24;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource25;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource26;
        private System.Windows.Forms.Timer timerStringLength;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource27;
        private Telerik.WinControls.UI.Data.EnumBinder enumBindingSource28;
        private Telerik.WinControls.UI.RadButton buttonFiringDuration;
        private Telerik.WinControls.UI.RadButton buttonDetoSummary;
        private System.Windows.Forms.Label labelNote;
        private Telerik.WinControls.UI.RadButton buttonSwitchTypes;
        private System.Windows.Forms.RichTextBox textBoxWLSettings;
    }
}
