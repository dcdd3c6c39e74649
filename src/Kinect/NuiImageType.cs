using System.Linq;

namespace Kinect
{
    /// <summary>
    /// The enumeration values for image types supported by the NUI Image Camera API.
    /// </summary>
    public enum NuiImageType
    {
        /// <summary>
        /// The depth data stream where each pixel contains the distance (in millimeters) from the depth sensor plane to the nearest object. Bits 0 through 11 hold the depth value. Bits 12 and 15 are reserved, and should always be zero.
        /// </summary>
        DepthAndPlayerIndex = 0,

        /// <summary>
        /// The color image data stream where each pixel contains a color encoded in 32-bit sRGB (using 8 bits each for red, green, blue, and alpha).
        /// </summary>
        Color = 1,

        /// <summary>
        /// The color image data stream where each pixel contains a color encoded in 16bpp YUY2 YCbCr. ***UNSUPPORTED LAYOUT. DO NOT USE***
        /// </summary>
        ColorYUV = 2,

        /// <summary>
        /// The color image data stream where each pixel contains color values as transmitted from the sensor over USB in 16bpp UYVY format. ***UNSUPPORTED LAYOUT. DO NOT USE***
        /// </summary>
        ColorRawYUV = 3,

        /// <summary>
        /// The depth data stream.
        /// </summary>
        Depth = 4
    }
}
