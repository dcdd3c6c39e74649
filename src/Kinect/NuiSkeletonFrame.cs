using System.Runtime.InteropServices;
using UnityEngine;

namespace Kinect
{
    /// <summary>
    /// Represents one complete frame of skeletal data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct NuiSkeletonFrame
    {
		/// <summary>
		/// This struct is copied from native memory with 4-byte packing. The timestamp, frame
		/// number, flags, the two Vector4 planes and the fixed six-entry SkeletonData array must
		/// stay in this order and size. Adding, removing or reordering a field shifts every later
		/// member and corrupts the skeleton data read from the sensor.
		/// </summary>
		public long liTimeStamp;

        /// <summary>
        /// The frame number of the skeleton event.
        /// Each time the Microsoft Kinect NUI processes a skeleton frame, it increments
        /// the frame number. You can use this number to help you determine the time at which the
        /// skeleton event was processed.
        /// </summary>
        public uint dwFrameNumber;

        /// <summary>
        /// Skeleton flags that indicate skeleton frame quality.
        /// dwFlags can contain the bit flag value NUI_SKELETON_FRAME_FLAG_UPPER_BODY_ONLY
        /// to indicate upper body only. NUI_SKELETON_FRAME_FLAG_UPPER_BODY_ONLY will be set
        /// when the NUI is initialized to track upper body skeletons and when 20-joint skeleton
        /// mode is chosen at initialization. NUI_SKELETON_FRAME_FLAG_UPPER_BODY_ONLY can also
        /// be set when the NUI is initialized to track skeleton only when in near range mode.
        /// It is important to note that NUI_SKELETON_FRAME_FLAG_UPPER_BODY_ONLY will not be
        /// set if the NUI was initialized to track upper-body skeletons only and depth information
        /// is not enabled. For more information, see NuiSkeletonTrackingFlags.
        /// </summary>
        public uint dwFlags;

        /// <summary>
        /// Vector that describes the floor plane.
        /// 
        /// The vector is valid only for the frame on which it is queried.
        /// The floor is only available in the skeleton frame if the sensor is tilted.
        /// The vFloorClipPlane member of NUI_SKELETON_FRAME contains the normalized coefficients of a (floor)
        /// plane equation of the form Ax + By + Cz + D, where C is the floor normal vector.
        /// Only when the angle is 0 does C become 1 and one can be assured that A, B, and D will also be 0.
        /// The device sets vFloorClipPlane equal to the zero vector periodically when no valid floor is found.
        /// </summary>
        public Vector4 vFloorClipPlane;

        /// <summary>
        /// Normalized coefficients of the floor.
        /// The plane equation is of the form Ax + By + Cz + D = 0.
        ///
        /// x and z are pointing to the 'right' (application specific) and 'up' of the camera respectively.
        ///
        /// Given a point p on the floor, (on a skeleton for example) elevation can then be calculated by Ax + By + Cz + D,
        /// where A-D are the plane coefficients.
        /// </summary>
        public Vector4 vNormalToGravity;

        /// <summary>
        /// Collection of skeleton data.
        /// 
        /// If skeletal tracking is not currently enabled (see NUI_INITIALIZE_FLAG_USES_SKELETON),
        /// the returned data will always have 0 for the number of valid skeletons. In this event
        /// the member of the structure NUI_SKELETON_FRAME (SkeletonData) is an array of NUI_SKELETON_DATA structures,
        /// where the array is NUI_SKELETON_COUNT (6) in size. The structure consists of data for
        /// all tracked skeletons, where array entries for skeletons that are not tracked remain empty.
        /// If skeletal tracking is enabled, that array is searched for NUI_SKELETON_DATA entries (skeletons)
        /// that are actively being tracked. The eTrackingState member of the NUI_SKELETON_DATA structure for each of
        /// these indicates the state of tracking for that skeleton.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public NuiSkeletonData[] SkeletonData;
    }
}
