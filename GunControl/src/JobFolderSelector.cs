/*
 * Shows the subfolders of the data root as jobs in a drop-down and reports which one is chosen.
 * The list is rebuilt when the control loads and on every click of the box. Picking an entry
 * clears the active string, stores the full path in the settings, shows that path as a tooltip and
 * raises JobFolderChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GunControl
{
public class JobFolderSelector : UserControl
{
	 private Telerik.WinControls.UI.RadDropDownList 
	  comboBox;
	 private ToolTip 
	  toolTip;

	 /// <summary>
	 /// Raised after a selection has stored its path in the settings; it is not raised while
	 /// RefreshFolders rebuilds the list.
	 /// </summary>
	 public event EventHandler<EventArgs>
	  JobFolderChanged = null;
	 private System.ComponentModel.IContainer 
	  components = null;

	 public JobFolderSelector()
{
	 InitializeComponent();
}

	 private void OnControlLoad(object sender,
	  EventArgs e)
{
	 RefreshFolders();
}

	 /// <summary>
	 /// Matches on the last name segment only, so a folder with the same name under any parent
	 /// selects the same entry. A missing folder or any exception leaves the selection as it was.
	 /// </summary>
	 public void SelectFolder(string folderPath)
{
	 try
{
	 System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(folderPath);

	 if (dirInfo.Exists)
{
	 foreach (Telerik.WinControls.UI.RadListDataItem item in comboBox.Items)
{
	 if (item.Text == dirInfo.Name)
{
	 comboBox.SelectedItem = item;
	 break;
}
};
}
}
		catch
{
}
}

	 /// <summary>
	 /// Returns an empty string when nothing is selected, because the null SelectedItem throws and
	 /// the exception is swallowed.
	 /// </summary>
	 public string GetSelectedFolderPath()
{
	 string str = "";
	 try
{
	 str = System.IO.Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, comboBox.SelectedItem.Text);
}
		catch
{
}

	 return str;
}

	 private void OnComboBoxClick(object sender,
	  EventArgs e)
{
	 RefreshFolders();
}

	 public void RefreshFolders()
{
	 // Rebuilding the list reselects the shown job, which is no change of job, so the selection
	 // handler is detached meanwhile.
	 comboBox.SelectedIndexChanged -= OnSelectedIndexChanged;
	 try
{
	 System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(Talvevex.CFSoftware.FileManager.TitanDataPath);

	 if (dirInfo.Exists)
{
	 string currentText = comboBox.Text;
	 comboBox.Items.Clear();

	 System.IO.DirectoryInfo[] subDirs =
	  dirInfo.GetDirectories();

	 foreach (System.IO.DirectoryInfo subDir in subDirs)
	 {
	 // These two folder names are skipped so they never show up as jobs.
	 if (subDir.Name != "VIPlots" && subDir.Name != "USBDriverFiles")
	{
	 comboBox.Items.Add(subDir.Name);

	 // Puts the previously shown name back if that folder still exists, so the rebuild keeps the
	 // user's choice.
	 if (currentText == subDir.Name)
	  comboBox.Text = currentText;
	};
};
};
}
		catch
{
}
	 // This sits outside the try, so the handler is attached again even when the rebuild throws.
	 comboBox.SelectedIndexChanged += OnSelectedIndexChanged;
}

	 private void OnSelectedIndexChanged(object sender,
	  Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
{
	 // A position of -1 means the selection was cleared, and that is not reported as a change of
	 // job.
	 if (e.Position != -1)
{
	 string jobName = comboBox.Items[e.Position].Text;

	 Program.ControlFire.ActiveString.Clear();

	 string strFullPath = System.IO.Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, jobName);

	 Program.ControlFire.AppSettings.Data.JobFolderPath = strFullPath;

	 toolTip.SetToolTip(comboBox, strFullPath);

	 if (JobFolderChanged != null)
	 JobFolderChanged(this, EventArgs.Empty);
};
}

	 private void OnPopupOpening(object sender,
	  System.ComponentModel.CancelEventArgs e)
{
	 int maxWidth = 0;
	 Telerik.WinControls.UI.RadDropDownListElement dropDown = sender as Telerik.WinControls.UI.RadDropDownListElement;

	 //calculate item with maximum width
	 for (int i = 0; i < dropDown.Items.Count; i++)
	 {
	 // Finds the widest entry. Below, the scrollbar width is added when the items overflow the
	 // drop-down height, 40 pixels are added, and the box width is the minimum; for example, a
	 // widest entry of 120 with no scrollbar gives 160, so the popup stays at 165.
	 maxWidth = Math.Max(maxWidth,
	  TextRenderer.MeasureText(dropDown.Items[i].Text, dropDown.Font).Width);
	}

	 //if any portion of dropDown is outside the screen the scrollbar must be taken into account
	 if (dropDown.Items.Count * (dropDown.ItemHeight - 1) > dropDown.DropDownHeight)
	 maxWidth += dropDown.ListElement.VScrollBar.Size.Width;

	 //set dropDown width
	 dropDown.Popup.Width = Math.Max(maxWidth + 40, comboBox.Size.Width);
	 dropDown.EditableElement.TextAlignment = ContentAlignment.MiddleLeft;
	 dropDown.EditableElement.TextBox.TextAlign = HorizontalAlignment.Left;
}

	 protected override void Dispose(bool disposing)
{
	 if (disposing && components != null)
{
	 // Detaches the popup handler that InitializeComponent attached.
	 comboBox.PopupOpening -= OnPopupOpening;
	 components.Dispose();
}

	 base.Dispose(disposing);
}

	 private void InitializeComponent()
{
	 this.components = new System.ComponentModel.Container();
	 this.comboBox = new Telerik.WinControls.UI.RadDropDownList();
	 this.toolTip = new ToolTip(this.components);
	 ((System.ComponentModel.ISupportInitialize)(this.comboBox)).BeginInit();
	 this.SuspendLayout();

	 this.comboBox.AutoCompleteDisplayMember = null;
	 this.comboBox.AutoCompleteValueMember = null;
	 this.comboBox.DefaultItemsCountInDropDown = 12;
	 this.comboBox.Dock = DockStyle.Fill;
	 this.comboBox.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.RightBottom;
	 this.comboBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
	 this.comboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	 this.comboBox.Location = new System.Drawing.Point(0, 0);
	 this.comboBox.Name = "comboBox";
	 this.comboBox.Size = new System.Drawing.Size(165, 27);
	 this.comboBox.TabIndex = 1;
	 this.comboBox.ThemeName = "Office2010Blue";
	 this.comboBox.PopupOpening += OnPopupOpening;
	 this.comboBox.SelectedIndexChanged += OnSelectedIndexChanged;
	 this.comboBox.Click += OnComboBoxClick;
	 ((Telerik.WinControls.UI.RadDropDownListElement)(this.comboBox.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
	 ((Telerik.WinControls.UI.RadDropDownListElement)(this.comboBox.GetChildAt(0))).Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

	 this.toolTip.AutomaticDelay = 1500;
	 this.toolTip.AutoPopDelay = 10000;
	 this.toolTip.InitialDelay = 1500;
	 this.toolTip.ReshowDelay = 300;

	 this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	 this.Controls.Add(this.comboBox);
	 this.Name = "ControlJobFolderSelector";
	 this.Size = new System.Drawing.Size(165, 27);
	 this.Load += OnControlLoad;
	 ((System.ComponentModel.ISupportInitialize)(this.comboBox)).EndInit();
	 this.ResumeLayout(false);
	 this.PerformLayout();
}
}
}
