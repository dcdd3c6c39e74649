namespace Kinect
{
	/// <summary>
	/// The enumeration values for image resolutions supported by the NUI Image Camera API.
	/// </summary>
	public enum NuiImageResolution
	{
		/// <summary>
		/// Invalid image resolution.
		/// </summary>
		resolutionInvalid = -1,

		/// <summary>
		/// Names give width by height; the values are fixed codes, not pixel counts.
		/// </summary>
		resolution80x60 = 0,

		resolution320x240 = 1,

		resolution640x480 = 2,

		resolution1280x1024 = 3
	}
}
