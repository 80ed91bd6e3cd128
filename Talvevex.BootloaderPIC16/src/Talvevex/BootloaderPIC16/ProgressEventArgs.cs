/*
 * Carries one progress report, a done flag and a message, both fixed at construction because the
 * setters are private.
 */
using System;

namespace Talvevex.BootloaderPIC16
{
	public class ProgressEventArgs : EventArgs
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isDone;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string message;
		/// <summary>
		/// The message defaults to empty when only the flag is given.
		/// </summary>
		public ProgressEventArgs(
			bool isDone,
			string message = "")
		{
			IsDone = isDone;
			Message = message;
		}

		public bool IsDone {
			get { return isDone; }
			private set { isDone = value; }
		}

		public string Message {
			get { return message; }
			private set { message = value; }
		}
	}
}
