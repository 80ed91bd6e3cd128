using System.Collections.Generic;

namespace GunControl
{
    /// <summary>
    /// Reads the per-switch error texts of a scan or a verification, where an empty text means no
    /// error.
    /// </summary>
    public static class ValidationHelper
    {
        public static bool HasErrors(List<string> errors)
        {
            return errors.Exists(error => !string.IsNullOrEmpty(error));
        }

        /// <summary>
        /// The errors one per line under the summary title, or an empty string when there are none.
        /// </summary>
        public static string GetSummary(List<string> errors)
        {
            List<string> found = errors.FindAll(error => !string.IsNullOrEmpty(error));
            return found.Count == 0 ? "" : Strings2.SummaryDetoErrors + ":\n\n" + string.Join("\n", found);
        }
    }
}
