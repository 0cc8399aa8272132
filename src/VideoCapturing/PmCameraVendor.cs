using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using torneTec.PlatformObjects.AutomationInterface;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization;
using torneTec.Common;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Holds the COM Object PmCameraVendor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch), ComDefaultInterface(typeof(IPmCameraVendor)), ComVisible(true),
    TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmCameraVendor : IPmCameraVendor
    {
        #region Declarations
        /// <summary>
        /// Field holds base platform
        /// </summary>
        private DeviceExtensionBase m_BasePlatform;

        #region Properties
        /// <summary>
        /// Field holds name
        /// </summary>
        private string m_Name;

        /// <summary>
        /// Field holds PmCameraOfflineConfiguration
        /// </summary>
        private PmCameraOfflineConfiguration m_OfflineConfiguration;

        /// <summary>
        /// Field holds PmCameras
        /// </summary>
        private PmCameras m_AvailableCameras;
        #endregion

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor of PmCameraVendor
        /// </summary>
        /// <param name="basePlatform">
        /// The base platform to which the COM object refers
        /// </param>
        /// <param name="name">
        /// The camera vendor name
        /// </param>
        public PmCameraVendor(DeviceExtensionBase basePlatform, string name)
        {
            m_BasePlatform = basePlatform;
            m_Name = name;
            // The vendor passes itself as owner, so the child objects exist before the constructor
            // returns and are never replaced afterwards.
            m_OfflineConfiguration = new PmCameraOfflineConfiguration(m_BasePlatform, this);
            m_AvailableCameras = new PmCameras(m_BasePlatform, this);
        }
        #endregion

        #region Object Override
        /// <summary>
        /// Returns a String that represents the current PmCameraVendor.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Shown as the vendor's label in the property grid; a null name yields a null label.
            return Name;
        }

        /// <summary>
        /// Gets the hash code to this object.
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The name alone, which is what Equals compares.
            return (Name ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Gets a value indicating whether the PmCameraVendor is equal to a specific 
        /// other object.
        /// </summary>
        /// <param name="obj">
        /// The object to test for equality; PmCameraVendo object or name
        /// </param>
        /// <returns>
        /// true, if the obj parameter is equal to this object,
        /// false otherwise
        /// </returns>
        public override bool Equals(object obj)
        {
            // Convert.GetTypeCode returns Empty for null, so a null argument falls to the default
            // branch and compares unequal.
            switch (Convert.GetTypeCode(obj))
            {
                case TypeCode.Object:
                    // Exact type check: a subclass of PmCameraVendor never compares equal, even
                    // with the same name.
                    if (obj.GetType() == typeof(PmCameraVendor))
                    {
                        PmCameraVendor vendor = (PmCameraVendor)obj;
                        if (vendor.Name == this.Name)
                        {
                            return true;
                        }
                        return false;
                    }
                    break;
                case TypeCode.String:
                    // A plain string is accepted so a vendor can be looked up by its name, e.g.
                    // Equals("X") is true for a vendor named "X".
                    if (this.Name == (string)obj)
                    {
                        return true;
                    }
                    return base.Equals(obj);
                default:
                    break;
            }
            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns a PmCameras object holding all available cameras.
        /// </summary>
        public IPmCameras AvailableCameras
        {
            get { return m_AvailableCameras; }
        }

        /// <summary>
        /// GetAccess to the camera vendor name.
        /// </summary>
        public string Name
        {
            get { return this.m_Name; }
        }

        /// <summary>
        /// Returns the associated PmCameraOfflineConfiguration object.
        /// </summary>
        public IPmCameraOfflineConfiguration OfflineConfiguration
        {
            get { return m_OfflineConfiguration; }
        }
        #endregion

    }
}
