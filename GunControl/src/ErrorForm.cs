/*
 * Shows a modal error dialog that lists error messages in red and, on request, detail messages in
 * black, inside a read-only Telerik rich text editor. ShowErrorDialog searches the message text
 * for marker substrings and picks an ErrorForm subclass for known failures, or else fills a plain
 * ErrorForm itself. It then shows the form modally and disposes it. On Load the form builds its
 * document from the collected messages and sets its height to fit. The Details button toggles the
 * detail paragraphs and the PS/Delta buttons, and closing the form writes every message to the
 * operator log.
 */
namespace GunControl
{       
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Telerik.WinControls.RichTextEditor.UI;
    using Telerik.WinForms.Documents.Layout;
    using Telerik.WinForms.Documents.Model;
    using Talvevex;
    using Talvevex.Communication;
    using System.Diagnostics;
    using System.Drawing;
    using Telerik.WinControls.UI.Docking;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.Enumerations;
    using Telerik.WinControls.Themes;
    using Talvevex.CFSoftware;

    public class ErrorForm :RadForm
    {
        #region Constants

        /// <summary>
        /// Added to the editor's vertical scroll maximum in AdjustRTBSize to get the form height: a
        /// maximum of 200 gives 290, while 40 gives 130, which is raised to the 150 floor.
        /// </summary>
        private const int kHeightAdjustmentForText = 90;
        /// <summary>
        /// Width at load and when collapsed; expanding adds 125 (500 total), and this value is also
        /// the x position of the Close button while expanded.
        /// </summary>
        private const int kFormWidthWithoutDetails = 375;        
        
        #endregion

        #region Fields

        /// <summary>
        /// Starts false; when true, ManageDetailsSection adds the detail paragraphs and the
        /// PS/Delta buttons are visible.
        /// </summary>
        bool mIsDetailsShown;
        /// <summary>
        /// Enables the PS button when details are expanded; the constructor sets it true and
        /// subclasses can change it through the protected property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isPsButtonShown;
        /// <summary>
        /// Enables the Delta button when details are expanded; the constructor sets it false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isDeltaButtonShown;

        Office2010BlueTheme office2010BlueTheme1;
        RadRichTextEditor textEditor;
        RadButton buttonPS;
        RadButton buttonDelta;
        RadButton buttonDetails;
        RadButton buttonClose;
        TableLayoutPanel tableLayoutPanel;
        Panel panel;

        /// <summary>
        /// Rendered as red centred paragraphs in both states; null and empty strings are filtered
        /// out by AddErrorMessage.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        /// <summary>
        /// Rendered only while details are expanded; a non-empty list is what makes the Details
        /// button visible.
        /// </summary>
        private List<string> detailMessages = new List<string>();

        System.ComponentModel.IContainer components = null;
        #endregion

        #region Initialization

        //Title comes in so put it in the constructor
        public ErrorForm(string title) : base()
        {
            // Must come first: the controls used below, such as buttonDetails, are created here.
            InitializeComponent();                     

            Title = title;

            IsPsButtonShown = true;
            IsDeltaButtonShown = false;

            // Hidden until ManageDetailsSection finds at least one detail message.
            buttonDetails.Visible = false;
        }

        protected bool IsPsButtonShown
        {
            get { return isPsButtonShown;  }
            set { isPsButtonShown = value; }
        }

        protected bool IsDeltaButtonShown
        {
            get { return isDeltaButtonShown; }
            set { isDeltaButtonShown = value; }
        }

        private string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                // A null title becomes an empty caption.
                this.Text = value ?? string.Empty;
            }
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Runs when ShowDialog is called, after the factory has added messages, so the document
        /// built here contains them.
        /// </summary>
        private void formLoad(object sender, EventArgs e)
        {            
            Width = kFormWidthWithoutDetails;

            // While collapsed, Close takes the Delta button's slot.
            buttonClose.Location = buttonDelta.Location;

            buttonDetails.Text = Strings2.Error_ShowDetails;

            ManageDetailsSection();

            AdjustRTBSize();
        }

        /// <summary>
        /// Writes a header line, then every error message, then every detail message, whatever way
        /// the form is closed.
        /// </summary>
        private void formError_FormClosing(object sender, FormClosingEventArgs e)
        {
            Talvevex.Communication.Logger.WriteOperator("Error Message");            

            //Log the error message in both the details and native error message
            
            foreach (string log in this.errorMessages)
            {                
                Talvevex.Communication.Logger.WriteOperator(log);
            }

            foreach (string log in this.detailMessages)
            {
                Talvevex.Communication.Logger.WriteOperator(log);
            }

        }

        #endregion


        #region ShowError

        /// <summary>
        /// Checks run in order and the first match wins, so a message that has both the overcurrent
        /// and a CRC marker gets OverCurrentError. maxCurrent is passed only to the overcurrent
        /// form.
        /// </summary>
        public static void ShowErrorDialog(string sTitle = "", string sErrorMessage = "", string sErrorDetails = "", short maxCurrent = 0)         
        {
            ErrorForm form = null;
            if (StringHelper.ContainsNoCase(sErrorMessage, "OvercurrentDetected=true. "))
            {
                form = new OverCurrentError(sTitle, maxCurrent, sErrorDetails) ;
            }
            else if (StringHelper.ContainsNoCase(sErrorMessage, "TimeoutNoResponse=true. "))
            {
                form = new NoSwitchResponseError(sTitle, sErrorDetails);
            }
            else if (StringHelper.ContainsNoCase(sErrorMessage, Talvevex.Communication.Strings.TheAdjustableMaxIs))
            {
                form = new DeltaCurrentError(sTitle, sErrorMessage, sErrorDetails);
            }
            else if (StringHelper.ContainsNoCase(sErrorMessage, "HostToPerfCrcError=true. ") || StringHelper.ContainsNoCase(sErrorMessage, "PerfToHostCrcError=true. ") ||
                     StringHelper.ContainsNoCase(sErrorMessage, "PerfToSwitchCrcError=true. ") || StringHelper.ContainsNoCase(sErrorMessage, "SwitchToPerfCrcError=true. "))
            {
                form = new CorruptDataError(sTitle, sErrorMessage, sErrorDetails);
            }
            else if (StringHelper.ContainsNoCase(sErrorMessage, "unable to open port") || StringHelper.ContainsNoCase(sErrorMessage, Talvevex.Communication.Strings.Port_CannotOpenPort) ||
                     StringHelper.ContainsNoCase(sErrorMessage, Talvevex.CFSoftware.Strings.TheComPortIsClosedReadingFromSPS))
            {
                form = new PortOpenError(sTitle, sErrorDetails);                
            }
            else
            {
                form = new ErrorForm(sTitle) ;
                // For a plain form, the details text is added as an error message, not a detail,
                // so the Details button stays hidden.
                if (sTitle == Strings2.Error_SwitchCheckError) form.AddErrorMessage(Strings2.Error_InvalidToolString);
                // An empty message shows the check-log hint, except for the two tool-string
                // titles; there AddErrorMessage receives the empty string and adds nothing.
                if (string.IsNullOrEmpty(sErrorMessage) && sTitle != Strings2.Error_CreateToolStringError && sTitle != Strings2.Error_VerifyToolStringError) 
                    form.AddErrorMessage(Strings2.Error_CheckOperatorLogForDetails);
                else
                    form.AddErrorMessage(sErrorMessage);                

                if (!string.IsNullOrEmpty(sErrorDetails)) form.AddErrorMessage(sErrorDetails);             
            }
           
            if (form != null )
            {
                // ShowDialog blocks until the user closes the form; the form is then disposed
                // explicitly.
                form.ShowDialog();
                form.Dispose();
            }
        }

        protected void AddErrorMessage(String message)
        {
            // Duplicates are kept and shown twice.
            if (!string.IsNullOrEmpty(message)) errorMessages.Add(message);
        }

        protected void AddDetailMessage(String message)
        {
            if (!string.IsNullOrEmpty(message)) detailMessages.Add(message);
        }

        #endregion

        #region Details

        //Toggle the details section with the details button
        protected void OnDetailsButtonClick(object sender, EventArgs e) 
        {
            mIsDetailsShown = !mIsDetailsShown;
            buttonPS.Visible = mIsDetailsShown;
            // When details are expanded, the button is visible but stays disabled unless its flag
            // is set.
            buttonPS.Enabled = mIsDetailsShown && IsPsButtonShown;

            buttonDelta.Visible = mIsDetailsShown;
            buttonDelta.Enabled = mIsDetailsShown && IsDeltaButtonShown;

            buttonDetails.Text = mIsDetailsShown ? Strings2.Error_HideDetails : Strings2.Error_ShowDetails;

            //When we show the error details we want to see it all in the RTB
            buttonDetails.Refresh();
            // Toggles between 375 and 500 pixels.
            this.Width += mIsDetailsShown ? 125 : -125;
            // The editor is hidden while its document is rebuilt and the form is resized, then
            // shown again.
            textEditor.Visible = false;
            ManageDetailsSection();
            // When expanded, Close moves to x=375, the right edge of the collapsed width; when
            // collapsed, it returns to the Delta slot.
            buttonClose.Location = mIsDetailsShown ? new System.Drawing.Point(kFormWidthWithoutDetails, buttonClose.Location.Y) : buttonDelta.Location;
            AdjustRTBSize();
            textEditor.Visible = true;
        }
        
        //Directly set PS settings
        private void ButtonPS_Click(object sender, EventArgs e)
        {
            // The blank entry separates this action from earlier entries in the operator log.
            Talvevex.Communication.Logger.WriteOperator("");
            Talvevex.Communication.Logger.WriteOperator("Main > W/L PS Settings");

            using (WirelineSettingsForm form = new WirelineSettingsForm()) {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }

            // Runs after the settings dialog closes, whatever its result.
            MainForm.ReloadOpenMainForms();
        }

        //Direct set both the outgoing and return current
        private void ButtonDelta_Click(object sender, EventArgs e)
        {
            Talvevex.Communication.Logger.WriteOperator("");
            Talvevex.Communication.Logger.WriteOperator("Main > Delta Current Settings");

            using (DeltaCurrentDialog form = new DeltaCurrentDialog() )
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }

            // Runs after the dialog closes, whatever its result.
            Program.ControlFire.ActiveString.UpdateDeltaCurrents();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //Manage the RTB with a document with the messages that we have
        private void ManageDetailsSection()
        {
            // The document is rebuilt from scratch on each call: error paragraphs are centred with
            // a left indent of 50, and detail paragraphs are left-aligned with no indent.
            ParagraphDocument builder = new ParagraphDocument();
            builder.LeftIndent = 50;
            builder.ParagraphAlignment = RadTextAlignment.Center;

            foreach (string message in errorMessages)
            {
                builder.AddParagraph(message, System.Drawing.Color.Red, "Segoe UI", 14, FontWeights.SemiBold);
            }
            buttonDetails.Visible = detailMessages.Count > 0;

            if (mIsDetailsShown)
            {
                builder.LeftIndent = 0;
                builder.ParagraphAlignment = RadTextAlignment.Left;

                foreach (string message in detailMessages)
                {
                    builder.AddParagraph(message, System.Drawing.Color.Black, "Segoe UI", 14, FontWeights.Normal);
                }
            }
            // The old sections are cleared before the new document replaces the old one.
            textEditor.Document.Sections.Clear();
            textEditor.Document = builder.Document;
            textEditor.Refresh();
        }

        private void AdjustRTBSize()
        {
            // The caret moves to the end and a view point is requested for it; the result is
            // discarded, and the scroll bar maximum is read afterwards.
            textEditor.RichTextBoxElement.Document.CaretPosition.MoveToLastPositionInDocument();
            textEditor.RichTextBoxElement.ActiveEditorPresenter.GetViewPointFromDocumentPosition(textEditor.Document.CaretPosition);
            // The height follows the content height plus a margin, with a minimum of 150.
            Height = Math.Max(150, textEditor.RichTextBoxElement.VerticalScrollBar.Maximum + kHeightAdjustmentForText);
            Refresh();
        }
        #endregion  

        #region Designer

        /// <summary>
        /// Disposes designer components, if any, before the base form.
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
        /// The editor is read-only, paged and has no horizontal scrolling; the table puts the
        /// editor in row 0 and the button panel in row 1, and every button click and form event is
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.office2010BlueTheme1 = new Office2010BlueTheme();
            this.textEditor = new RadRichTextEditor();
            this.buttonPS = new RadButton();
            this.buttonDelta = new RadButton();
            this.buttonDetails = new RadButton();
            this.buttonClose = new RadButton();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panel = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditor
            // 
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.BorderColor = System.Drawing.Color.White;
            this.textEditor.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.textEditor.IsReadOnly = true;
            this.textEditor.LayoutMode = DocumentLayoutMode.Paged;
            this.textEditor.Name = "textEditor";
            this.textEditor.TabStop = false;
            this.textEditor.ThemeName = "Office2010Blue";
            // 
            // buttonPS
            // 
            resources.ApplyResources(this.buttonPS, "buttonPS");
            this.buttonPS.Name = "buttonPS";
            this.buttonPS.TextWrap = true;
            this.buttonPS.ThemeName = "Office2010Blue";
            this.buttonPS.Click += new System.EventHandler(this.ButtonPS_Click);
            // 
            // buttonDelta
            // 
            resources.ApplyResources(this.buttonDelta, "buttonDelta");
            this.buttonDelta.Name = "buttonDelta";
            this.buttonDelta.TextWrap = true;
            this.buttonDelta.ThemeName = "Office2010Blue";
            this.buttonDelta.Click += new System.EventHandler(this.ButtonDelta_Click);
            // 
            // buttonDetails
            // 
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.TextWrap = true;
            this.buttonDetails.ThemeName = "Office2010Blue";
            this.buttonDetails.Click += new System.EventHandler(this.OnDetailsButtonClick);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TextWrap = true;
            this.buttonClose.ThemeName = "Office2010Blue";
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.textEditor, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panel, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.buttonDetails);
            this.panel.Controls.Add(this.buttonClose);
            this.panel.Controls.Add(this.buttonPS);
            this.panel.Controls.Add(this.buttonDelta);
            this.panel.Name = "panel";
            // 
            // ErrorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormError";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new FormClosingEventHandler(this.formError_FormClosing);
            this.Load += new System.EventHandler(this.formLoad);
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
