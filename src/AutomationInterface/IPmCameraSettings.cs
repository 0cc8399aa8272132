using System.Runtime.InteropServices;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.VideoCapturing;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera settings.
	/// </summary>
	[ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	
	public interface IPmCameraSettings
	{
		/// <summary>
		/// Property to set the framerate for the recording.
		/// </summary>
		double Framerate
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the attached camera supports the exposure property or not.
		/// </summary>
		bool ExposureSupported
		{
			get;
		}

		/// <summary>
		/// Property to set an adjusted exposure time by hand.
		/// </summary>
		double ExposureTime
		{
			// Check ExposureSupported before setting this value.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the attached camera supports the automatic exposure property.
		/// </summary>
		bool AutoExposureSupported
		{
			get;
		}

		/// <summary>
		/// Property to set the auto exposure to true (automatic) or false (manually).
		/// </summary>
		bool AutoExposure
		{
			get;
			// Check AutoExposureSupported before switching to automatic.
			set;
		}

        /// <summary>
        /// Property to set the color mode; actually monochrome and color are supported.
        /// </summary>
        PmCameraSettings.ColorModus ColorMode
        {
            get;
            set;
        }

		/// <summary>
		/// Provides access to interface IPmCameraViewportSettings to set and read the image size.
		/// </summary>
		IPmCameraViewportSettings Viewport
		{
			// Read-only accessor. Image size is changed through the returned object.
			get;
		}

		/// <summary>
		/// Sets the camera settings to default.
		/// </summary>
		void SetAllDefault();
	}
}
