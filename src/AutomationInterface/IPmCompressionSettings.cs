using System.Runtime.InteropServices;
using torneTec.PlatformObjects.AutomationInterface;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera compression settings.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCompressionSettings
	{
		/// <summary>
		/// Acceses the video codec settings.
		/// </summary>
		IPmVideoCodecSettings VideoCodecSettings
		{
			// IUnknown-based COM interface: keep the member order stable. It groups video codec
			// and image compression settings.
			get;
		}

		/// <summary>
		/// Acceses the image compression settings.
		/// </summary>
		IPmImageCompressionSettings ImageCompressionSettings
		{
			get;
		}
	}
}
