namespace Kinect
{
    /// <summary>
    /// The enumeration values that describe whether the complete skeleton is being tracked or only the center point of the skeleton (position).
    /// </summary>
    public enum NuiSkeletonTrackingState
    {
        /// <summary>
        /// The skeleton is not currently being tracked.
        /// </summary>
        NotTracked = 0,

        /// <summary>
        /// The position of the skeleton is being tracked but the joints are not.
        /// </summary>
        PositionOnly,		// we've only received the center point of the skeleton

        /// <summary>
        /// The skeleton is being fully tracked.
        /// </summary>
        SkeletonTracked		// we're tracking the skeleton
    }
}
