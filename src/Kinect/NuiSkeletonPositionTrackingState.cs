using System;

namespace Kinect
{
    /// <summary>
    /// Flags to indicate whether a position has actually been measured or whether it is simply an estimated best fit based on the set of measurements currently known about.
    /// </summary>
    public enum NuiSkeletonPositionTrackingState
    {
        /// <summary>
        /// This position has not been tracked, and the skeleton position given is our best guess.
        /// </summary>
        NotTracked = 0,

        /// <summary>
        /// The skeleton position given represents our best estimate based on other position values.
        /// </summary>
        Inferred,					

        /// <summary>
        /// This skeleton position was tracked.
        /// </summary>
        Tracked						
    }
}
