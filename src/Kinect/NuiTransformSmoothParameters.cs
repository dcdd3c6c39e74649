/*
 * Five sequential, 4-byte-packed floats carrying transform smoothing settings in a marshalable
 * shape.
 */
using System.Runtime.InteropServices;

namespace Kinect
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct NuiTransformSmoothParameters
	{
		public float fSmoothing;
		public float fCorrection;
		public float fPrediction;
		public float fJitterRadius;
		public float fMaxDeviationRadius;
	}
}
