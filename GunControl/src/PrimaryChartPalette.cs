/*
 * Chart palette with four fixed colors in order blue, red, green and gray, each entry using one
 * color for both values.
 */
using System.Drawing;
using Telerik.WinControls.UI;
namespace GunControl
{
    public class PrimaryChartPalette : ChartPalette
    {
        public PrimaryChartPalette()
        {
            GlobalEntries.Add(Color.Blue, Color.Blue);
            GlobalEntries.Add(Color.Red, Color.Red);
            GlobalEntries.Add(Color.Green, Color.Green);
            GlobalEntries.Add(Color.Gray, Color.Gray);           
        }
    }
}
