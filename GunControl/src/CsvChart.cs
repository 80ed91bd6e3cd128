/*
 * Loads a V/I CSV recording into a chart whose time axis spans at least 12 seconds and whose volts
 * and amps axes are symmetric about zero. LoadFile defers the reading to the base chart, then
 * adjusts the scales. OnOpenClicked lets the user pick a file from the active string's folder, or
 * from a VIPlots folder when no string file is open, and then loads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GunControl
{
 public class CsvChart : ControlChartBase
	{
	 public CsvChart()
	{
	 OpenPictureVisible = true;
	}

	 public override void LoadFile(string filePath,
	  string title)
	{
	 base.LoadFile(filePath, title);

	 // A shorter recording is stretched to 12 seconds: a 5 s span keeps its Minimum and gets
	 // Maximum = Minimum + 12 s.
	 if ((TimeAxis.Maximum - TimeAxis.Minimum).TotalSeconds < 12) 
	  TimeAxis.Maximum = TimeAxis.Minimum.AddSeconds(12);

	 OnScaleChanged();
	}

	 /// <summary>
	 /// Each axis runs from minus its maximum to its maximum, so a maximum of 50 gives -50 to 50
	 /// and zero sits mid-chart.
	 /// </summary>
	 public override void OnScaleChanged()
	{
	 ((Telerik.WinControls.UI.NumericalAxis)VoltsAxis).Minimum = -((Telerik.WinControls.UI.NumericalAxis)VoltsAxis).Maximum;
	 ((Telerik.WinControls.UI.NumericalAxis)AmpsAxis).Minimum = -((Telerik.WinControls.UI.NumericalAxis)AmpsAxis).Maximum;
	}

	 public override void OnOpenClicked(object sender,
	  EventArgs e)
	{
	 try
	{
	 using (OpenFileDialog openFileDialog = new OpenFileDialog())
{
	 string filter;
	 string initialDirectory;
	 string gSIFilePath = Program.ControlFire.ActiveString.GSIFilePath;
	 if (string.IsNullOrEmpty(gSIFilePath))
{
	 initialDirectory = System.IO.Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, "VIPlots");
	 filter = "*.csv";
}
else
{
	 initialDirectory = System.IO.Path.GetDirectoryName(gSIFilePath);
	 // With a string open, only CSV files whose names start with the string's name and an
	 // underscore, in the shape of this wildcard pattern, are listed.
	 filter = Program.ControlFire.ActiveString.Name + "_*-*-*_*-*-*.csv";
};

	 openFileDialog.InitialDirectory = initialDirectory; 
	 openFileDialog.DefaultExt = "csv";
	 openFileDialog.Title = Strings2.Common_Open;
	 openFileDialog.Filter = "CSV (Comma Delimited)|" + filter;

	 if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
	 // The file name without extension becomes the chart title, and ChartChanged is raised only
	 // after a file was picked.
	 LoadFile(openFileDialog.FileName, System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName));

	 if (ChartChanged != null)
	 ChartChanged(this, EventArgs.Empty);
};
};
}//using (OpenFileDialog openFileDialog = new OpenFileDialog())
		catch
{
};
}
}
}
