/*
 * Holds PmCameraVendor objects in an ArrayList and exposes them to COM. Vendors can be looked up
 * by case-insensitive name or by numeric index. Item is the COM-facing lookup: on a miss it throws
 * ArgumentException when the platform is automated and returns null otherwise. ItemInternal
 * returns null for name misses and for indices at or beyond Count.
 */
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.VideoCapturing
{
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IPmCameraVendors))] 
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class PmCameraVendors : System.Collections.ArrayList, IPmCameraVendors
	{
		public PmCameraVendors(DeviceExtensionBase basePlatform)
		{
			m_basePlatform = basePlatform;
		}

		public bool Contains(string Vendor)
		{
			// Only the sought name is trimmed; stored names are just lowercased. So " Cam "
			// matches a vendor named "CAM", but not one stored as " CAM".
			string trimedSoughtByName = Vendor.Trim().ToLower();

			// The foreach casts every element, so any non-PmCameraVendor entry throws
			// InvalidCastException.
			foreach ( PmCameraVendor vendor in this )
			{
				if ( trimedSoughtByName == vendor.Name.ToLower() )
				{
					return true;
				}
			}
			return false;
		}
		
		public IPmCameraVendor Item(object Index)
		{
			TypeCode typeCode = Convert.GetTypeCode(Index);

			if (TypeCode.String == typeCode)
			{
				string trimedSoughtByName = ((string)Index).Trim().ToLower();

				foreach ( PmCameraVendor vendor in this )
				{
					if ( trimedSoughtByName == vendor.Name.ToLower() )
					{
						return vendor;
					}
				}
				if (m_basePlatform.IsAutomated)
				{
					throw new ArgumentException();
				}
				else
				{
					return null;
				}
			}
			else
			{
				try
				{
					// Convert.ChangeType rounds fractional numbers, so 2.6 selects index 3. A null
					// Index ends up in the catch below. An index beyond the list is not caught, so
					// the indexer's ArgumentOutOfRangeException passes to the caller.
					int i = (int)Convert.ChangeType(Index, typeof(int));
					return (PmCameraVendor)this[i];
				}
				catch(InvalidCastException)
				{
					if (m_basePlatform.IsAutomated)
					{
						throw new ArgumentException();
					}
					else
					{
						return null;
					}
				}
			}	 
		}

		
		public PmCameraVendor ItemInternal(object Index)
		{
			TypeCode typeCode = Convert.GetTypeCode(Index);

			if (TypeCode.String == typeCode)
			{
				string trimedSoughtByName = ((string)Index).Trim().ToLower();

				foreach ( PmCameraVendor vendor in this )
				{
					if ( trimedSoughtByName == vendor.Name.ToLower() )
					{
						return vendor;
					}
				}

				return null;
			}
			else
			{
				try
				{
					int i = (int)Convert.ChangeType(Index, typeof(int));
					// Unlike Item, this checks the upper bound, so an index equal to Count returns
					// null instead of throwing.
					if (i < this.Count)
					{
						return (PmCameraVendor)this[i];
					}
					else
					{
						return null;
					}
				}
				catch(InvalidCastException)
				{
					if (m_basePlatform.IsAutomated)
					{
						throw new ArgumentException();
					}
					else
					{
						return null;
					}
				}
			}	 
		}

		private DeviceExtensionBase m_basePlatform;
    }
}
