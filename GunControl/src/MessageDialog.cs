/*
 * Shows a modal message box whose height is fitted to its text. A static ShowMessage builds the
 * form, sets the message, alignment, colour and button caption, then blocks in ShowDialog and
 * disposes the form once it closes. On Load, the message becomes a single paragraph in a read-only
 * rich text editor. The form height is then set from the editor's vertical scroll range plus the
 * button row. The backing fields are read only during Load, so setting them after the dialog is
 * shown has no effect.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;
using Telerik.WinControls.Themes;
using System.ComponentModel;
using Color = System.Drawing.Color;

namespace GunControl
{
    public class MessageDialog : RadForm
    {
        /// <summary>
        /// Floor for the form height in pixels, however short the message.
        /// </summary>
        private const int MinimumHeight = 150;

        /// <summary>
        /// Extra pixels added below the measured content.
        /// </summary>
        private const int HeightMargin = 25;

        private Office2010BlueTheme office2010BlueTheme;

        private RadRichTextEditor textEditor;

        private RadButton buttonClose;

        private TableLayoutPanel tableLayoutPanel;

        private FlowLayoutPanel panelButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message = "";

        /// <summary>
        /// True left-aligns the paragraph; false centres it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isTextLeftAligned = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color textColor = Color.Black;

        private IContainer components = null;

        private string Message
        {
            get => message;
            set => message = value;
        }

        private bool IsTextLeftAligned
        {
            get => isTextLeftAligned;
            set => isTextLeftAligned = value;
        }

        /// <summary>
        /// Public, but applied only when Load builds the paragraph.
        /// </summary>
        public Color TextColor
        {
            get => textColor;
            set => textColor = value;
        }

        private string ButtonCloseText
        {
            get => buttonClose.Text;
            set => buttonClose.Text = value;
        }

        /// <summary>
        /// The title defaults to empty, so the one-argument ShowMessage opens with a blank caption.
        /// </summary>
        public MessageDialog(string title = "")
        {
            InitializeComponent();
            Text = title;
            // Replaces the caption set in the designer, so every instance starts with "&Close"
            // unless a caller overrides it.
            ButtonCloseText = "&Close";
        }

        private void MessageDialog_Load(object sender, EventArgs e)
        {
            // Any failure while building or measuring the text is swallowed, so the box still
            // opens at its designer size.
            try
            {
                LoadMessage();
                AdjustHeight();
            }
            catch
            {
            }
        }

        public static void ShowMessage(string message)
        {
            using (MessageDialog dialog = new MessageDialog())
            {
                // A message that fails StringHelper.IsStringValid is shown as empty; otherwise
                // leading and trailing whitespace is trimmed.
                dialog.Message = (StringHelper.IsStringValid(message) ? message.Trim() : "");
                // Uses the field defaults: left-aligned black text and the "&Close" caption from
                // the constructor.
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Properties are set before ShowDialog because Load reads them when building and sizing
        /// the text.
        /// </summary>
        public static void ShowMessage(string title, string message, bool isTextLeftAligned, Color textColor, string buttonCloseText = "&Close")
        {
            using (MessageDialog dialog = new MessageDialog(title))
            {
                dialog.IsTextLeftAligned = isTextLeftAligned;
                dialog.TextColor = textColor;
                dialog.Message = (StringHelper.IsStringValid(message) ? message.Trim() : "");
                dialog.ButtonCloseText = buttonCloseText;
                // Returns once the button, whose DialogResult is OK, or the window close box ends
                // the dialog; the using block then disposes the form.
                dialog.ShowDialog();
            }
        }

        private void LoadMessage()
        {
            // The paragraph is given a fixed 14 pt Segoe UI font and normal weight, independent of
            // the form's own font.
            ParagraphDocument paragraphDocument = new ParagraphDocument
            {
                LeftIndent = 0,
                ParagraphAlignment = (IsTextLeftAligned ? RadTextAlignment.Left : RadTextAlignment.Center)
            };
            paragraphDocument.AddParagraph(Message, TextColor, "Segoe UI", 14d, FontWeights.Normal);
            textEditor.Document.Sections.Clear();
            textEditor.Document = paragraphDocument.Document;
            textEditor.Refresh();
        }

        /// <summary>
        /// Height = max(MinimumHeight, button panel height + text height + HeightMargin). The
        /// button panel height is added once in each reading and again here.
        /// </summary>
        private void AdjustHeight()
        {
            // Repaints first so the editor has laid out the new document before its scroll range
            // is read.
            Refresh();
            // Reads the scroll range twice: once as laid out now, and again after moving the caret
            // to the end and asking for its view point, which can extend the range. The larger of
            // the two is kept.
            int firstReading = panelButton.Height + textEditor.RichTextBoxElement.VerticalScrollBar.Maximum;
            textEditor.RichTextBoxElement.Document.CaretPosition.MoveToLastPositionInDocument();
            textEditor.RichTextBoxElement.ActiveEditorPresenter.GetViewPointFromDocumentPosition(textEditor.Document.CaretPosition);
            int secondReading = panelButton.Height + textEditor.RichTextBoxElement.VerticalScrollBar.Maximum;
            int largerReading = Math.Max(firstReading, secondReading);
            // Example: a 39 px button panel and a 120 px larger reading (39 panel + 81 scroll)
            // give 39 + 120 + 25 = 184. An empty message reading 39 gives 39 + 39 + 25 = 103,
            // raised to 150.
            Height = Math.Max(MinimumHeight, panelButton.Height + largerReading + HeightMargin);
            Refresh();
        }

        /// <summary>
        /// The components container is disposed only when it is non-null, and the base Form
        /// disposal runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column table: the editor fills the top row and a 45 px bottom row holds a
        /// right-to-left flow panel with the button. Horizontal scrolling is disabled, so long text
        /// wraps and only the vertical range grows, which AdjustHeight relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.textEditor = new Telerik.WinControls.UI.RadRichTextEditor();
            this.buttonClose = new Telerik.WinControls.UI.RadButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelButton = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.panelButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditor
            // 
            this.textEditor.BorderColor = System.Drawing.Color.White;
            this.textEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditor.HorizontalScrollBarVisibility = Telerik.WinControls.RichTextEditor.UI.ScrollBarVisibility.Disabled;
            this.textEditor.IsContextMenuEnabled = false;
            this.textEditor.IsReadOnly = true;
            this.textEditor.IsSelectionMiniToolBarEnabled = false;
            this.textEditor.LayoutMode = Telerik.WinForms.Documents.Model.DocumentLayoutMode.Paged;
            this.textEditor.Location = new System.Drawing.Point(3, 3);
            this.textEditor.Name = "textEditor";
            this.textEditor.Size = new System.Drawing.Size(436, 60);
            this.textEditor.TabIndex = 0;
            this.textEditor.TabStop = false;
            this.textEditor.ThemeName = "Office2010Blue";
            // 
            // buttonClose
            // 
            this.buttonClose.AutoSize = true;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(326, 3);
            this.buttonClose.MinimumSize = new System.Drawing.Size(0, 32);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.RootElement.MinSize = new System.Drawing.Size(0, 32);
            this.buttonClose.Size = new System.Drawing.Size(107, 32);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "&Check Recon Plug";
            this.buttonClose.ThemeName = "Office2010Blue";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.textEditor, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelButton, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(442, 111);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonClose);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelButton.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButton.Location = new System.Drawing.Point(3, 69);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(436, 39);
            this.panelButton.TabIndex = 1;
            // 
            // FormDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(442, 111);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Title";
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.MessageDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
