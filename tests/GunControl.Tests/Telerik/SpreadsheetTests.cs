using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf.IO;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Xunit;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace GunControl.Tests.TelerikParts
{
    public class SpreadsheetTests
    {
        // The gun sheet as SpreadsheetExporter builds it: logo, merged header lines, a bordered table of 60 rows, autofit.
        static Workbook GunSheet()
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            sheet.Name = "Gun Sheet";
            var image = new FloatingImage(sheet, new CellIndex(0, 0), 0, 0);
            using (var bmp = new Bitmap(60, 30))
            using (var memoryStream = new MemoryStream())
            {
                bmp.Save(memoryStream, ImageFormat.Jpeg);
                image.ImageSource = new ImageSource(memoryStream, "jpg");
            }
            image.Height = 2 * sheet.DefaultRowHeight.Value;
            image.Width = image.Height * 2;
            sheet.Shapes.Add(image);
            var range = sheet.Cells[3, 0, 3, 8];
            range.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            range.Merge();
            range.SetValue("Tool string: a rather long job file path that must not widen column A.gsi");
            var thick = new CellBorder(CellBorderStyle.Medium, new ThemableColor(System.Windows.Media.Colors.Black));
            var none = new CellBorder(CellBorderStyle.None, new ThemableColor(System.Windows.Media.Colors.Black));
            var border = new CellBorders(thick, thick, thick, thick, none, none, none, none);
            for (int r = 17; r < 78; r++)
                for (int c = 0; c < 3; c++)
                {
                    range = sheet.Cells[new CellIndex(r, c)];
                    range.SetValue(r == 17 ? "Header " + c : "Gun " + r);
                    range.SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    range.SetBorders(border);
                }
            sheet.Columns[sheet.UsedCellRange].AutoFitWidth();
            return workbook;
        }

        [Fact]
        public void TheGunSheetWrittenAsXlsxOpensAgainWithItsCellsMergesAndLogo()
        {
            var stream = new MemoryStream();
            using (var workbook = GunSheet()) new XlsxFormatProvider().Export(workbook, stream);
            using (var doc = SpreadsheetDocument.Open(new MemoryStream(stream.ToArray()), false))
            {
                var part = doc.WorkbookPart.WorksheetParts.Single();
                var cells = part.Worksheet.Descendants<X.Cell>().ToDictionary(c => c.CellReference.Value, c => c.InnerText);
                Assert.StartsWith("Tool string:", cells["A4"]);
                Assert.Equal("Header 1", cells["B18"]);
                Assert.Equal("Gun 77", cells["C78"]);
                Assert.Equal("A4:I4", part.Worksheet.Descendants<X.MergeCell>().Single().Reference.Value);
                var columnA = part.Worksheet.Descendants<X.Column>().First(c => c.Min.Value == 1);
                Assert.InRange(columnA.Width.Value, 5, 20);
                Assert.Single(part.DrawingsPart.ImageParts);
                Assert.Equal("Gun Sheet", doc.WorkbookPart.Workbook.Descendants<X.Sheet>().Single().Name.Value);
            }
        }

        [Fact]
        public void TheGunSheetWrittenAsPdfRunsOnToASecondPage()
        {
            var stream = new MemoryStream();
            using (var workbook = GunSheet()) new PdfFormatProvider().Export(workbook, stream);
            var bytes = stream.ToArray();
            Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(bytes, 0, 5));
            using (var doc = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import))
                Assert.Equal(2, doc.PageCount);
        }
    }
}
