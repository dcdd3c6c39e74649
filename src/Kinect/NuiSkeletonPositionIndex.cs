/*
 * Joint indices numbered 0 to 19, HipCenter to FootRight, usable as array positions; Count equals
 * 20, the number of joints.
 */
namespace Kinect
{
    /// <summary>
    /// Indices of tracked points on a user.
    /// </summary>
    public enum NuiSkeletonPositionIndex
    {
        HipCenter = 0,
        Spine,
        ShoulderCenter,
        Head,
        ShoulderLeft,
        ElbowLeft,
        WristLeft,
        HandLeft,
        ShoulderRight,
        ElbowRight,
        WristRight,
        HandRight,
        HipLeft,      
        KneeLeft,
        AnkleLeft,
        FootLeft,
        HipRight,     
        KneeRight,
        AnkleRight,
        FootRight,
        Count
    }
}
