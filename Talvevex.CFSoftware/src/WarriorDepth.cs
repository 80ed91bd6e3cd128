/*
 * Loads the depth library at run time and binds its three exports to delegates, using dlopen/dlsym
 * on Unix and LoadLibrary/GetProcAddress elsewhere. Start first stops any running session, then
 * loads the file, binds the functions and calls the start export. IsStarted records the result and
 * gates both DepthInFeet and Stop. Any failure while loading or binding leaves IsStarted false.
 * GetLibraryFileNameFromRegistry supplies a file name registered on the machine.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The logging depth from the depth system's library (WDBase32.dll), loaded from the path the
	/// user chose: WDStart() starts it (non-zero = started), WDGetDepthFeet() gives the depth in
	/// feet and WDStop() stops it.
	/// </summary>
	public class WarriorDepth
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int StartFunction();
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate double DepthFunction();
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate void StopFunction();

		[DllImport("kernel32", CharSet = CharSet.Ansi)] private static extern IntPtr LoadLibrary(string fileName);
		[DllImport("kernel32", CharSet = CharSet.Ansi)] private static extern IntPtr GetProcAddress(IntPtr module, string name);
		[DllImport("libdl.so.2")] private static extern IntPtr dlopen(string fileName, int flags);
		[DllImport("libdl.so.2")] private static extern IntPtr dlsym(IntPtr module, string name);

		private const string RegistryKeyPath = @"SOFTWARE\Warrior";
		private const string RegistryValue = "LibraryFileName";

		private DepthFunction m_GetDepth;
		private StopFunction m_Stop;

		public bool IsStarted { get; private set; }

		public float DepthInFeet
		{
			// Returns 0 while not started, so callers never reach an unbound delegate.
			get { return IsStarted ? (float)m_GetDepth() : 0f; }
		}

		public float DepthInMeters
		{
			get { return DepthConverter.FeetToMeters(DepthInFeet); }
		}

		public bool Start(string libraryFileName)
		{
			Stop();
			try
			{
				bool isUnix = Environment.OSVersion.Platform == PlatformID.Unix;
				// A null or empty name skips loading, so Start returns false.
				IntPtr library = string.IsNullOrEmpty(libraryFileName) ? IntPtr.Zero
					: isUnix ? dlopen(libraryFileName, 2) : LoadLibrary(libraryFileName);
				if (library != IntPtr.Zero)
				{
					Func<string, IntPtr> symbol = name => isUnix ? dlsym(library, name) : GetProcAddress(library, name);
					StartFunction start = Marshal.GetDelegateForFunctionPointer<StartFunction>(symbol("WDStart"));
					m_GetDepth = Marshal.GetDelegateForFunctionPointer<DepthFunction>(symbol("WDGetDepthFeet"));
					m_Stop = Marshal.GetDelegateForFunctionPointer<StopFunction>(symbol("WDStop"));
					// The start export is called only after all three symbols are bound; if any
					// export is missing, binding throws first and IsStarted stays false.
					IsStarted = start() != 0;
				}
			}
			catch
			{
			}
			return IsStarted;
		}

		public void Stop()
		{
			// Stop can be called before any Start, because m_Stop is reached only after start
			// returned non-zero.
			if (IsStarted) m_Stop();
			IsStarted = false;
		}

		/// <summary>
		/// The library the depth system's installer registered, if any.
		/// </summary>
		public static bool GetLibraryFileNameFromRegistry(out string fileName)
		{
			fileName = "";
			try
			{
				// A missing key, a missing value or a non-string value all give an empty name and
				// a false result.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKeyPath))
					fileName = key == null ? "" : key.GetValue(RegistryValue, "") as string ?? "";
			}
			catch
			{
			}
			return fileName.Length > 0;
		}
	}
}
