/*
 * Shows a fixed legend: a group box holding a tree view whose eleven top-level nodes each pair an
 * icon from the image list with a state label and, for most, a tooltip. The constructor builds the
 * designer layout first and then overwrites node texts with localized strings, finding nodes by
 * their Name keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GunControl
{
public class LegendControl : UserControl
{
	 /// <summary>
	 /// Nodes pick icons by position in this list, not by key name, so reordering the images in the
	 /// resource stream changes which icon each state shows.
	 /// </summary>
	 private System.Windows.Forms.ImageList 
	  imageList;
	 private Telerik.WinControls.UI.RadGroupBox 
	  groupBox;
	 private System.Windows.Forms.TreeView 
	  treeView;
	 private System.ComponentModel.IContainer 
	  components = null;

	 public LegendControl()
	{
	 InitializeComponent();
	 // Must run after InitializeComponent, because it looks up nodes that the designer code
	 // creates.
	 LocalizeText();
	}

	 private void LocalizeText()
	{
	 // Any exception, such as a key that is not found so the indexer yields null, ends the method
	 // at that point. That node and every later one keep their designer text.
	 try
	{
	 // Nodes are looked up by their Name keys, so renaming a node in InitializeComponent must be
	 // matched here.
	 groupBox.Text = Strings2.Legend_ToolLegend;
	 treeView.Nodes["PowerOff"].Text = Strings2.Legend_PowerOff;
	 treeView.Nodes["PowerOff"].ToolTipText = Strings2.Legend_PowerOffToolTip;
	 treeView.Nodes["Queried"].Text = Strings2.Legend_Queried;
	 treeView.Nodes["Queried"].ToolTipText = Strings2.Legend_QueriedToolTip;
	 treeView.Nodes["SwitchOK"].Text = Strings2.Legend_SwitchOk;
	 treeView.Nodes["SwitchOK"].ToolTipText = Strings2.Legend_SwitchOKToolTip;
	 treeView.Nodes["Hibernated"].Text = Strings2.Legend_Hibernated;
	 treeView.Nodes["Hibernated"].ToolTipText = Strings2.Legend_HibernatedToolTip;
	 treeView.Nodes["Armed"].Text = Strings2.Legend_Armed;
	 treeView.Nodes["Armed"].ToolTipText = Strings2.Legend_ArmedToolTip;
	 treeView.Nodes["Fired"].Text = Strings2.Legend_Fired;
	 treeView.Nodes["Fired"].ToolTipText = Strings2.Legend_FiredToolTip;
	 treeView.Nodes["NotFired"].Text = Strings2.Legend_NotFired;
	 treeView.Nodes["NotFired"].ToolTipText = Strings2.Legend_NotFiredToolTip;
	 treeView.Nodes["PlugSkipped"].Text = Strings2.Legend_PlugSkipped;
	 treeView.Nodes["PlugSkipped"].ToolTipText = Strings2.Legend_SkippedToolTip;
	 treeView.Nodes["PlugSet"].Text = Strings2.Legend_PlugSet;
	 treeView.Nodes["PlugSet"].ToolTipText = Strings2.Legend_PlugSetToolTip;
	 treeView.Nodes["SuspectedDetoOpen"].Text = Strings2.Legend_SuspectedDetoOpen;
	 treeView.Nodes["DetoOpenShort"].Text = Strings2.Legend_DetoOpenShort;
}
		catch
{
}
}

	 /// <summary>
	 /// Writes each image as LegendImage plus its index, with the .bmp extension, overwriting
	 /// earlier exports in the folder.
	 /// </summary>
	 private void SaveImages(string folderPath)
{
	 // An empty image list writes no files.
	 for (int imageIndex = 0; imageIndex < this.imageList.Images.Count; imageIndex++)
	 {
	 System.Drawing.Image bmp = this.imageList.Images[imageIndex];

	 bmp.Save(System.IO.Path.Combine(folderPath, "LegendImage" + imageIndex + ".bmp"));
	}
}

	 protected override void Dispose(bool disposing)
	{
	 // The image list was created inside components, so disposing the container also releases it.
	 // The tree view and group box are released by base.Dispose as child controls.
	 if (disposing && components != null)
	{
	 components.Dispose();
	}

	 base.Dispose(disposing);
	}

	 private void InitializeComponent()
	{
	 this.components = new System.ComponentModel.Container();
	 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendControl));
	 System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Power Off", 0, 0);
	 System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Queried", 1, 1);
	 System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Switch OK", 7, 7);
	 System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Hibernated", 3, 3);
	 System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Armed", 4, 4);
	 System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Fired", 6, 6);
	 System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Not Fired", 2, 2);
	 System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Plug Skipped", 10, 10);
	 System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Plug Set", 11, 11);
	 System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Suspected Deto Open", 12, 12);
	 System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Deto Open/Short", 13, 13);
	 this.imageList = new System.Windows.Forms.ImageList(this.components);
	 this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
	 this.treeView = new System.Windows.Forms.TreeView();
	 ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
	 this.groupBox.SuspendLayout();
	 this.SuspendLayout();
	 // 
	 // imageList
	 // 
	 this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
	 this.imageList.TransparentColor = System.Drawing.Color.Transparent;
	 this.imageList.Images.SetKeyName(0, "pwroff.bmp");
	 this.imageList.Images.SetKeyName(1, "pwrup.bmp");
	 this.imageList.Images.SetKeyName(2, "gunrun.bmp");
	 this.imageList.Images.SetKeyName(3, "gunhib.bmp");
	 this.imageList.Images.SetKeyName(4, "gunarm.bmp");
	 this.imageList.Images.SetKeyName(5, "gunfire.bmp");
	 this.imageList.Images.SetKeyName(6, "gunsht.bmp");
	 this.imageList.Images.SetKeyName(7, "gunok.bmp");
	 this.imageList.Images.SetKeyName(8, "wlccl.bmp");
	 this.imageList.Images.SetKeyName(9, "gunskp.bmp");
	 this.imageList.Images.SetKeyName(10, "plugskp.bmp");
	 this.imageList.Images.SetKeyName(11, "plugsht.bmp");
	 this.imageList.Images.SetKeyName(12, "DetoCircle.bmp");
	 this.imageList.Images.SetKeyName(13, "DetoX.bmp");
	 // 
	 // groupBox
	 // 
	 this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
	 this.groupBox.Controls.Add(this.treeView);
	 this.groupBox.Font = new System.Drawing.Font("Segoe UI", 12F);
	 this.groupBox.HeaderText = "Tool Legend";
	 this.groupBox.Location = new System.Drawing.Point(5, 5);
	 this.groupBox.Name = "groupBox";
	 this.groupBox.Padding = new System.Windows.Forms.Padding(2, 21, 2, 2);
	 this.groupBox.Size = new System.Drawing.Size(210, 269);
	 this.groupBox.TabIndex = 0;
	 this.groupBox.Text = "Tool Legend";
	 // 
	 // treeView
	 // 
	 this.treeView.ImageIndex = 0;
	 this.treeView.ImageList = this.imageList;
	 this.treeView.Location = new System.Drawing.Point(10, 30);
	 this.treeView.Margin = new System.Windows.Forms.Padding(0);
	 this.treeView.Name = "treeView";
	 treeNode1.ImageIndex = 0;
	 treeNode1.Name = "PowerOff";
	 treeNode1.SelectedImageIndex = 0;
	 treeNode1.Text = "Power Off";
	 treeNode1.ToolTipText = "No Power to Gun";
	 treeNode2.ImageIndex = 1;
	 treeNode2.Name = "Queried";
	 treeNode2.SelectedImageIndex = 1;
	 treeNode2.Text = "Queried";
	 treeNode3.ImageIndex = 7;
	 treeNode3.Name = "SwitchOK";
	 treeNode3.SelectedImageIndex = 7;
	 treeNode3.Text = "Switch OK";
	 treeNode4.ImageIndex = 3;
	 treeNode4.Name = "Hibernated";
	 treeNode4.SelectedImageIndex = 3;
	 treeNode4.Text = "Hibernated";
	 treeNode4.ToolTipText = "Switch Hibernated, Power to next switch";
	 treeNode5.ImageIndex = 4;
	 treeNode5.Name = "Armed";
	 treeNode5.SelectedImageIndex = 4;
	 treeNode5.Text = "Armed";
	 treeNode5.ToolTipText = "Switch Armed";
	 treeNode6.ImageIndex = 6;
	 treeNode6.Name = "Fired";
	 treeNode6.SelectedImageIndex = 6;
	 treeNode6.Text = "Fired";
	 treeNode6.ToolTipText = "Switch has been previously fired";
	 treeNode7.ImageIndex = 2;
	 treeNode7.Name = "NotFired";
	 treeNode7.SelectedImageIndex = 2;
	 treeNode7.Text = "Not Fired";
	 treeNode7.ToolTipText = "Switch Active";
	 treeNode8.ImageIndex = 10;
	 treeNode8.Name = "PlugSkipped";
	 treeNode8.SelectedImageIndex = 10;
	 treeNode8.Text = "Plug Skipped";
	 treeNode8.ToolTipText = "Switch has been previously Skipped";
	 treeNode9.ImageIndex = 11;
	 treeNode9.Name = "PlugSet";
	 treeNode9.SelectedImageIndex = 11;
	 treeNode9.Text = "Plug Set";
	 treeNode9.ToolTipText = "Plug has been previously fired";
	 treeNode10.ImageIndex = 12;
	 treeNode10.Name = "SuspectedDetoOpen";
	 treeNode10.SelectedImageIndex = 12;
	 treeNode10.Text = "Suspected Deto Open";
	 treeNode11.ImageIndex = 13;
	 treeNode11.Name = "DetoOpenShort";
	 treeNode11.SelectedImageIndex = 13;
	 treeNode11.Text = "Deto Open/Short";
	 this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11});
	 this.treeView.RightToLeftLayout = true;
	 this.treeView.SelectedImageIndex = 0;
	 this.treeView.ShowNodeToolTips = true;
	 this.treeView.ShowRootLines = false;
	 this.treeView.Size = new System.Drawing.Size(191, 230);
	 this.treeView.TabIndex = 2;
	 // 
	 // ControlLegend
	 // 
	 this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
	 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	 this.Controls.Add(this.groupBox);
	 this.Font = new System.Drawing.Font("Segoe UI", 9F);
	 this.Margin = new System.Windows.Forms.Padding(0);
	 this.Name = "ControlLegend";
	 this.Size = new System.Drawing.Size(216, 273);
	 ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
	 this.groupBox.ResumeLayout(false);
	 this.ResumeLayout(false);

}
}
}
