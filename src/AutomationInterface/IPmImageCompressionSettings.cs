using System.Runtime.InteropServices;
using torneTec.PlatformObjects.VideoCapturing;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera image compression settings in CameraSettings.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmImageCompressionSettings
	{

		/// <summary>
		/// Property to set image compression to true or false.
		/// </summary>
		bool ImageCompression
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
			set;
		}

		/// <summary>
		/// Property to set image compression quality (in steps of 5 from 0 to 100 or off).
		/// </summary>
		int CompressionQuality
		{
			get;
			// Documented as 0 to 100 in steps of 5, or off. The interface itself does not enforce
			// this.
			set;
		}

		/// <summary>
		/// Property to set image compression subsampling (see constants in PmImageCompression class).
		/// </summary>
		torneTec.PlatformObjects.VideoCapturing.PmImageCompressionSettings.Subsampling CompressionSubsampling
		{
			get;
			set;
		}
	}
}
