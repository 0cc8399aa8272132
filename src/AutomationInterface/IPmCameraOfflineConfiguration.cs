using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the offline configuration of a camera vendor.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameraOfflineConfiguration
	{
		/// <summary>
		/// Returns or sets the user identifier.
		/// </summary>
		string UserIdentifier
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
			set;
		}

		/// <summary>
		/// Returns the vendor of the configuration.
		/// </summary>
		IPmCameraVendor Vendor
		{
			// Links back to the vendor that owns this configuration.
			get;
		}

		/// <summary>
		/// Selects the camera with the given user identifier.
		/// </summary>
		void Select(string UserIdentifier);
	}
}
