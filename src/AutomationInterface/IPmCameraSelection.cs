using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the selected camera and all available cameras.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameraSelection
	{
		/// <summary>
		/// Updates all collections:
		/// Collection of available Cameras and 
		/// Collection of the vendors in the available cameras.
		/// </summary>
		void UpdateCollections();

		/// <summary>
		/// Property to set the Selection Mode from manual to automatic and vice versa.
		/// </summary>
		bool AutomaticAssignment
		{
			// IUnknown-based COM interface: keep the member order stable. It switches selection
			// between manual and automatic assignment.
			get;
			set;
		}

		/// <summary>
		/// Returns a collection of all available cameras in the current xml file.
		/// </summary>
		IPmCameras AvailableCameras
		{
			// The collections are refreshed by UpdateCollections, so call it before reading after
			// hardware changes.
			get;
		}

		/// <summary>
		/// Returns the selected camera as IPmSelectedCamera.
		/// </summary>
		IPmSelectedCamera SelectedCamera
		{
			get;
		}

		/// <summary>
		/// Returns a collection of vendors that are listed in the available cameras
		/// </summary>
		IPmCameraVendors Vendors
		{
			// Built from the vendors found in AvailableCameras.
			get;
		}

	}
}
