using System;
using System.Runtime.InteropServices;

namespace Kinect
{
    /// <summary>
    /// Buffer used to hold color (RGB) data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct ColorBuffer
    {
        /// <summary>
        /// Color value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 307200)]
        public ColorCust[] pixels;
    }
}
