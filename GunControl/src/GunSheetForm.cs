/*
 * Lets the operator export the grid handed to the constructor as a PDF or Excel file, using either
 * the default logo or a custom logo file. On load the saved logo path picks which radio button
 * starts checked, and on close the text box contents are written back to the application settings.
 * Both export handlers follow one path: check the logo choice, ask for a target file, pass the
 * path, grid and logo to the exporter, then report success or the returned error message.
 */
using System;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    public partial class GunSheetForm : RadForm
    {
        /// <summary>
        /// Holds the caller's grid by reference, so an export writes the grid's state at the moment
        /// the button is clicked.
        /// </summary>
        private RadGridView radGridView;

        public GunSheetForm(RadGridView gridView)
        {
            InitializeComponent();
            this.radGridView = gridView;
        }

        /// <summary>
        /// False only when Custom is checked and the path box is empty; whether the file exists is
        /// not checked here.
        /// </summary>
        private bool IsSaveAllowed => !radioButtonCustom.IsChecked || textBoxLogo.Text != string.Empty;

        #region Event Handlers
        private void FormGunSheet_Load(object sender, EventArgs e)
        {
            BackColor = Program.FormBackColor;
            // A null setting becomes an empty string so the comparison on the next line works.
            textBoxLogo.Text = Program.ControlFire.AppSettings.Data.LogoFilePath ?? string.Empty;
            // An empty path selects Default; any stored path selects Custom.
            radioButtonDefault.IsChecked = textBoxLogo.Text == string.Empty;
            radioButtonCustom.IsChecked = !radioButtonDefault.IsChecked;
        }

        private void FormGunSheet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the box text even when Default is checked, so a leftover path makes Custom
            // start checked next time.
            Program.ControlFire.AppSettings.Data.LogoFilePath = textBoxLogo.Text;
            Logger.ShowOperator("Gun Sheet > Close");
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // This starts in the active string's job folder, while the save dialogs start in
                // the job folder from settings.
                openFileDialog.InitialDirectory = Program.ControlFire.ActiveString.JobFolderPath;
                openFileDialog.Title = Strings2.Common_Open;
                // The path changes only on OK; cancelling keeps the previous text.
                if (openFileDialog.ShowDialog() == DialogResult.OK) textBoxLogo.Text = openFileDialog.FileName;
            }
        }

        private void buttonPDF_Click(object sender, EventArgs e)
        {
            if (IsSaveAllowed)
            {
                Logger.WriteOperator("Gun Sheet > Save as PDF");
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.InitialDirectory = Program.ControlFire.AppSettings.Data.JobFolderPath;
                    saveFileDialog.FileName = Program.ControlFire.ActiveString.Name;
                    saveFileDialog.Filter = "Adobe PDF Files|*.pdf";
                    saveFileDialog.Title = Strings2.Verify_SaveAsPDF;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // With Default checked, an empty string is passed whatever the text box
                        // holds.
                        string logoFilePath = radioButtonCustom.IsChecked ? textBoxLogo.Text : string.Empty;
                        // Success comes back as the return value, and the reason for a failure
                        // through errorMessage.
                        if (SpreadsheetExporter.ExportPdf(saveFileDialog.FileName, radGridView, logoFilePath, out string errorMessage))
                        {
                            string message = StringHelper.Format("{0} {1}.", Strings2.Verify_GunSheetSavedToFile, saveFileDialog.FileName);
                            Logger.ShowOperator(message);
                            Dialog.ShowInfo(message);
                        }
                        else
                        {
                            Dialog.ShowError(StringHelper.Format("{0} {1}", Strings2.Verify_CannotSaveGunSheet, errorMessage));
                        }
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            else
            {
                // Reached when Custom is checked but no logo path has been entered.
                Dialog.ShowError(Strings2.Misc_InvalidParameter);
            }
        }

        private void buttonExcel_Click(object sender, EventArgs e)
        {
            if (IsSaveAllowed)
            {
                Logger.WriteOperator("Gun Sheet > Save as Excel");
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.InitialDirectory = Program.ControlFire.AppSettings.Data.JobFolderPath;
                    saveFileDialog.FileName = Program.ControlFire.ActiveString.Name;
                    saveFileDialog.Filter = "Excel Workbook|*.xlsx";
                    saveFileDialog.Title = Strings2.Verify_SaveAsExcel;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        string logoFilePath = radioButtonCustom.IsChecked ? textBoxLogo.Text : string.Empty;
                        // Same steps as the PDF export, but the exporter writes an .xlsx workbook.
                        if (SpreadsheetExporter.ExportXlsx(saveFileDialog.FileName, radGridView, logoFilePath, out string errorMessage))
                        {
                            string message = StringHelper.Format("{0} {1}.", Strings2.Verify_GunSheetSavedToFile, saveFileDialog.FileName);
                            Logger.ShowOperator(message);
                            Dialog.ShowInfo(message);
                        }
                        else
                        {
                            Dialog.ShowError(StringHelper.Format("{0} {1}", Strings2.Verify_CannotSaveGunSheet, errorMessage));
                        }
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            else
            {
                Dialog.ShowError(Strings2.Misc_InvalidParameter);
            }
        }

        /// <summary>
        /// Both radio buttons raise this handler, so the logo group's enabled state follows Custom
        /// after every toggle.
        /// </summary>
        private void radioButtonLogo_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            groupBox.Enabled = radioButtonCustom.IsChecked;
            if (radioButtonCustom.IsChecked) buttonBrowse.Focus();
        }
        #endregion
    }
}
