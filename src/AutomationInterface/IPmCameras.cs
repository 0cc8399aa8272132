using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing a list of cameras.
	/// </summary>

	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameras
	{
		/// <summary>
		/// Indicates the number of items in the camera list.
		/// </summary>
		int Count
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
		}

		/// <summary>
		/// Returns a camera list item.
		/// </summary>
		IPmCamera Item(object index);

		/// <summary>
		/// Returns an enumerator for this collection.
		/// </summary>
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Returns a camera identified by the hardware specific serial number and the DeviceID.
		/// </summary>
		IPmCamera GetItemBySerialNumberAndDeviceID(string serialNumber, string deviceID);

		/// <summary>
		/// Returns a camera identified by its index in the list.
		/// </summary>
		IPmCamera GetItemByIndex(int iIndex);

		/// <summary>
		/// Checks whether the list contains a camera of a given name.
		/// </summary>
		bool Contains(string UserIdentifer);
	}
}
