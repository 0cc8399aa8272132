using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera image size properties in CameraSettings.
	/// </summary>

	[ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPmCameraViewportSettings
	{
		/// <summary>
		/// Property to set the width of the image.
		/// </summary>
		int ImageWidth
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
			set;
		}

		/// <summary>
		/// Property to set the height of the image.
		/// </summary>
		int ImageHeight
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the image size can be setted freely or not.
		/// </summary>
		bool OffsetXSupported
		{
			// Check this flag before writing ImagePosX.
			get;
		}

		/// <summary>
		/// Indicates whether the image size can be setted freely or not.
		/// </summary>
		bool OffsetYSupported
		{
			// Check this flag before writing ImagePosY.
			get;
		}


		/// <summary>
		/// Property to set the offset X of an image.
		/// </summary>
		int ImagePosX
		{
			get;
			set;
		}

		/// <summary>
		/// Property to set the image offset Y of an image.
		/// </summary>
		int ImagePosY
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether an automatic horizontal flip is supported or not.
		/// </summary>
		bool HorizontalFlipSupported
		{
			// Check this flag before setting FlipHorizontal.
			get;
		}

		/// <summary>
		/// Indicates whether an automatic vertical flip is supported or not.
		/// </summary>
		bool VerticalFlipSupported
		{
			// Check this flag before setting FlipVertical.
			get;
		}

		/// <summary>
		/// Indicates whether an automatic horizontal flip is enable or not.
		/// </summary>
		bool FlipHorizontal
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether an automatic vertical flip is enable or not.
		/// </summary>
		bool FlipVertical
		{
			get;
			set;
		}
	}
}
