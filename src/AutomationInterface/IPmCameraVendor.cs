using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing a camera vendor.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameraVendor
	{
		/// <summary>
		/// Returns a collection of all available cameras that are displayed in the vendor collection.
		/// </summary>
		IPmCameras AvailableCameras
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
		}

		/// <summary>
		/// returns the name of the vendor.
		/// </summary>
		string Name
		{
			get;
		}

		/// <summary>
		/// returns an interface IPmCameraOfflineConfiguration with a collection of all available cameras of this vendor.
		/// </summary>
		IPmCameraOfflineConfiguration OfflineConfiguration
		{
			// Gives per-vendor selection by user identifier, the counterpart of IPmCamera.Select.
			get;
		}
	}
}
