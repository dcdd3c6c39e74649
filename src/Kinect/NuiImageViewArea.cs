/*
 * Only private unused fields; it occupies space within NuiImageFrame's sequential layout.
 */
using System.Runtime.InteropServices;

namespace Kinect
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct NuiImageViewArea
	{
		private int eDigitalZoom_NotUsed;
		private long lCenterX_NotUsed;
		private long lCenterY_NotUsed;
	}
}
