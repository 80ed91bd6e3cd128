// Stands in for RadPdfViewer and RadPdfViewerNavigator of Telerik UI for WinForms. No pdf renderer is rebuilt: the
// viewer loads the file, counts its pages with PDFsharp 6.2.4 and shows its name and page count; the navigator shows
// the same line.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// LoadDocument fills FileName and PageCount, both controls paint the shared Caption from them,
    /// and the navigator repaints each time its associated viewer raises DocumentLoaded.
    /// </summary>
    public delegate void PdfExceptionEventHandler(object sender, PdfExceptionEventArgs e);

    public class PdfExceptionEventArgs : EventArgs
    {
        public PdfExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    public class RadPdfViewer : Control, ISupportInitialize
    {
        public RadPdfViewer() { BackColor = SystemColors.AppWorkspace; ForeColor = Color.White; }
        public event PdfExceptionEventHandler DataError;
        public event EventHandler DocumentLoaded;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public float ThumbnailsScaleFactor { get; set; }
        public string FileName { get; private set; }
        public int PageCount { get; private set; }

        // A missing file throws; a file PDFsharp cannot read raises DataError and shows no page count.
        public void LoadDocument(string path)
        {
            var bytes = File.ReadAllBytes(path);
            FileName = path;
            try { using (var doc = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.InformationOnly)) PageCount = doc.PageCount; }
            catch (Exception ex) { PageCount = 0; DataError?.Invoke(this, new PdfExceptionEventArgs(ex)); }
            Invalidate();
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing here, whereas Telerik's viewer opens its thumbnails pane.
        /// </summary>
        public void ShowThumbnails() { }
        internal string Caption => FileName == null ? "" : Path.GetFileName(FileName) + (PageCount > 0 ? " - " + PageCount + (PageCount == 1 ? " page" : " pages") : "");

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Caption, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPdfViewerNavigator : Control, ISupportInitialize
    {
        RadPdfViewer viewer;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadPdfViewer AssociatedViewer
        {
            get => viewer;
            set { if (viewer != null) viewer.DocumentLoaded -= OnViewerLoaded; viewer = value; if (viewer != null) viewer.DocumentLoaded += OnViewerLoaded; Invalidate(); }
        }
        void OnViewerLoaded(object sender, EventArgs e) => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, viewer?.Caption ?? "", Font, ClientRectangle, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
