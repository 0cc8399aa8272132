using torneTec.PlatformObjects.VideoCapturing;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the advanced camera settings.
	/// </summary>
	[ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPmCameraAdvancedSettings
	{
		/// <summary>
		/// Specifies whether the size of a camera image acquisition should be adjusted portionally to the difference of the camera operation speed and the platform measurement speed. 
		/// If this property has been set to true by the hardware a factor is used.
		/// </summary>
		bool UseCustomSize
		{
			// IUnknown-based COM interface: keep the member order stable for compiled clients.
			get;
			set;
		}

		/// <summary>
		///  Specifies the double buffer size of a camera image acquisition as a formated string. The size is calculated portionally to the difference of the camera operation speed and the platform measuring speed.
		///  The value is calculated by the PmCameraAdvancedSettings interface.
		/// </summary>
		string MeasurementArraySizeString
		{
			get;
			// The formatted text form of MeasurementArraySize. Both describe the same size.
			set;
		}

		/// <summary>
		///  Specifies the double buffer size of a camera image acquisition in bytes. The size is calculated portionally to the difference of the camera operation speed and the platform measuring speed.
		///  The value is calculated by the PmCameraAdvancedSettings interface.
		/// </summary>
		double MeasurementArraySize
		{
			get;
			set;
		}

		/// <summary>
		/// Specifies the maximum number ( one to three ) of image recordings that the platform is able to handle.
		/// </summary>
		int SimultaneousRecordings
		{
			get;
			// Documented range is one to three. Nothing in this interface enforces it.
			set;
		}
	}
}
