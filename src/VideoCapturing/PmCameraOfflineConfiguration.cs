using System;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.Common;
using torneTec.PlatformObjects.Properties;
using System.ComponentModel;

namespace torneTec.PlatformObjects.VideoCapturing
{
    #region Real Time HW Handling
    /// <summary>
    /// Contains for offline configuration of cameras used with the real-time hardware.
    /// </summary>
    /// 
    /// <remarks>
    /// 
    /// If you want to select a camera for a RTI/RTIO MicroAutoBox, "Vendor" property must be set to a valid value.
    /// It can be specified at vendor specific cameras <see cref="PmCameraVendor"/>.
    /// 
    /// In offline use of cameras for a RTI/RTIO MicroAutoBox there is normally no GigE device discovery available.
    /// Due to this fact in an RTI/RTIO application a known camera model with a known user ID is configured at
    /// the GigE camera to get a clear assignment of physical camera and RTI/RTIO MicroAutoBox video input.
    /// For these settings the  <see cref="PmCameraOfflineConfiguration.UserIdentifier"/> property is used.
    /// Use GigE vision application to set a user ID at the camera.
    /// 
    /// The object with this interface is used in 'CameraList' of <see cref="PmCameraSelection"/>, which is the root object 
    /// for the offline camera configuration.
    /// </remarks>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmCameraOfflineConfiguration))]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PmCameraOfflineConfiguration : CameraSelectionlHelper, IPmCameraOfflineConfiguration
    {
       
        #region attributes
        /// <summary>
        /// Also passed to the base helper, which performs the actual device property writes.
        /// </summary>
        private DeviceExtensionBase m_BasePlatform;
        private PmCameraVendor m_CameraVendor;
        private string m_UserIdentifier = string.Empty;
        #endregion attributes
        #region constructor
        /// <summary>
        /// Constructor (internal use only). 
        /// </summary>
        /// <param name="basePlatform">Object reference to the current device property object.</param>
        /// <param name="cameraVendor">Object reference to the current camera vendor object.</param>
        public PmCameraOfflineConfiguration(DeviceExtensionBase basePlatform, PmCameraVendor cameraVendor):
            base(basePlatform)
        {
            
            m_BasePlatform = basePlatform;
            m_CameraVendor = cameraVendor;
            // Starts from the user ID already stored on the device, so an existing offline
            // configuration is shown when the object is created.
            m_UserIdentifier = GetCameraUserIdProperty();

        }
        #endregion constructor

        #region private

        /// <summary>
        /// Build a CamInfo to set fields for a camera list entry.
        /// </summary>
        /// <returns>Camera information.</returns>
        private CameraInfo BuildCamInfo()
        {
            // Offline entries carry only vendor and user ID; the remaining identity fields are
            // left empty because no device discovery takes place offline.
            CameraInfo camInfo = new CameraInfo();
            camInfo.DeviceID = "";
            camInfo.SerialNumber = "";
            camInfo.VendorName = m_CameraVendor.Name;
            camInfo.BusTypeName =  "";
            camInfo.ModelName  = "";
            camInfo.InterfaceUserID = m_UserIdentifier;
            // Marked as not supporting a user ID even though one is set, as the entry describes a
            // configured camera, not a discovered interface.
            camInfo.InterfaceSupportsUserID = false;
            camInfo.IsReserved = false;
            return camInfo;
        }
        #endregion private
        #region methods
        /// <summary>
        /// Set the camera to use in offline configuration for the real-time HW.
        /// </summary>
        /// <param name="UserIdentifier">
        /// To identify the camera in offline configuration a user ID is necessary at the gigE camera.
        /// Leading and trailing white space is removed.
        /// </param>
        /// <exception cref="System.InvalidOperationException">HW device is not disconnected.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The user ID has an invalid length.
        /// </exception> 
        /// <exception cref="COMException">
        /// Use device in offline configuration failed.
        /// </exception>
        /// <remarks>
        /// See <see cref="PmCameraOfflineConfiguration"/> for more details about offline configuration.
        /// User ID settings are only important for GigE vision cameras.
        /// 
        /// This method works only on offline HW, on real HW an exception is thrown.
        /// </remarks>
        public void Select(string UserIdentifier)
        {
            // Must run first: selection is allowed only while the hardware is disconnected, and it
            // throws before any state is touched.
            m_BasePlatform.CheckDeviceStateDisconnected();

            // Throws on a null argument. Trimming happens before the length check, so "  ab  "
            // counts as length 2 and an all-blank string fails the minimum of 1.
            string userId = UserIdentifier.Trim();
            // Accepted length is 1 to 123 characters after trimming; out-of-range values throw and
            // leave the stored ID unchanged.
            CameraRangeCheckHelper.DoIntRangeCheck(userId.Length,1,123,m_BasePlatform);
            // Stored before the writes below because BuildCamInfo reads it. If a later write
            // throws, the new ID stays stored even though the device was not fully updated.
            m_UserIdentifier = userId;
            // Order matters: switch to offline mode and turn off automatic assignment before
            // writing the selected camera, so the entry is not replaced by automatic assignment.
            SetOfflineConfigurationProperty(true);
            SetAutomaticAssignmentProperty(false);
            SetSelectedCameraDeviceProperties(BuildCamInfo());
            
        }

        #endregion methods

        #region public

        /// <summary>
        /// Gets or sets the user identifier for the camera.
        /// </summary>
        /// <value>The user defined identifier for the camera.</value>
        public string UserIdentifier
        {
            get
            {
                return m_UserIdentifier;
            }
            set
            {
                // Changes only the local value, with no trim, range check or device write; use
                // Select to apply a user ID to the configuration.
                m_UserIdentifier = value;
            }
        }
        
        /// <summary>
        /// Gets the camera vendor for the camera used with the real-time hardware.
        /// </summary>
        /// <value>Camera vendor.</value>
        public IPmCameraVendor Vendor
        {
            get
            {
                return m_CameraVendor;
            }
        }
        /// <summary>
        /// Overridden ToString method, returns string with offline configuration information.
        /// </summary>
        /// <returns>A <see cref="System.String"/> containing offline configuration information.</returns>
        public override string ToString()
        {
            // Without a user ID the node shows just the caption, avoiding an empty "()" suffix.
            if (string.IsNullOrEmpty(UserIdentifier))
            {
              return Resources.IDS_OFFLINE_CONFIGURATION_NODE_TEXT;
            }

            // For example, a user ID of Cam1 gives "<caption> (Cam1)".
            return string.Format("{0} ({1})", Resources.IDS_OFFLINE_CONFIGURATION_NODE_TEXT, UserIdentifier);
        }

        #endregion public
    }

    #endregion
}
