// Stands in for RadRichTextEditor of Telerik UI for WinForms and its document model (sections, paragraphs, spans):
// the document is shown, read-only, in a Windows Forms RichTextBox, and the height of its laid-out text is reported
// as the vertical scroll range.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;
using Color = Telerik.WinControls.RichTextEditor.UI.Color;
using FontFamily = Telerik.WinControls.RichTextEditor.UI.FontFamily;

namespace Telerik.WinControls.RichTextEditor.UI
{
    /// <summary>
    /// Assigning Document renders every paragraph into one RTF string for the RichTextBox, and each
    /// read of VerticalScrollBar measures the paragraphs again with TextRenderer.
    /// </summary>
    public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }

    public struct Color
    {
        public Color(byte a, byte r, byte g, byte b) { A = a; R = r; G = g; B = b; }
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public static explicit operator Color(System.Drawing.Color c) => new Color(c.A, c.R, c.G, c.B);
        public static explicit operator System.Drawing.Color(Color c) => System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
    }

    public struct FontWeight
    {
        internal FontWeight(int weight) { Weight = weight; }
        internal int Weight { get; }
    }

    public static class FontWeights
    {
        public static FontWeight Normal => new FontWeight(400);
        public static FontWeight SemiBold => new FontWeight(600);
        public static FontWeight Bold => new FontWeight(700);
    }

    public class FontFamily
    {
        public FontFamily(string source) { Source = source; }
        public string Source { get; }
    }
}

namespace Telerik.WinForms.Documents.Layout
{
    public enum RadTextAlignment { Left, Center, Right, Justify }
}

namespace Telerik.WinForms.Documents.Model
{
    public enum DocumentLayoutMode { Flow, Paged }

    public class SpecializedDocumentElementCollection<T> : Collection<T> { }
    public class SectionCollection : SpecializedDocumentElementCollection<Section> { }

    public class DocumentPosition
    {
        /// <summary>
        /// Does nothing in this stub; Telerik moves the position to the end of the document.
        /// </summary>
        public void MoveToLastPositionInDocument() { }
    }

    public class RadDocument
    {
        public SectionCollection Sections { get; } = new SectionCollection();
        public DocumentPosition CaretPosition { get; } = new DocumentPosition();
    }

    public class Section
    {
        public SpecializedDocumentElementCollection<Paragraph> Blocks { get; } = new SpecializedDocumentElementCollection<Paragraph>();
    }

    public class Paragraph
    {
        public RadTextAlignment TextAlignment { get; set; }
        public double LeftIndent { get; set; }
        public SpecializedDocumentElementCollection<Span> Inlines { get; } = new SpecializedDocumentElementCollection<Span>();
    }

    public class Span
    {
        public Span() { }
        public Span(string text) { Text = text; }
        public string Text { get; set; }
        public Color ForeColor { get; set; } = (Color)System.Drawing.Color.Black;
        public double FontSize { get; set; } = 12;
        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;

        // Sizes are device-independent pixels (1/96 inch); weights from semi-bold up are bold.
        internal Font CreateFont() => new Font(FontFamily.Source, (float)FontSize, FontWeight.Weight >= 600 ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>A read-only rich text view of a RadDocument on a borderless RichTextBox.</summary>
    public class RadRichTextEditor : Control, ISupportInitialize
    {
        /// <summary>
        /// Starts read-only, unlike Telerik's editor, which is editable until IsReadOnly is set.
        /// </summary>
        readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, ReadOnly = true, ScrollBars = RichTextBoxScrollBars.Vertical, WordWrap = true, TabStop = false };
        RadDocument document = new RadDocument();

        public RadRichTextEditor()
        {
            RichTextBoxElement = new RadRichTextBoxElement(this);
            Controls.Add(box);
            box.BackColor = SystemColors.Window;
        }

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadRichTextBoxElement RichTextBoxElement { get; }
        public System.Drawing.Color BorderColor { get; set; }
        /// <summary>
        /// This and LayoutMode are only stored; Telerik's editor hides or shows its horizontal bar
        /// and pages the document by them.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public bool IsContextMenuEnabled { get; set; }
        public bool IsSelectionMiniToolBarEnabled { get; set; }
        public bool IsReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
        public DocumentLayoutMode LayoutMode { get; set; }
        /// <summary>
        /// Only assignment renders, so later changes to the document's sections or spans stay
        /// unseen until it is assigned again, unlike Telerik, which shows edits at once.
        /// </summary>
        public RadDocument Document { get => document; set { document = value ?? new RadDocument(); Render(); } }
        public void BeginInit() { }
        public void EndInit() { }

        // The document is handed to the RichTextBox as RTF: sizes in half points, indents in twips (pixel = 15 twips).
        void Render()
        {
            var spans = Paragraphs().SelectMany(p => p.Inlines).ToList();
            var fonts = spans.Select(s => s.FontFamily.Source).Distinct().ToList();
            var colors = spans.Select(s => (System.Drawing.Color)s.ForeColor).Distinct().ToList();
            var rtf = new StringBuilder(@"{\rtf1\ansi{\fonttbl");
            for (int i = 0; i < fonts.Count; i++) rtf.Append(@"{\f").Append(i).Append(' ').Append(fonts[i]).Append(";}");
            rtf.Append(@"}{\colortbl;");
            foreach (var c in colors) rtf.Append($@"\red{c.R}\green{c.G}\blue{c.B};");
            rtf.Append('}');
            foreach (var p in Paragraphs())
            {
                // Justify falls back to left alignment here, where Telerik justifies the text.
                rtf.Append(@"\pard").Append(p.TextAlignment == RadTextAlignment.Center ? @"\qc" : p.TextAlignment == RadTextAlignment.Right ? @"\qr" : @"\ql").Append(@"\li").Append((int)(p.LeftIndent * 15));
                foreach (var s in p.Inlines)
                {
                    rtf.Append(@"\f").Append(fonts.IndexOf(s.FontFamily.Source)).Append(@"\fs").Append((int)Math.Round(s.FontSize * 1.5)).Append(@"\cf").Append(colors.IndexOf((System.Drawing.Color)s.ForeColor) + 1)
                        .Append(s.FontWeight.Weight >= 600 ? @"\b " : @"\b0 ");
                    foreach (char ch in s.Text ?? "")
                        rtf.Append(ch == '\\' || ch == '{' || ch == '}' ? "\\" + ch : ch == '\n' ? @"\line " : ch > 127 ? $@"\u{(int)ch}?" : ch.ToString());
                }
                rtf.Append(@"\par");
            }
            box.Rtf = rtf.Append('}').ToString();
        }

        System.Collections.Generic.IEnumerable<Paragraph> Paragraphs() => document.Sections.SelectMany(s => s.Blocks);

        // The height of the document laid out at the editor's width, in pixels.
        internal int ContentHeight()
        {
            int width = Math.Max(20, box.ClientSize.Width - 4), height = 0;
            foreach (var p in Paragraphs())
            {
                var text = string.Concat(p.Inlines.Select(s => s.Text));
                using (var font = p.Inlines.Count > 0 ? p.Inlines[0].CreateFont() : new Font(Font, FontStyle.Regular))
                    height += TextRenderer.MeasureText(text.Length == 0 ? " " : text, font, new Size(Math.Max(10, width - (int)p.LeftIndent), 0), TextFormatFlags.WordBreak).Height;
            }
            return height;
        }
    }

    public class RadRichTextBoxElement
    {
        readonly RadRichTextEditor editor;
        internal RadRichTextBoxElement(RadRichTextEditor editor) { this.editor = editor; }
        public RadDocument Document => editor.Document;
        public DocumentPresenter ActiveEditorPresenter { get; } = new DocumentPresenter();
        public ScrollBarPart VerticalScrollBar => new ScrollBarPart(editor.ContentHeight());

        public class DocumentPresenter
        {
            /// <summary>
            /// Always the empty point here, whereas Telerik gives where the position lies in the
            /// view.
            /// </summary>
            public PointF GetViewPointFromDocumentPosition(DocumentPosition position) => PointF.Empty;
        }

        public class ScrollBarPart
        {
            internal ScrollBarPart(int maximum) { Maximum = maximum; }
            public int Maximum { get; }
        }
    }
}
