using System.Drawing;
using System.Windows.Forms;

namespace GunControl
{
    /// <summary>
    /// Helpers for the plot windows.
    /// </summary>
    public class PlotHelper
    {
        public static PlotHelper Instance { get; } = new PlotHelper();

        /// <summary>
        /// Colours every occurrence of text in the box, to make it stand out.
        /// </summary>
        public void ColorizeRichTextBoxText(RichTextBox textBox, string text, Color foreColor, Color backColor)
        {
            if (string.IsNullOrEmpty(text)) return;
            for (int index = textBox.Text.IndexOf(text); index >= 0; index = textBox.Text.IndexOf(text, index + text.Length))
            {
                textBox.Select(index, text.Length);
                textBox.SelectionColor = foreColor;
                textBox.SelectionBackColor = backColor;
            }
            textBox.Select(0, 0);
        }
    }
}
