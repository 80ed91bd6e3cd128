/*
 * Builds a one-sheet workbook from a grid view and writes it to a file as XLSX or PDF. Both export
 * methods build through CreateWorkbook and differ only in the format provider they use. They
 * report failure through a bool and the exception message instead of throwing. Before building,
 * each export sets the process to DPI-unaware and ignores a missing shcore.dll. The sheet has a
 * logo at the top, then lines of job and well details read from Program.ControlFire, then a
 * bordered table of the grid's kept columns and all its rows, with the column widths auto-fitted
 * at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.WinControls.UI;
using Talvevex.Communication;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System.Drawing.Imaging;

namespace GunControl
{
    public static class SpreadsheetExporter
    {
        /// <summary>
        /// Native call into shcore.dll; its integer result is ignored by both callers.
        /// </summary>
        [DllImport("shcore.dll")]
        static extern int SetProcessDpiAwareness(DpiAwareness value);

        /// <summary>
        /// The values match the Windows PROCESS_DPI_AWARENESS constants passed to
        /// SetProcessDpiAwareness.
        /// </summary>
        private enum DpiAwareness : int
        {
            Unaware = 0,
            SystemAware = 1,
            PerMonitorAware = 2
        }

        public static bool ExportXlsx(string outputPath, RadGridView gridView, string titanLogoPath, out string strError)
        {
            strError = "";
            bool IsValid = true;

            try
            {
                // Only a missing library is ignored here; any other exception from the call
                // reaches the outer catch, and the export returns false.
                try { SetProcessDpiAwareness(DpiAwareness.Unaware); } catch (DllNotFoundException) { }

                using (Workbook workbook = CreateWorkbook(gridView, titanLogoPath))
                {
                    // The workbook is built before the file is opened, so a failure while building
                    // leaves any existing file untouched. FileMode.Create then creates or
                    // truncates the target.
                    using (FileStream fileStream = new FileStream(outputPath, FileMode.Create))
                    {
                        XlsxFormatProvider xlsxFormatProvider = new XlsxFormatProvider();
                        xlsxFormatProvider.Export(workbook, fileStream);
                    }
                }
            }
            catch (Exception ex)
            {
                // If Export throws after the stream is opened, the created or truncated file
                // remains on disk.
                IsValid = false;
                strError = ex.Message;
            }

            return IsValid;
        }

        public static bool ExportPdf(string outputPath, RadGridView gridView, string titanLogoPath, out string strError)
        {
            strError = "";
            bool IsValid = true;

            try
            {
                // Same sequence as ExportXlsx; only the provider that writes the stream differs.
                try { SetProcessDpiAwareness(DpiAwareness.Unaware); } catch (DllNotFoundException) { }

                using (Workbook workbook = CreateWorkbook(gridView, titanLogoPath))
                {
                    using (FileStream fileStream = new FileStream(outputPath, FileMode.Create))
                    {
                        PdfFormatProvider pdfFormatProvider = new PdfFormatProvider();
                        pdfFormatProvider.Export(workbook, fileStream);
                    }
                }
            }
            catch (Exception ex)
            {
                IsValid = false;
                strError = ex.Message;
            }

            return IsValid;
        }

        /// <summary>
        /// Row layout: the logo sits at the top-left, detail lines fill rows 3 to 13, a position
        /// legend is on row 15, table headers are on row 17 and grid rows start at row 18. Every
        /// detail line is one cell merged across columns 0 to 8.
        /// </summary>
        private static Workbook CreateWorkbook(RadGridView gridView, string titanLogoPath = "")
        {  
            Workbook workbook = new Workbook();

            //Styles
            RadHorizontalAlignment radHorizontalAlignmentCell = RadHorizontalAlignment.Left;
            RadHorizontalAlignment radHorizontalAlignmentTable = RadHorizontalAlignment.Center;

            //Create
            Worksheet worksheet = workbook.Worksheets.Add();
            worksheet.Name = "Ridgeline Gun Sheet";

            //Add logo
            insertImage(worksheet, titanLogoPath);

            //Job File options
            string jobFileString = Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + ".gsi");
            string text = string.Format("{0}: {1}", Strings2.GunSheet_ToolString, jobFileString);
            // The indexer takes from-row, from-column, to-row, to-column, so this is row 3,
            // columns 0 through 8. Row 3 leaves room for the logo, which is two default rows tall.
            var cellRange = worksheet.Cells[3, 0, 3, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);          
            cellRange.Merge();
            cellRange.SetValue(text);

            // This changes the calling thread's culture and keeps it after the method returns; it
            // also makes later cell.Value.ToString calls write doubles with a dot.
            System.Threading.Thread.CurrentThread.CurrentCulture = StringHelper.InvariantCulture;

            // Under the invariant culture, the short date is written as month/day/four-digit year.
            string date = DateTime.Now.ToShortDateString();
            string time = DateTime.Now.ToString("HH:mm:ss", StringHelper.InvariantCulture);

            text = string.Format("{0}: {1} : {2}", Strings2.Date, date, time);
            cellRange = worksheet.Cells[4, 0, 4, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(text);

            //Service
            cellRange = worksheet.Cells[5, 0, 5, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_Service, Program.ControlFire.ActiveString.WellHeaderInfo.Service));

            //Service Provider
            cellRange = worksheet.Cells[6, 0, 6, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_ServiceCompany, Program.ControlFire.ActiveString.WellHeaderInfo.ServiceCompany));

            //Operator
            cellRange = worksheet.Cells[7, 0, 7, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_OperatingCompany, Program.ControlFire.ActiveString.WellHeaderInfo.OperatingCompany));

            //Well
            cellRange = worksheet.Cells[8, 0, 8, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_Well, Program.ControlFire.ActiveString.WellHeaderInfo.Well));

            //Field
            cellRange = worksheet.Cells[9, 0, 9, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_Field, Program.ControlFire.ActiveString.WellHeaderInfo.Field));

            //County
            cellRange = worksheet.Cells[10, 0, 10, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_County, Program.ControlFire.ActiveString.WellHeaderInfo.County));

            //State
            cellRange = worksheet.Cells[11, 0, 11, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_State, Program.ControlFire.ActiveString.WellHeaderInfo.State));

            //API Number
            cellRange = worksheet.Cells[12, 0, 12, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue("API#:" + Program.ControlFire.ActiveString.WellHeaderInfo.ApiNumber);

            //Depth Unit
            cellRange = worksheet.Cells[13, 0, 13, 8];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            // The depth unit comes from the application settings, not from the active string.
            cellRange.SetValue(string.Format("{0}: {1}", Strings2.GunSheet_DepthUnitOfMeasurement, Program.ControlFire.AppSettings.Data.DepthUnit));

            //Tool String
            text = Strings2.Create_Position + ": P=Plug, S=Safety Sub/Switch, RM and R=Release Tool";
            // This legend spans columns 0 to 10, two columns wider than the detail lines.
            cellRange = worksheet.Cells[15, 0, 15, 10];
            cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
            cellRange.Merge();
            cellRange.SetValue(text);

            //Table Header
            CellBorder cellBorderThick = new CellBorder(CellBorderStyle.Medium, new ThemableColor(System.Windows.Media.Colors.Black));
            CellBorder cellBorderNonThick = new CellBorder(CellBorderStyle.None, new ThemableColor(System.Windows.Media.Colors.Black));

            // The first four borders get the medium black line and the remaining four get none.
            CellBorders border = new CellBorders(cellBorderThick, cellBorderThick, cellBorderThick, cellBorderThick,
                                                cellBorderNonThick, cellBorderNonThick, cellBorderNonThick, cellBorderNonThick);

            // Counts only headers actually written, so kept columns are packed without gaps. For
            // example, grid columns A, Revision, B land in sheet columns 0 and 1.
            int numColumn = 0;
            foreach (var column in gridView.Columns)
            {
                string columnName = column.HeaderText;

                // A column is skipped if its header text is empty or its internal name is
                // excluded.
                if (!string.IsNullOrEmpty(columnName) && checkIfShouldBeVisibleOnGunSheet(column.Name))
                {
                    cellRange = worksheet.Cells[new CellIndex(17, numColumn)];
                    cellRange.SetHorizontalAlignment(radHorizontalAlignmentTable);
                    cellRange.SetValue(columnName);
                    cellRange.SetBorders(border);

                    numColumn++;
                }
            }

            //Table Rows
            int numRow = 18;
            // Data cells take the same filter as the headers, so each row stays in line with them.
            foreach (var row in gridView.Rows)
            {
                // Restarts at 0 for each row, so data cells line up with the packed header
                // columns.
                numColumn = 0;
                foreach (var cell in row.Cells)
                {
                    if(!string.IsNullOrEmpty(cell.ColumnInfo.HeaderText) && checkIfShouldBeVisibleOnGunSheet(cell.ColumnInfo.Name))
                    {
                        cellRange = worksheet.Cells[new CellIndex(numRow, numColumn)];

                        // A null value leaves the cell blank, but it still gets borders and takes
                        // a column, so later cells stay aligned.
                        if (cell.Value != null)
                        {
                            string value = cell.Value.ToString();
                            cellRange.SetValue(value);
                        }

                        cellRange.SetHorizontalAlignment(radHorizontalAlignmentCell);
                        cellRange.SetBorders(border);

                        numColumn++;
                    }
                }

                numRow++;
            }

            //AutoFit
            CellRange usedCellRange = worksheet.UsedCellRange;
            worksheet.Columns[usedCellRange].AutoFitWidth();

            return workbook;
        }

        /// <summary>
        /// Any failure while loading or placing the logo is swallowed, and the workbook is produced
        /// without it.
        /// </summary>
        private static void insertImage(Worksheet ws, string titanLogoPath)
        {
            try
            {
                // Anchored at cell (0,0) with no offset.
                FloatingImage image = new FloatingImage(ws, new CellIndex(0, 0), 0, 0);
                
                Bitmap bmp;
                // An empty path uses the embedded resource. Otherwise the file is copied into a
                // new Bitmap so the loaded Image can be disposed at once.
                if (string.IsNullOrEmpty(titanLogoPath))
                    bmp = ImageResources.talvevex_titan_logo;
                else
                    using (Image logo = Image.FromFile(titanLogoPath))
                        bmp = new Bitmap(logo);
                
                //load the memorystream to the imagesource 
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The bitmap is encoded as JPEG into memory and passed to the image source
                    // with the matching extension.
                    bmp.Save(memoryStream, ImageFormat.Jpeg);
                    image.ImageSource = new ImageSource(memoryStream, "jpg");
                }

                // The width follows from the height to keep proportions. For example, a 200×100
                // bitmap gives a ratio of 0.5, and with a default row height of 20, the logo is 40
                // high and 80 wide.
                double aspectRatio = ((double)bmp.Height) / ((double)bmp.Width);
                double height = 2 * (ws.DefaultRowHeight.Value);
                image.Height = height;
                image.Width = height / aspectRatio;
                bmp.Dispose();

                ws.Shapes.Add(image);              
            }
            catch { }
        }

        /// <summary>
        /// Returns true when the column should appear on the sheet. Empty names and the listed
        /// internal columns, compared without regard to case, are left out.
        /// </summary>
        private static bool checkIfShouldBeVisibleOnGunSheet(string columnName)
        {
            // The caller passes the column's Name, not its HeaderText, so changing a header's text
            // does not change which columns are left out.
            bool isVisible = !string.IsNullOrEmpty(columnName) &&
                            (!StringHelper.AreEqualNoCase(columnName, "Revision")
                            && !StringHelper.AreEqualNoCase(columnName, "ActualID")
                            && !StringHelper.AreEqualNoCase(columnName, "Type")
                            && !StringHelper.AreEqualNoCase(columnName, "ShotDepth")
                            && !StringHelper.AreEqualNoCase(columnName, "CclGrOffset")
                            && !StringHelper.AreEqualNoCase(columnName, "StopDepth")
                            && !StringHelper.AreEqualNoCase(columnName, "DeltaCurrent"));

            return isVisible;
        }
    }
}
