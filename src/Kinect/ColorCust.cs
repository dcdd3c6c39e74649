/*
 * One pixel as four sequential bytes: blue, green, red, then alpha.
 */
using System.Runtime.InteropServices;

namespace Kinect {
	/// <summary>
	/// Color value
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct ColorCust
	{
		public byte b, g, r, a;
	}
}
