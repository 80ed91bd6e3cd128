/*
 * Holds named numeric codes: byte digit values, enums for mode, level and state with explicit
 * values from zero, and integer size bounds.
 */
namespace App.Codes
{
	/// <summary>
	/// Each constant's value equals the digit in its name.
	/// </summary>
	internal static class DigitConstants
	{

		public const byte Digit0 = 0;

		public const byte Digit1 = 1;

		public const byte Digit2 = 2;

		public const byte Digit3 = 3;

		public const byte Digit4 = 4;

		public const byte Digit5 = 5;

		public const byte Digit6 = 6;

		public const byte Digit7 = 7;

		public const byte Digit8 = 8;

		public const byte Digit9 = 9;
	}

	internal enum Mode
	{

		First = 0x0,

		Second = 0x1,

		Third = 0x2,

		Fourth = 0x3,
	}

	internal enum Level
	{

		Low = 0x0,

		Medium = 0x1,

		High = 0x2,
	}

	/// <summary>
	/// The bounds are ordered MinSize 8 &lt; DefaultSize 128 &lt; MaxSize 1536, so the default lies
	/// inside the range.
	/// </summary>
	internal static class SizeLimits
	{

		public const int MaxSize = 1536;

		public const int DefaultSize = 128;

		public const int MinSize = 8;
	}

	internal enum State
	{

		Idle = 0x0,

		Running = 0x1,

		Paused = 0x2,

		Stopped = 0x3,

		Failed = 0x4,

		Closed = 0x5,
	}

} // namespace App.Codes
