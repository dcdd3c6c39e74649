/*
 * Sequential, 4-byte-packed image frame header for interop; pixel data is not held here but
 * reached through the native pointer pFrameTexture.
 */
using System;
using System.Runtime.InteropServices;

namespace Kinect
{
	/// <summary>
	/// Image frame.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct NuiImageFrame
	{
		public long liTimeStamp;

		public uint dwFrameNumber;

		//NUI_IMAGE_TYPE
		public NuiImageType eImageType;

		//NUI_IMAGE_RESOLUTION
		public NuiImageResolution eResolution;

		//INuiFrameTexture*
		public IntPtr pFrameTexture;

		/// <summary>
		/// Unused fields are still declared because sequential marshaling depends on every field's
		/// size and order.
		/// </summary>
		public uint dwFrameFlags_NotUsed;

		public NuiImageViewArea ViewArea_NotUsed;
	}
}
