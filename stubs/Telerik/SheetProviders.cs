// Stands in for the xlsx and pdf format providers of Telerik Document Processing: the worksheet model of
// Spreadsheet.cs written as an xlsx package with DocumentFormat.OpenXml 2.20.0 and as pdf pages with PDFsharp 6.2.4.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using A = DocumentFormat.OpenXml.Drawing;
using X = DocumentFormat.OpenXml.Spreadsheet;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    /// <summary>
    /// Both providers read one worksheet model: the xlsx writer emits each sheet's cells row by row
    /// and pools each distinct pair of alignment and borders as a cell format, while the pdf writer
    /// draws each sheet's used range page by page with PDFsharp.
    /// </summary>
    public class XlsxFormatProvider
    {
        const long Emu = 9525;

        public void Export(Workbook workbook, Stream output)
        {
            var styles = new List<(RadHorizontalAlignment, CellBorders)> { (RadHorizontalAlignment.General, null) };
            var borders = new List<CellBorders> { null };
            using (var doc = SpreadsheetDocument.Create(output, SpreadsheetDocumentType.Workbook))
            {
                var book = doc.AddWorkbookPart();
                book.Workbook = new X.Workbook();
                var sheets = book.Workbook.AppendChild(new X.Sheets());
                uint id = 1;
                foreach (var sheet in workbook.Worksheets)
                {
                    var part = book.AddNewPart<WorksheetPart>();
                    var ws = new X.Worksheet();
                    if (sheet.ColumnWidths.Count > 0)
                        ws.Append(new X.Columns(sheet.ColumnWidths.OrderBy(w => w.Key).Select(w =>
                            new X.Column { Min = (uint)w.Key + 1, Max = (uint)w.Key + 1, Width = Math.Round(w.Value / 7.0, 2), CustomWidth = true })));
                    var data = new X.SheetData();
                    foreach (var row in sheet.Data.GroupBy(d => d.Key.Item1).OrderBy(g => g.Key))
                        data.Append(new X.Row(row.OrderBy(d => d.Key.Item2).Select(d => Cell(d.Key.Item1, d.Key.Item2, d.Value, styles, borders))) { RowIndex = (uint)row.Key + 1 });
                    ws.Append(data);
                    if (sheet.Merged.Count > 0)
                        ws.Append(new X.MergeCells(sheet.Merged.Select(m => new X.MergeCell { Reference = Ref(m.FromIndex.RowIndex, m.FromIndex.ColumnIndex) + ":" + Ref(m.ToIndex.RowIndex, m.ToIndex.ColumnIndex) })));
                    if (sheet.Shapes.Any(s => s.ImageSource != null)) ws.Append(new X.Drawing { Id = part.GetIdOfPart(Drawing(part, sheet)) });
                    part.Worksheet = ws;
                    sheets.Append(new X.Sheet { Id = book.GetIdOfPart(part), SheetId = id++, Name = sheet.Name });
                }
                book.AddNewPart<WorkbookStylesPart>().Stylesheet = Stylesheet(styles, borders);
            }
        }

        static string Ref(int row, int column)
        {
            string name = "";
            for (int c = column + 1; c > 0; c = (c - 1) / 26) name = (char)('A' + (c - 1) % 26) + name;
            return name + (row + 1);
        }

        static X.Cell Cell(int r, int c, CellData d, List<(RadHorizontalAlignment, CellBorders)> styles, List<CellBorders> borders)
        {
            if (!borders.Contains(d.Borders)) borders.Add(d.Borders);
            int style = styles.IndexOf((d.Alignment, d.Borders));
            if (style < 0) { styles.Add((d.Alignment, d.Borders)); style = styles.Count - 1; }
            var cell = new X.Cell { CellReference = Ref(r, c), StyleIndex = (uint)style };
            if (d.Value != null) { cell.DataType = X.CellValues.InlineString; cell.InlineString = new X.InlineString(new X.Text(d.Value) { Space = SpaceProcessingModeValues.Preserve }); }
            return cell;
        }

        static X.Stylesheet Stylesheet(List<(RadHorizontalAlignment, CellBorders)> styles, List<CellBorders> borders)
        {
            T Side<T>(CellBorder b) where T : X.BorderPropertiesType, new()
            {
                var side = new T();
                if (b == null || b.Style == CellBorderStyle.None) return side;
                side.Style = b.Style == CellBorderStyle.Thin ? X.BorderStyleValues.Thin : b.Style == CellBorderStyle.Medium ? X.BorderStyleValues.Medium : X.BorderStyleValues.Thick;
                var col = b.Color.LocalValue;
                side.Color = new X.Color { Rgb = $"{col.A:X2}{col.R:X2}{col.G:X2}{col.B:X2}" };
                return side;
            }
            var alignments = new Dictionary<RadHorizontalAlignment, X.HorizontalAlignmentValues> {
                [RadHorizontalAlignment.Left] = X.HorizontalAlignmentValues.Left, [RadHorizontalAlignment.Center] = X.HorizontalAlignmentValues.Center, [RadHorizontalAlignment.Right] = X.HorizontalAlignmentValues.Right };
            // Every cell shares the one Calibri 11 font and an empty fill, whereas Telerik writes
            // each cell's own font and fill.
            return new X.Stylesheet(
                new X.Fonts(new X.Font(new X.FontSize { Val = 11 }, new X.FontName { Val = "Calibri" })),
                new X.Fills(new X.Fill(new X.PatternFill { PatternType = X.PatternValues.None }), new X.Fill(new X.PatternFill { PatternType = X.PatternValues.Gray125 })),
                new X.Borders(borders.Select(b => new X.Border(Side<X.LeftBorder>(b?.Left), Side<X.RightBorder>(b?.Right), Side<X.TopBorder>(b?.Top), Side<X.BottomBorder>(b?.Bottom), new X.DiagonalBorder()))),
                new X.CellFormats(styles.Select(s =>
                {
                    var format = new X.CellFormat { FontId = 0, FillId = 0, BorderId = (uint)borders.IndexOf(s.Item2), ApplyBorder = s.Item2 != null };
                    if (alignments.TryGetValue(s.Item1, out var h)) { format.Append(new X.Alignment { Horizontal = h }); format.ApplyAlignment = true; }
                    return format;
                })));
        }

        static DrawingsPart Drawing(WorksheetPart part, Worksheet sheet)
        {
            var drawings = part.AddNewPart<DrawingsPart>();
            var anchors = new Xdr.WorksheetDrawing();
            uint n = 1;
            foreach (var image in sheet.Shapes.Where(s => s.ImageSource != null))
            {
                var imagePart = drawings.AddImagePart(image.ImageSource.Extension == "png" ? ImagePartType.Png : ImagePartType.Jpeg);
                using (var data = new MemoryStream(image.ImageSource.Data)) imagePart.FeedData(data);
                long cx = (long)(image.Width * Emu), cy = (long)(image.Height * Emu);
                anchors.Append(new Xdr.OneCellAnchor(
                    new Xdr.FromMarker(new Xdr.ColumnId(image.CellIndex.ColumnIndex.ToString()), new Xdr.ColumnOffset(((long)(image.OffsetX * Emu)).ToString()),
                        new Xdr.RowId(image.CellIndex.RowIndex.ToString()), new Xdr.RowOffset(((long)(image.OffsetY * Emu)).ToString())),
                    new Xdr.Extent { Cx = cx, Cy = cy },
                    new Xdr.Picture(
                        new Xdr.NonVisualPictureProperties(new Xdr.NonVisualDrawingProperties { Id = ++n, Name = "Picture " + n }, new Xdr.NonVisualPictureDrawingProperties(new A.PictureLocks { NoChangeAspect = true })),
                        new Xdr.BlipFill(new A.Blip { Embed = drawings.GetIdOfPart(imagePart) }, new A.Stretch(new A.FillRectangle())),
                        new Xdr.ShapeProperties(new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })),
                    new Xdr.ClientData()));
            }
            drawings.WorksheetDrawing = anchors;
            return drawings;
        }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
{
    /// <summary>Prints each sheet's used range on A4 pages (landscape when wider than tall), scaled down to the page
    /// width, rows running on to further pages; text, alignment, merges, borders and images as in the sheet.</summary>
    public class PdfFormatProvider
    {
        const double Pt = 0.75, Margin = 36;

        static PdfFormatProvider()
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new SystemFonts();
        }

        public void Export(Workbook workbook, Stream output)
        {
            var doc = new PdfDocument();
            // All text is drawn black in this one Arial font, whereas Telerik's export keeps each
            // cell's font and colour.
            var font = new XFont("Arial", SheetFont.Size);
            foreach (var sheet in workbook.Worksheets) Print(doc, sheet, font);
            if (doc.PageCount == 0) doc.AddPage();
            doc.Save(output, false);
        }

        static void Print(PdfDocument doc, Worksheet sheet, XFont font)
        {
            var used = sheet.UsedCellRange;
            int columns = used.ToIndex.ColumnIndex + 1, rows = used.ToIndex.RowIndex + 1;
            var x = new double[columns + 1];
            for (int c = 0; c < columns; c++) x[c + 1] = x[c] + sheet.Width(c) * Pt;
            double rowHeight = sheet.DefaultRowHeight.Value * Pt;
            // Orientation and scale follow the sheet's width here rather than the worksheet's page
            // setup, which Telerik's export honours.
            bool landscape = x[columns] > 595 - 2 * Margin;
            double pageWidth = landscape ? 842 : 595, pageHeight = landscape ? 595 : 842;
            double scale = Math.Min(1, (pageWidth - 2 * Margin) / Math.Max(1, x[columns]));
            // Every row takes the default height here, while Telerik's export uses each row's own
            // height.
            int perPage = Math.Max(1, (int)((pageHeight - 2 * Margin) / (rowHeight * scale)));
            for (int first = 0; first < rows; first += perPage)
            {
                var page = doc.AddPage();
                page.Width = XUnit.FromPoint(pageWidth);
                page.Height = XUnit.FromPoint(pageHeight);
                using (var g = XGraphics.FromPdfPage(page))
                {
                    g.TranslateTransform(Margin, Margin);
                    g.ScaleTransform(scale);
                    double Y(int r) => (r - first) * rowHeight;
                    foreach (var image in sheet.Shapes.Where(s => s.ImageSource != null && s.CellIndex.RowIndex >= first && s.CellIndex.RowIndex < first + perPage))
                        using (var picture = XImage.FromStream(new MemoryStream(image.ImageSource.Data)))
                            g.DrawImage(picture, x[Math.Min(columns, image.CellIndex.ColumnIndex)] + image.OffsetX * Pt, Y(image.CellIndex.RowIndex) + image.OffsetY * Pt, image.Width * Pt, image.Height * Pt);
                    foreach (var cell in sheet.Data.Where(d => d.Key.Item1 >= first && d.Key.Item1 < first + perPage))
                    {
                        int r = cell.Key.Item1, c = cell.Key.Item2;
                        var merge = sheet.MergeAt(r, c);
                        int last = merge != null ? Math.Min(columns - 1, merge.ToIndex.ColumnIndex) : c;
                        var box = new XRect(x[c], Y(r), x[last + 1] - x[c], rowHeight);
                        if (!string.IsNullOrEmpty(cell.Value.Value) && (merge == null || merge.FromIndex.ColumnIndex == c))
                        {
                            var format = cell.Value.Alignment == RadHorizontalAlignment.Center ? XStringFormats.Center : cell.Value.Alignment == RadHorizontalAlignment.Right ? XStringFormats.CenterRight : XStringFormats.CenterLeft;
                            g.DrawString(cell.Value.Value, font, XBrushes.Black, new XRect(box.X + 2, box.Y, box.Width - 4, box.Height), format);
                        }
                        var b = cell.Value.Borders;
                        if (b == null) continue;
                        Line(g, b.Left, box.Left, box.Top, box.Left, box.Bottom);
                        Line(g, b.Top, box.Left, box.Top, box.Right, box.Top);
                        Line(g, b.Right, box.Right, box.Top, box.Right, box.Bottom);
                        Line(g, b.Bottom, box.Left, box.Bottom, box.Right, box.Bottom);
                    }
                }
            }
        }

        static void Line(XGraphics g, CellBorder border, double x1, double y1, double x2, double y2)
        {
            if (border == null || border.Style == CellBorderStyle.None) return;
            var c = border.Color.LocalValue;
            g.DrawLine(new XPen(XColor.FromArgb(c.A, c.R, c.G, c.B), border.Style == CellBorderStyle.Thin ? 0.5 : border.Style == CellBorderStyle.Medium ? 1.5 : 2.5), x1, y1, x2, y2);
        }

        /// <summary>Gives PDFsharp a sans-serif TrueType font of the system for every family: Arial where the
        /// system has it, else DejaVu Sans or Liberation Sans.</summary>
        class SystemFonts : IFontResolver
        {
            static readonly string[] Folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts" };

            static string Find(bool bold) =>
                (bold ? new[] { "arialbd.ttf", "DejaVuSans-Bold.ttf", "LiberationSans-Bold.ttf" } : new[] { "arial.ttf", "DejaVuSans.ttf", "LiberationSans-Regular.ttf" })
                .SelectMany(name => Folders.Where(f => f.Length > 0 && Directory.Exists(f)).Select(f => Directory.EnumerateFiles(f, name, SearchOption.AllDirectories).FirstOrDefault()))
                .FirstOrDefault(f => f != null);

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(bold ? "sans-bold" : "sans");
            public byte[] GetFont(string faceName) => File.ReadAllBytes(Find(faceName == "sans-bold") ?? Find(false) ?? throw new FileNotFoundException("No TrueType font for PDF output"));
        }
    }
}
