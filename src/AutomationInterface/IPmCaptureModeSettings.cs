using torneTec.PlatformObjects.VideoCapturing;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera capture mode settings.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCaptureModeSettings
	{
		/// <summary>
		/// Specifies the type of recording to use.
		/// </summary>
		torneTec.PlatformObjects.VideoCapturing.PmCaptureModeSettings.CaptureModus CaptureMode
		{
			// IUnknown-based COM interface: keep the member order stable. The enum comes from
			// PmCaptureModeSettings.
			get;
			set;
		}


	}
}
