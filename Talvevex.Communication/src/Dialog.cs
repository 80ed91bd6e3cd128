/*
 * Thin helpers over MessageBox.Show that fix the buttons and icon for each kind of message. Only
 * ShowError sets a title; the others pass an empty caption.
 */
using System.Windows.Forms;

using System.Xml.Serialization;

using MelleBex;

namespace Talvevex.Communication
{
    public static class Dialog
    {

        public static void ShowError(string text)
        {
            // The result is discarded because only an OK button is shown.
            MessageBox.Show(text, Strings.Common_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        public static void ShowInfo(string text)
        {
            MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The caller tests the result for DialogResult.Yes or DialogResult.No.
        /// </summary>
        public static DialogResult AskYesNo(string text)
        {
            return MessageBox.Show(text, "",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowRetryCancel(string text)
        {
            return MessageBox.Show(text, "",
                     MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
        }
    }
}
