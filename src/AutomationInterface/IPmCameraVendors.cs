using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing a camera vendor list.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameraVendors
	{
		/// <summary>
		/// Indicates the number of camera vendors in the list.
		/// </summary>
		int Count
		{
			// IUnknown-based COM interface: keep the member order stable.
			get;
		}

		/// <summary>
		/// Indicates if the list contains a special vendor.
		/// </summary>
		bool Contains(string Vendor);

		/// <summary>
		/// Returns an enumerator for this collection.
		/// </summary>
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Returns a camera vendor list item.
		/// </summary>
		IPmCameraVendor Item(object Index);
	}
}
