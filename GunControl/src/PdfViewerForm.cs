/*
 * Opens a PDF in a themed window, with a navigator toolbar docked above the viewer, and titles the
 * window with the file path. The constructor only stores the path; the Load handler loads it and
 * closes the form with an error dialog if that throws. Later viewer errors raised through
 * DataError are shown without closing, and Dispose detaches that handler before releasing
 * components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Talvevex.Communication;

namespace GunControl
{
    public class PdfViewerForm : RadForm
    {
        private RadPdfViewerNavigator pdfNavigator;
        private RadPdfViewer pdfViewer;
        private Office2010BlueTheme office2010BlueTheme;
        private string PdfFile = "";
        private IContainer components = null;

        public PdfViewerForm(string pdfFile)
        {
            InitializeComponent();
            PdfFile = pdfFile;
            Text = PdfFile;   // We lose the file name; gain it back here.
            // Assigned after InitializeComponent, which sets SystemColors.Control, so this colour
            // takes effect.
            BackColor = Program.FormBackColor;
        }

        private void FormDocumentViewer_Load(object sender, EventArgs e)
        {
            try
            {
                pdfViewer.LoadDocument(PdfFile); // Give it the PDF file
                pdfViewer.ShowThumbnails();
            }
            catch (Exception except)
            {
                Dialog.ShowError("Unable to open the document. " + except.Message);
                Close();
            }
        }

        private void pdfViewer_DataError(object sender, PdfExceptionEventArgs e)
        {
            // An event without an exception gives an empty detail instead of a null dereference.
            string message = e.Exception == null ? "" : e.Exception.Message;
            Dialog.ShowError("Exception caught. " + message);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pdfViewer.DataError -= new PdfExceptionEventHandler(pdfViewer_DataError);
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PdfViewerForm));
            pdfNavigator = new RadPdfViewerNavigator();
            pdfViewer = new RadPdfViewer();
            office2010BlueTheme = new Office2010BlueTheme();
            ((ISupportInitialize)pdfNavigator).BeginInit();
            ((ISupportInitialize)pdfViewer).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // pdfNavigator
            pdfNavigator.AssociatedViewer = pdfViewer;
            pdfNavigator.BackColor = SystemColors.Control;
            pdfNavigator.Dock = DockStyle.Top;
            pdfNavigator.Location = new Point(0, 0);
            pdfNavigator.Name = "pdfNavigator";
            pdfNavigator.Size = new Size(792, 40);
            pdfNavigator.TabIndex = 0;
            pdfNavigator.ThemeName = "Office2010Blue";
            // pdfViewer
            pdfViewer.Dock = DockStyle.Fill;
            pdfViewer.Location = new Point(0, 0);
            pdfViewer.Name = "pdfViewer";
            pdfViewer.Size = new Size(792, 567);
            pdfViewer.TabIndex = 1;
            pdfViewer.ThemeName = "Office2010Blue";
            pdfViewer.ThumbnailsScaleFactor = 0.15f;
            pdfViewer.DataError += new PdfExceptionEventHandler(pdfViewer_DataError);
            // form
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = SystemColors.Control;
            ClientSize = new Size(792, 567);
            Controls.Add(pdfViewer);
            Controls.Add(pdfNavigator);
            Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FormPdfViewer";
            RootElement.ApplyShapeToControl = true;
            Text = "";
            ThemeName = "Office2010Blue";
            Load += new EventHandler(FormDocumentViewer_Load);
            ((ISupportInitialize)pdfNavigator).EndInit();
            ((ISupportInitialize)pdfViewer).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
