using System;
using System.Runtime.InteropServices;
namespace Kinect
{
    /// <summary>
    /// Buffer used to hold depth data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct DepthBuffer
    {
        /// <summary>
        /// Depth data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 76800)]
        public short[] pixels;
    }
}
