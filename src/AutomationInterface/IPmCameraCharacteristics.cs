using torneTec.PlatformObjects.VideoCapturing;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the characteristics of a camera
	/// </summary>
	[ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPmCameraCharacteristics
	{
		/// <summary>
		/// Indicates the maximal and minimal maximum framerate the selected camera can deliver as a formated range string.
		/// </summary>
		string FramerateRangeString
		{
			// IUnknown-based COM interface: keep the member order stable. Each RangeString
			// property is the formatted pair of the matching minimum and maximum properties.
			get;
		}

		/// <summary>
		/// Indicates the maximum framerate the selected camera can deliver.
		/// </summary>
		double MaximalFramerate
		{
			// Paired with MinimalFramerate and presented together in FramerateRangeString.
			get;
		}

		/// <summary>
		/// Indicates the minimal maximum framerate the selected camera can deliver.
		/// </summary>
		double MinimalFramerate
		{
			get;
		}

		/// <summary>
		/// Indicates the range of the maximal exposure time the selected camera supports as a formated range string.
		/// </summary>
		string ExposureTimeRangeString
		{
			// The formatted form of MinExposureTime and MaxExposureTime.
			get;
		}

		/// <summary>
		/// Indicates the maximal exposure time the selected camera supports.
		/// </summary>
		double MaxExposureTime
		{
			get;
		}

		/// <summary>
		/// Indicates the minimal exposure time the selected camera supports.
		/// </summary>
		double MinExposureTime
		{
			get;
		}

		/// <summary>
		/// Indicates the maximal and the minimal image width the selected camera supports as formated range string.
		/// </summary>
		string ImageWidthRangeString
		{
			// The formatted form of MinimalImageWidth and MaximalImageWidth.
			get;
		}

		/// <summary>
		/// Indicates the maximal image width the selected camera supports.
		/// </summary>
		int MaximalImageWidth
		{
			get;
		}

		/// <summary>
		/// Indicates the minimal image width the selected camera supports.
		/// </summary>
		int MinimalImageWidth
		{
			get;
		}

		/// <summary>
		/// Indicates the maximal and the minimal image height the selected camera supports as formated range string.
		/// </summary>
		string ImageHeightRangeString
		{
			// The formatted form of MinimalImageHeight and MaximalImageHeight.
			get;
		}

		/// <summary>
		/// Indicates the maximal image height the selected camera supports.
		/// </summary>
		int MaximalImageHeight
		{
			get;
		}

		/// <summary>
		/// Indicates the minimal image height the selected camera supports.
		/// </summary>
		int MinimalImageHeight
		{
			get;
		}

		/// <summary>
		/// Indicates the maximal data rate of the camera according to its actual settings (e.g. framerate, image size).
		/// </summary>
		string Datarate
		{
			// A string, not a number, and it depends on the current settings, so it changes when
			// framerate or image size change.
			get;
		}
	}
}
