using System;

namespace Kinect
{
    /// <summary>
    /// Possible flags to use in NuiInitialize
    /// </summary>
    [Flags]
    public enum NuiInitializeFlags : uint
    {
        /// <summary>
        /// The runtime initializes with NUI_IMAGE_TYPE_DEPTH_AND_PLAYER_INDEX.
        /// </summary>
        UsesDepthAndPlayerIndex = 0x00000001,

        /// <summary>
        /// The runtime initializes with NUI_IMAGE_TYPE_COLOR.
        /// </summary>
        UsesColor               = 0x00000002,

        /// <summary>
        /// The runtime initializes with NUI_INITIALIZE_FLAG_USES_SKELETON.
        /// </summary>
        UsesSkeleton            = 0x00000008,

        /// <summary>
        /// The runtime initializes with NUI_INITIALIZE_FLAG_USES_DEPTH.
        /// </summary>
        UsesDepth               = 0x00000020
    }
}
