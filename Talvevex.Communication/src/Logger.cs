using System;
using System.IO;

namespace Talvevex.Communication
{
    /// <summary>
    /// The logs of the active tool string, in FolderPath: the operator log FileName.txt and the
    /// port commands log FileName.log. Nothing is written while FolderPath or FileName is unset.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();

        public static string FileName { get; set; }
        public static string FolderPath { get; set; }

        /// <summary>Raised with each message shown to the operator.</summary>
        public static event EventHandler<OperatorEventArgs> OperatorDone;

        /// <summary>Adds a line to the port commands log.</summary>
        public static void Write(string text)
        {
            Append(".log", text);
        }

        /// <summary>Adds a line to the operator log.</summary>
        public static void WriteOperator(string text)
        {
            Append(".txt", text);
        }

        /// <summary>Adds a line to the operator log and shows it to the operator.</summary>
        public static void ShowOperator(string text)
        {
            WriteOperator(text);
            OperatorDone?.Invoke(null, new OperatorEventArgs(text));
        }

        public static void DeleteLogFiles()
        {
            lock (sync)
            {
                try
                {
                    File.Delete(GetPath(".log"));
                    File.Delete(GetPath(".txt"));
                }
                catch
                {
                }
            }
        }

        private static string GetPath(string extension)
        {
            return Path.Combine(FolderPath, FileName + extension);
        }

        private static void Append(string extension, string text)
        {
            if (string.IsNullOrEmpty(FolderPath) || string.IsNullOrEmpty(FileName))
                return;
            lock (sync)
            {
                try
                {
                    string line = string.IsNullOrEmpty(text) ? "" : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff  ", StringHelper.InvariantCulture) + text;
                    File.AppendAllText(GetPath(extension), line + Environment.NewLine);
                }
                catch
                {
                }
            }
        }
    }

    public class OperatorEventArgs : EventArgs
    {
        public OperatorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
