/*
 * Shows a topmost agreement dialog with read-only text, a picture, a checkbox and one button, and
 * reports the choice through DialogResult. The result starts as No and becomes Yes only if the box
 * is checked when the button is clicked. Toggling the checkbox relabels the button between
 * Continue and Cancel. A static flag remembers agreement across instances, so the operator log
 * gets a single agreement entry per process.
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
    public class OnTheFlyAgreementForm : RadForm
    {
        private PictureBox pictureBox;
        private RichTextBox textBox;
        private RadCheckBox checkBox;
        private RadButton button;
        private Office2010BlueTheme office2010BlueTheme;
        private IContainer components = null;

        /// <summary>
        /// This will be true after the operator has agreed once.
        /// </summary>
        public static bool HasUserAlreadyAgreed { get; private set; } = false;

        public OnTheFlyAgreementForm()
        {
            InitializeComponent();
            // Starts as No so that clicking the button with the box unchecked closes the form as a
            // refusal.
            DialogResult = DialogResult.No;  // Prepare for the worst case
        }

        /// <summary>
        /// Translates Telerik's [answer] to what I need.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (checkBox.Checked)
            {
                // Log the agreement statement once.
                if (!HasUserAlreadyAgreed) Logger.WriteOperator("On-The-Fly Agreement > I have read and agreed");
                // Static, so later instances in the same process see the earlier agreement and
                // skip the log line.
                HasUserAlreadyAgreed = true;
                DialogResult = DialogResult.Yes;
            }
            Close();  // Gets rid of this window
        }

        /// <summary>
        /// Changes what the button says to coincide with the Telerik's 2-state checkbox.
        /// </summary>
        private void CheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The ampersand marks the access-key letter, giving Alt+C in both states.
            button.Text = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On ? "&Continue" : "&Cancel";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OnTheFlyAgreementForm));
            textBox = new RichTextBox();
            checkBox = new RadCheckBox();
            button = new RadButton();
            office2010BlueTheme = new Office2010BlueTheme();
            pictureBox = new PictureBox();
            ((ISupportInitialize)checkBox).BeginInit();
            ((ISupportInitialize)button).BeginInit();
            ((ISupportInitialize)pictureBox).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // textBox
            resources.ApplyResources(textBox, "textBox");
            textBox.BackColor = Color.White;
            textBox.BorderStyle = BorderStyle.None;
            textBox.Name = "textBox";
            textBox.ReadOnly = true;
            textBox.TabStop = false;
            // checkBox
            resources.ApplyResources(checkBox, "checkBox");
            checkBox.Name = "checkBox";
            checkBox.ThemeName = "Office2010Blue";
            checkBox.ToggleStateChanged += new StateChangedEventHandler(CheckBox_ToggleStateChanged);
            // button
            resources.ApplyResources(button, "button");
            button.Name = "button";
            button.ThemeName = "Office2010Blue";
            button.Click += new EventHandler(Button_Click);
            // pictureBox
            resources.ApplyResources(pictureBox, "pictureBox");
            pictureBox.Image = ImageResources.OTF;
            pictureBox.Name = "pictureBox";
            pictureBox.TabStop = false;
            // form
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(button);
            Controls.Add(checkBox);
            Controls.Add(textBox);
            Controls.Add(pictureBox);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "FormOnTheFlyAgreement";
            RootElement.ApplyShapeToControl = true;
            RootElement.MaxSize = new Size(0, 0);
            ShowIcon = false;
            ThemeName = "Office2010Blue";
            TopMost = true;
            ((ISupportInitialize)checkBox).EndInit();
            ((ISupportInitialize)button).EndInit();
            ((ISupportInitialize)pictureBox).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
