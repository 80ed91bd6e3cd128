/*
 * Fixed row lengths in words for the three block kinds.
 */
namespace App.Codes
{
	static class RowSizes
	{
		public const int SmallRowSize = 32;
		public const int LargeRowSize = 512;
		public const int TinyRowSize = 16;
	}
}
