/*
 * Builds a Telerik RadDocument one paragraph at a time. Each AddParagraph call appends a new
 * section holding a single paragraph, with one styled span per input line. Alignment and left
 * indent are read from the properties during each call, so they must be set before adding the
 * paragraphs they should affect.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Telerik.WinControls.RichTextEditor.UI;

namespace GunControl
{
    public class ParagraphDocument
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Telerik.WinForms.Documents.Layout.RadTextAlignment paragraphAlignment;

        public Telerik.WinForms.Documents.Layout.RadTextAlignment ParagraphAlignment
        {
            get
            {
                return this.paragraphAlignment;
            }
            set
            {
                this.paragraphAlignment = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double leftIndent;

        public double LeftIndent
        {
            get
            {
                return this.leftIndent;
            }
            set
            {
                this.leftIndent = value;
            }
        }
        /// <summary>
        /// Created once with the object; the Document property returns this same instance, so every
        /// paragraph added accumulates in it.
        /// </summary>
        private Telerik.WinForms.Documents.Model.RadDocument document = new Telerik.WinForms.Documents.Model.RadDocument();
        public Telerik.WinForms.Documents.Model.RadDocument Document
        {
            get
            {
                return this.document;
            }
        }
        /// <summary>
        /// All lines go into one paragraph as consecutive spans with the same color, font and
        /// weight; no separator is inserted between them.
        /// </summary>
        public void AddParagraph(string[] lines, System.Drawing.Color color, string fontName, double fontSize, Telerik.WinControls.RichTextEditor.UI.FontWeight fontWeight)
        {
            var section = new Telerik.WinForms.Documents.Model.Section();
            var paragraph = new Telerik.WinForms.Documents.Model.Paragraph();
            paragraph.TextAlignment = this.ParagraphAlignment;
            foreach (string line in lines)
            {
                // The paragraph has a single LeftIndent that is reassigned on every line, so the
                // last line decides it. With centered text, lines of 40 then 10 characters give 0,
                // but 10 then 40 give LeftIndent.
                paragraph.LeftIndent = this.ParagraphAlignment == Telerik.WinForms.Documents.Layout.RadTextAlignment.Center && line.Length < 32 ? 0 : this.LeftIndent;
                AddSpan(paragraph, line, color, fontName, fontSize, fontWeight);
            }
            section.Blocks.Add(paragraph);
            this.document.Sections.Add(section);
        }

        /// <summary>
        /// Wraps the text in a one-element array, giving a paragraph with exactly one span.
        /// </summary>
        public void AddParagraph(string text, System.Drawing.Color color, string fontName, double fontSize, Telerik.WinControls.RichTextEditor.UI.FontWeight fontWeight)
        {
            AddParagraph(new string[] { text }, color, fontName, fontSize, fontWeight);
        }

        private void AddSpan(Telerik.WinForms.Documents.Model.Paragraph paragraph, string text, System.Drawing.Color color, string fontName, double fontSize, Telerik.WinControls.RichTextEditor.UI.FontWeight fontWeight)
        {
            var span = new Telerik.WinForms.Documents.Model.Span(text);
            // Converts the System.Drawing color to the rich-text editor's color type through an
            // explicit cast.
            span.ForeColor = (Telerik.WinControls.RichTextEditor.UI.Color)color;
            span.FontSize = fontSize;
            span.FontFamily = new Telerik.WinControls.RichTextEditor.UI.FontFamily(fontName);
            span.FontWeight = fontWeight;
            paragraph.Inlines.Add(span);
        }
    }
}
