// Stands in for Telerik Document Processing's spreadsheet (Telerik.Windows.Documents.Spreadsheet: workbook, cells,
// borders, images) with its xlsx and pdf format providers, writing through DocumentFormat.OpenXml 2.20.0 and
// PDFsharp 6.2.4; also for the one WPF colour (System.Windows.Media.Colors.Black) the borders are given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;

namespace System.Windows.Media
{
    /// <summary>
    /// Keeps a sheet in memory: each cell's value, alignment and borders sit in a dictionary keyed
    /// by (row, column), and At creates an entry on first write. Selections write every cell of
    /// their range. Merges are a list that MergeAt searches for the first range holding a cell.
    /// Column widths stay at 65 unless AutoFitWidth measures text with one fixed 11-point
    /// sans-serif font plus 8 pixels, whatever the cell.
    /// </summary>
    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
    }
}

namespace Telerik.Windows.Documents.Media
{
    public class ImageSource
    {
        // The bytes are copied at once, from the start of the stream, which may be closed afterwards.
        public ImageSource(Stream stream, string extension)
        {
            if (stream.CanSeek) stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            Data = copy.ToArray();
            Extension = extension.TrimStart('.').ToLowerInvariant();
        }
        public byte[] Data { get; }
        public string Extension { get; }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Shapes
{
    public class FloatingImage
    {
        public FloatingImage(Worksheet worksheet, CellIndex cellIndex, double offsetX, double offsetY) { Worksheet = worksheet; CellIndex = cellIndex; OffsetX = offsetX; OffsetY = offsetY; }
        public Worksheet Worksheet { get; }
        public CellIndex CellIndex { get; }
        public double OffsetX { get; }
        public double OffsetY { get; }
        public ImageSource ImageSource { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum RadHorizontalAlignment { General, Left, Center, Right }
    public enum CellBorderStyle { None, Thin, Medium, Thick }

    public class ThemableColor
    {
        public ThemableColor(System.Windows.Media.Color color) { LocalValue = color; }
        public System.Windows.Media.Color LocalValue { get; }
    }

    public class CellBorder
    {
        public CellBorder(CellBorderStyle style, ThemableColor color) { Style = style; Color = color; }
        public CellBorderStyle Style { get; }
        public ThemableColor Color { get; }
    }

    public class CellBorders
    {
        public CellBorders(CellBorder left, CellBorder top, CellBorder right, CellBorder bottom, CellBorder insideHorizontal, CellBorder insideVertical, CellBorder diagonalUp, CellBorder diagonalDown)
        {
            Left = left; Top = top; Right = right; Bottom = bottom; InsideHorizontal = insideHorizontal; InsideVertical = insideVertical; DiagonalUp = diagonalUp; DiagonalDown = diagonalDown;
        }
        public CellBorder Left { get; }
        public CellBorder Top { get; }
        public CellBorder Right { get; }
        public CellBorder Bottom { get; }
        public CellBorder InsideHorizontal { get; }
        public CellBorder InsideVertical { get; }
        public CellBorder DiagonalUp { get; }
        public CellBorder DiagonalDown { get; }
    }

    public class CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    public class CellRange
    {
        public CellRange(int fromRow, int fromColumn, int toRow, int toColumn) { FromIndex = new CellIndex(fromRow, fromColumn); ToIndex = new CellIndex(toRow, toColumn); }
        public CellIndex FromIndex { get; }
        public CellIndex ToIndex { get; }
        internal bool Contains(int r, int c) => r >= FromIndex.RowIndex && r <= ToIndex.RowIndex && c >= FromIndex.ColumnIndex && c <= ToIndex.ColumnIndex;
    }

    internal class CellData
    {
        internal string Value;
        internal RadHorizontalAlignment Alignment;
        internal CellBorders Borders;
    }

    public class Workbook : IDisposable
    {
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
        public void Dispose() { }
    }

    public class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add() { var w = new Worksheet { Name = "Sheet" + (Count + 1) }; Add(w); return w; }
    }

    /// <summary>A sheet: cell values, alignments and borders, merged ranges, column widths and images
    /// (sizes in device-independent pixels, 1/96 inch).</summary>
    public class Worksheet
    {
        internal readonly Dictionary<(int, int), CellData> Data = new Dictionary<(int, int), CellData>();
        internal readonly List<CellRange> Merged = new List<CellRange>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal const double DefaultColumnWidth = 65;
        public Worksheet() { Cells = new Cells(this); Columns = new Columns(this); }
        public string Name { get; set; }
        public Cells Cells { get; }
        public Columns Columns { get; }
        public RowHeight DefaultRowHeight { get; } = new RowHeight(20);
        public List<FloatingImage> Shapes { get; } = new List<FloatingImage>();

        public CellRange UsedCellRange => Data.Count == 0 ? new CellRange(0, 0, 0, 0)
            : new CellRange(0, 0, Data.Keys.Max(k => k.Item1), Data.Keys.Max(k => k.Item2));

        internal CellData At(int r, int c) { if (!Data.TryGetValue((r, c), out var d)) Data[(r, c)] = d = new CellData(); return d; }
        internal CellRange MergeAt(int r, int c) => Merged.FirstOrDefault(m => m.Contains(r, c));
        internal double Width(int c) => ColumnWidths.TryGetValue(c, out var w) ? w : DefaultColumnWidth;
    }

    public class RowHeight
    {
        public RowHeight(double value) { Value = value; }
        public double Value { get; }
    }

    public class Cells
    {
        readonly Worksheet sheet;
        internal Cells(Worksheet sheet) { this.sheet = sheet; }
        public CellSelection this[int fromRow, int fromColumn, int toRow, int toColumn] => new CellSelection(sheet, new CellRange(fromRow, fromColumn, toRow, toColumn));
        public CellSelection this[CellIndex index] => this[index.RowIndex, index.ColumnIndex, index.RowIndex, index.ColumnIndex];
        public CellSelection this[CellRange range] => new CellSelection(sheet, range);
    }

    public class CellSelection
    {
        readonly Worksheet sheet;
        readonly CellRange range;
        internal CellSelection(Worksheet sheet, CellRange range) { this.sheet = sheet; this.range = range; }

        IEnumerable<(int r, int c)> All()
        {
            for (int r = range.FromIndex.RowIndex; r <= range.ToIndex.RowIndex; r++)
                for (int c = range.FromIndex.ColumnIndex; c <= range.ToIndex.ColumnIndex; c++) yield return (r, c);
        }

        // A value set on a range goes to each of its cells that no merge covers, and to the first cell of a merge.
        public void SetValue(string value)
        {
            foreach (var (r, c) in All())
            {
                var m = sheet.MergeAt(r, c);
                // The string is kept as plain text, exactly as given. Telerik instead parses a
                // string value into a number, date or formula where it can.
                if (m == null || m.FromIndex.RowIndex == r && m.FromIndex.ColumnIndex == c) sheet.At(r, c).Value = value;
            }
        }

        public void SetHorizontalAlignment(RadHorizontalAlignment alignment) { foreach (var (r, c) in All()) sheet.At(r, c).Alignment = alignment; }
        public void SetBorders(CellBorders borders) { foreach (var (r, c) in All()) sheet.At(r, c).Borders = borders; }

        public void Merge()
        {
            sheet.Merged.RemoveAll(m => All().Any(x => m.Contains(x.r, x.c)));
            if (range.FromIndex.RowIndex != range.ToIndex.RowIndex || range.FromIndex.ColumnIndex != range.ToIndex.ColumnIndex) sheet.Merged.Add(range);
        }
    }

    public class Columns
    {
        readonly Worksheet sheet;
        internal Columns(Worksheet sheet) { this.sheet = sheet; }
        public ColumnSelection this[CellRange range] => new ColumnSelection(sheet, range.FromIndex.ColumnIndex, range.ToIndex.ColumnIndex);
        public ColumnSelection this[int from, int to] => new ColumnSelection(sheet, from, to);
    }

    public class ColumnSelection
    {
        readonly Worksheet sheet;
        readonly int from, to;
        internal ColumnSelection(Worksheet sheet, int from, int to) { this.sheet = sheet; this.from = from; this.to = to; }

        // Each column becomes as wide as its longest text; merged cells widen nothing.
        public void AutoFitWidth()
        {
            using (var font = SheetFont.Create())
                for (int c = from; c <= to; c++)
                {
                    var widths = sheet.Data.Where(d => d.Key.Item2 == c && !string.IsNullOrEmpty(d.Value.Value) && sheet.MergeAt(d.Key.Item1, c) == null)
                        .Select(d => TextRenderer.MeasureText(d.Value.Value, font).Width + 8.0).ToList();
                    if (widths.Count > 0) sheet.ColumnWidths[c] = Math.Max(20, widths.Max());
                }
        }
    }

    internal static class SheetFont
    {
        internal const double Size = 11;
        internal static Font Create() => new Font(FontFamily.GenericSansSerif, (float)Size, GraphicsUnit.Point);
    }
}
