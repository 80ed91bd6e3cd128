using System.Collections.Generic;
using System.Globalization;

namespace GunControl
{
    /// <summary>
    /// The detonator result of one scanned switch, as the create dialog shows it in its Deto and
    /// Voltage columns; Error is empty when the switch reported none.
    /// </summary>
    public class ResultRow
    {
        public ResultRow() : this("", float.NaN, "")
        {
        }

        public ResultRow(string deto, float voltage, string error)
        {
            Deto = deto ?? "";
            // No voltage (NaN) shows as an empty cell.
            Voltage = float.IsNaN(voltage) ? "" : voltage.ToString("0.0", CultureInfo.InvariantCulture);
            Error = error ?? "";
        }

        public string Deto { get; }
        public string Voltage { get; }
        public string Error { get; }
    }

    /// <summary>
    /// One ResultRow per scanned switch, in string order.
    /// </summary>
    public class ResultRowCollection : List<ResultRow>
    {
        /// <summary>True after Evaluate when any row holds an error.</summary>
        public bool HasErrors { get; private set; }

        public new void Clear()
        {
            base.Clear();
            HasErrors = false;
        }

        public void Evaluate()
        {
            HasErrors = ValidationHelper.HasErrors(ConvertAll(row => row.Error));
        }

        public string GetErrorSummary()
        {
            return ValidationHelper.GetSummary(ConvertAll(row => row.Error));
        }
    }
}
