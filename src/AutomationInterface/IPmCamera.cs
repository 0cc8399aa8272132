using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Descibes a camera.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCamera
	{
		/// <summary>
		/// Returns the device ID of the camera.
		/// </summary>
		string DeviceID
		{
			// This is an IUnknown-based COM interface, so clients bind by member order. Add
			// members only at the end and never reorder them.
			get;
		}

		/// <summary>
		/// returns the Name of the camera.
		/// </summary>
		string Name
		{
			get;
		}

		/// <summary>
		/// returns the serial number of the camera.
		/// </summary>
		string SerialNumber
		{
			get;
		}

		/// <summary>
		/// returns the bus type name of the camera.
		/// </summary>
		string BusTypeName
		{
			get;
		}

		/// <summary>
		/// Returns or sets the user identifier.
		/// </summary>
		string UserIdentifier
		{
			get;
			// The setter is part of the interface, but UserIdentifierSupported tells whether the
			// identifier applies to this camera.
			set;
		}

		/// <summary>
		/// Indicates wether the user identifier is supported or not.
		/// </summary>
		bool UserIdentifierSupported
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates if the camera is reserved/locked by the user or not.
		/// </summary>
		bool IsReserved
		{
			// Read-only. Reservation state is not set through this interface.
			get;
		}

		/// <summary>
		/// Returns the vendor of the camera.
		/// </summary>
		IPmCameraVendor Vendor
		{
			get;
		}

		/// <summary>
		/// Selects the camera.
		/// </summary>
		void Select();
	}
}
