using System.Runtime.InteropServices;
using UnityEngine;

namespace Kinect
{
	/// <summary>
	/// One skeleton of a skeleton frame, copied from native memory with 4-byte packing, so its
	/// fields keep the native order and the two 20-entry arrays keep their size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct NuiSkeletonData
	{
		public NuiSkeletonTrackingState eTrackingState;
		public uint dwTrackingID;
		public uint dwEnrollmentIndex_NotUsed;
		public uint dwUserIndex;
		public Vector4 Position;

		/// <summary>
		/// One position per NuiSkeletonPositionIndex.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public Vector4[] SkeletonPositions;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public NuiSkeletonPositionTrackingState[] eSkeletonPositionTrackingState;

		public uint dwQualityFlags;
	}
}
