namespace torneTec.PlatformObjects.VideoCapturing
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using torneTec;
    using torneTec.PlatformObjects;
    using torneTec.PlatformObjects.Properties;
    using torneTec.PlatformObjects.AutomationInterface;
    using torneTec.PlatformManagement.PlatformObjects;
    using torneTec.PlatformManagement.Automation;

    /// <summary>
    /// This class holds methods to access the properties of a <see cref="torneTec.PlatformObjects.DeviceExtensionBase"/>
    /// containing implementation concerning the vendor specific camera selection.
    /// </summary>
    /// <remarks>
    /// <para>If there is no need to set camera specific information the inherited base class methods of
    /// <see cref="torneTec.PlatformObjects.AutomationDevicePlatform"/> can be used to generate a command
    /// text.
    /// </para>
    /// <para>The use of this class is intended to be used by a video capturing device platform extensions
    /// with additional methods to set the values of the supported camera selection specific device properties.</para>
    /// </remarks>
    public class CameraSelectionlHelper
    {
        private const string DEV_PROP_CAMERA_AUTOMATIC_ASSIGNMENT = "Camera_AutomaticAssignment";
        private const string DEV_PROP_CAMERA_OFFLINE_CONFIGURATION = "Camera_OfflineConfiguration";
        private const string DEV_PROP_CAMERA_SERIAL_NUMBER = "Camera_SerialNumber";
        private const string DEV_PROP_CAMERA_DEVICE_ID = "Camera_DeviceID";
        private const string DEV_PROP_CAMERA_VENDOR_NAME = "Camera_VendorName";
        private const string DEV_PROP_CAMERA_BUS_TYPE_NAME = "Camera_BusTypeName";
        private const string DEV_PROP_CAMERA_MODEL_NAME = "Camera_ModelName";
        private const string DEV_PROP_CAMERA_USER_ID = "Camera_UserID";
        private const string DEV_PROP_CAMERA_SUPPORTS_USER_ID = "Camera_SupportsUserID";

        private DeviceExtensionBase m_BasePlatform;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="basePlatform">The <see cref="torneTec.PlatformObjects.DeviceExtensionBase"/></param>
        /// for which this instance is working. 
        public CameraSelectionlHelper(DeviceExtensionBase basePlatform)
        {
            m_BasePlatform = basePlatform;
        }

        /// <summary>
        /// The device property call reports success through its return value; the value is used
        /// only when that flag is true and the stored object is exactly a string, otherwise the
        /// empty string is returned.
        /// </summary>
        private string GetStringProperty(string propertyName)
        {
            bool propRead = false;
            object propValue = null;
            string returnValue = "";

            propRead = m_BasePlatform.GetDevicePropertyValue(propertyName, out propValue);
            if (propRead)
            {
                if (typeof(string) == propValue.GetType())
                {
                    returnValue = (string)propValue;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true when the device property call succeeds and the stored value is not an int,
        /// so a successful read of a non-int value counts as true. An int value maps 0 to false and
        /// any other value to true.
        /// </summary>
        private bool GetBoolProperty(string propertyName)
        {
            bool result = false;
            object propValue = null;

            result = m_BasePlatform.GetDevicePropertyValue(propertyName, out propValue);
            if (result)
            {
                if (typeof(int) == propValue.GetType())
                {
                    if ((int)propValue != 0)
                        result = true;
                    else
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when the read fails or the stored value is not exactly an int, so a stored 0
        /// and a missing value look the same to callers.
        /// </summary>
        private int GetIntProperty(string propertyName)
        {
            bool propRead = false;
            object propValue = null;
            int returnValue = 0;

            propRead = m_BasePlatform.GetDevicePropertyValue(propertyName, out propValue);
            if (propRead)
            {
                if (typeof(int) == propValue.GetType())
                {
                    returnValue = (int)propValue;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the device property that holds the selected vendor name.
        /// </summary>
        /// <param name="newVendorName"></param>
        private void SetVendorNameProperty(string newVendorName)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_VENDOR_NAME, newVendorName);
        }

        /// <summary>
        /// Gets the value of the device property that holds the selected vendor name.
        /// </summary>
        /// <returns></returns>
        public string GetVendorNameProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_VENDOR_NAME);
        }

        /// <summary>
        /// Sets the device properties that holds the selected bus type name.
        /// </summary>
        /// <param name="newBusTypeName"></param>
        private void SetBusTypeNameProperty(string newBusTypeName)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_BUS_TYPE_NAME, newBusTypeName);
        }

        /// <summary>
        /// Gets the device properties that holds the selected bus type name.
        /// </summary>
        /// <returns></returns>
        private string GetBusTypeNameProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_BUS_TYPE_NAME);
        }

        /// <summary>
        /// Sets the device properties that hold the selected camera model.
        /// </summary>
        /// <param name="newModelName"></param>
        private void SetModelNameProperty(string newModelName)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_MODEL_NAME, newModelName);
        }

        /// <summary>
        /// Gets the device properties that holds the selected camera model.
        /// </summary>
        /// <returns></returns>
        private string GetModelNameProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_MODEL_NAME);
        }

        /// <summary>
        /// Sets the device properties that hold the serial number of the selected camera.
        /// </summary>
        /// <param name="newSerialNumber"></param>
        private void SetSerialNumberProperty(string newSerialNumber)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_SERIAL_NUMBER, newSerialNumber);
        }

        /// <summary>
        /// Gets the serial number of the selected camera.
        /// </summary>
        /// <returns></returns>
        private string GetSerialNumberProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_SERIAL_NUMBER);
        }

        /// <summary>
        /// Sets the device properties that hold the device ID of the selected camera.
        /// </summary>
        /// <param name="newDeviceID"></param>
        private void SetDeviceIDProperty(string newDeviceID)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_DEVICE_ID, newDeviceID);
        }

        /// <summary>
        /// Gets the device properties that hold the device ID of the selected camera.
        /// </summary>
        /// <returns></returns>
        private string GetDeviceIDProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_DEVICE_ID);
        }

        /// <summary>
        /// Sets the camera user id of the selected camera.
        /// </summary>
        /// <param name="newUserId">The new camera user Id that should be saved in the controldesk configuration.</param>
        private void SetCameraUserIdProperty(string newUserId)
        {
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_USER_ID, newUserId);
        }

        /// <summary>
        /// Gets the camera user id of the selected camera.
        /// </summary>
        /// <returns>The camera user id of the selected camera.</returns>
        public string GetCameraUserIdProperty()
        {
            return GetStringProperty(DEV_PROP_CAMERA_USER_ID);
        }

        /// <summary>
        /// Sets if camera interface supports user id.
        /// </summary>
        /// <param name="newValue">Value determining if the camera interface supports user ids.</param>
        public void SetCameraSupportsUserIdProperty(bool newValue)
        {
            // Stored as int 1 or 0, like the other flags, so that GetBoolProperty reads it back.
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_SUPPORTS_USER_ID, newValue ? 1 : 0);
        }

        /// <summary>
        /// Get property that determines if the camera interface supports user ids.
        /// </summary>
        /// <returns>The flag that determines if the interface supports user ids.</returns>
        public bool GetCameraSupportsUserIdProperty()
        {
            return GetBoolProperty(DEV_PROP_CAMERA_SUPPORTS_USER_ID);
        }

        /// <summary>
        /// Sets the device property to configuration mode.
        /// </summary>
        /// <param name="newValue">True to set device in configuration mode.</param>
        public void SetOfflineConfigurationProperty(bool newValue)
        {
            // Flags are stored as int 1 or 0 rather than bool, which matches the int check in
            // GetBoolProperty.
            int value = 1;

            if (newValue == false)
            {
                value = 0;
            }
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_OFFLINE_CONFIGURATION, value);
        }

        /// <summary>
        /// Gets if the device is in configuration mode.
        /// </summary>
        /// <returns></returns>
        public bool IsOfflineConfiguration()
        {
            return GetOfflineConfigurationProperty();
        }

        /// <summary>
        /// Gets if the device is in configuration mode.
        /// </summary>
        /// <returns></returns>
        public bool GetOfflineConfigurationProperty()
        {
            return GetBoolProperty(DEV_PROP_CAMERA_OFFLINE_CONFIGURATION);
        }

        /// <summary>
        /// Set the device property to automatic mode.
        /// </summary>
        /// <param name="newValue">True to set device in automatic mode.</param>
        public void SetAutomaticAssignmentProperty(bool newValue)
        {
            // Stored as int 1 or 0 so that GetBoolProperty reads it back through its int branch.
            int value = 1;

            if (newValue == false)
            {
                value = 0;
            }
            m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CAMERA_AUTOMATIC_ASSIGNMENT, value);
        }

        /// <summary>
        /// Gets if the device is in automatic mode.
        /// </summary>
        /// <returns></returns>
        public bool IsAutomaticAssignmentActive()
        {
            return GetAutomaticAssignmentProperty();
        }

        /// <summary>
        /// Gets if the device is in automatic mode.
        /// </summary>
        /// <returns></returns>
        public bool GetAutomaticAssignmentProperty()
        {
            return GetBoolProperty(DEV_PROP_CAMERA_AUTOMATIC_ASSIGNMENT);
        }

        /// <summary>
        /// Sets the properties that define the currently selected camera.
        /// </summary>
        /// <param name="CamInfo">Camera information object that holds the information that should be set in the 
        /// device properties.</param>
        public void SetSelectedCameraDeviceProperties(CameraInfo CamInfo)
        {
            // Each field is written as its own device property, so a failure partway through
            // leaves a mix of old and new values.
            SetSerialNumberProperty(CamInfo.SerialNumber);
            SetDeviceIDProperty(CamInfo.DeviceID);
            SetVendorNameProperty(CamInfo.VendorName);
            SetBusTypeNameProperty(CamInfo.BusTypeName);
            SetModelNameProperty(CamInfo.ModelName);
            SetCameraUserIdProperty(CamInfo.InterfaceUserID);
            SetCameraSupportsUserIdProperty(CamInfo.InterfaceSupportsUserID);
        }

        /// <summary>
        /// Gets the properties that define the hold the camera device information that is currently stored in the 
        /// device properties.
        /// </summary>
        /// <returns name="CameraDevice">The camera device information holding the stored device properties.</returns>
        public CameraInfo GetSelectedCameraDeviceProperties()
        {
            // Every field falls back to an empty string, false or 0 when its property cannot be
            // read, so a camera that was never stored comes back as an all-empty CameraInfo.
            return new CameraInfo()
            {
                DeviceID = GetDeviceIDProperty(),
                SerialNumber = GetSerialNumberProperty(),
                VendorName = GetVendorNameProperty(),
                BusTypeName = GetBusTypeNameProperty(),
                ModelName = GetModelNameProperty(),
                InterfaceUserID = GetCameraUserIdProperty(),
                InterfaceSupportsUserID = GetCameraSupportsUserIdProperty()
            };
        }

        /// <summary>
        /// Gets the hardware vendor and camera information that can be used to form the property collections.
        /// </summary>
        /// <param name="vendors">Holds the camera vendor names.</param>
        /// <param name="cameras">Holds the hardware information of the camera devices.</param>
        public void GetHwInfo(out List<string> vendors, out List<CameraInfo> cameras)
        {
            // Both lists are created before anything else, so callers get empty lists and never
            // null when the query fails.
            vendors = new List<string>();
            cameras = new List<CameraInfo>();


            IVideoCapturingPlatformBase videoCapturingDevicePlatform =
                               m_BasePlatform.Device as IVideoCapturingPlatformBase;
            if (null != videoCapturingDevicePlatform)
            {
                string[] vendorsArray;
                object[] camerasArray;
                int retVal = 0;

                // A return value of 0 means success; any other value goes to the platform's error
                // stack handling and leaves both lists empty.
                retVal = videoCapturingDevicePlatform.CameraPlatformBase_GetAvailableCameras(out vendorsArray, out camerasArray);
                if (0 == retVal)
                {
                    foreach (string vendorName in vendorsArray)
                    {
                        vendors.Add(vendorName);
                    }
                    CameraInfo cam;
                    // Each camera entry is an object array with a fixed layout: device ID, serial
                    // number, vendor, bus type, model, user ID, then two int flags for user ID
                    // support and reservation. A shorter array or a different element type throws.
                    foreach (object[] cameraArray in camerasArray)
                    {
                        // CameraInfo is assigned field by field and then added, which only works
                        // if it is a value type; otherwise every list entry would refer to one
                        // object.
                        cam.DeviceID = (string)cameraArray[0];
                        cam.SerialNumber = (string)cameraArray[1];
                        cam.VendorName = (string)cameraArray[2];
                        cam.BusTypeName = (string)cameraArray[3];
                        cam.ModelName = (string)cameraArray[4];
                        cam.InterfaceUserID = (string)cameraArray[5];
                        if (0 == (int)cameraArray[6])
                        {
                            cam.InterfaceSupportsUserID = false;
                        }
                        else
                        {
                            cam.InterfaceSupportsUserID = true;
                        }
                        if (0 == (int)cameraArray[7])
                        {
                            cam.IsReserved = false;
                        }
                        else
                        {
                            cam.IsReserved = true;
                        }
                        cameras.Add(cam);
                    }
                }
                else // Is there an error stack available?
                {
                    m_BasePlatform.HandleStack(retVal);
                }
                return;
            }
            else
            {
                // The device must implement IVideoCapturingPlatformBase; any other device is
                // treated as an error rather than as having no cameras.
                throw new NullReferenceException();
            }
        }

        /// <summary>
        /// An auxiliary method to update all xgrid properties. This method should only be called through 
        /// instances of PPmExtVidCapDevX.
        /// </summary>
        /// <param name="InterfacePropertyName">The property name.</param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            m_BasePlatform.Update(m_BasePlatform, InterfacePropertyName);
        }
    }


    /// <summary>
    /// This class represents the camera selection instance for all camera devices of a 
    /// <see cref="torneTec.PlatformObjects,IVideoCapturingDevicePlatformExtension"/>.
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDispatch),
    ComDefaultInterface(typeof(IPmCameraSelection))]
    public class PmCameraSelection : CameraSelectionlHelper, IPmCameraSelection
    {
        /// <summary>
        /// This holds the same platform as the base class's private field; it is kept here because
        /// that field is not visible to this class.
        /// </summary>
        private DeviceExtensionBase m_BasePlatform;

        private PmCameraVendors m_Vendors;

        private PmCameras m_Cameras;

        private PmSelectedCamera m_SelectedCamera;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="basePlatform">That is visible to the 
        /// <see cref="torneTec.PlatformObjects.IVideoCapturingDevicePlatformExtension"/></param>
        /// related Platform object.
        public PmCameraSelection(DeviceExtensionBase basePlatform)
            : base(basePlatform)
        {
            m_BasePlatform = basePlatform;
            m_Vendors = new PmCameraVendors(basePlatform);
            // The flat camera list gets no vendor, unlike the per-vendor lists that PmCameraVendor
            // builds.
            m_Cameras = new PmCameras(basePlatform, null);
            m_SelectedCamera = new PmSelectedCamera(basePlatform);
        }

        /// <summary>
        /// Method to update all collections.
        /// </summary>
        public void UpdateCollections()
        {
            // Vendors must be refreshed first, because the flat camera list is rebuilt only from
            // the cameras each vendor holds.
            UpdateVendorCollection();
            UpdateCameraCollection();
        }

        /// <summary>
        /// Only adds cameras. Cameras that disappeared are removed from this list in
        /// UpdateVendorCollection, and a vendor that is no longer reported keeps its entry.
        /// </summary>
        private void UpdateCameraCollection()
        {
            foreach (PmCameraVendor vendor in m_Vendors)
            {
                foreach (PmCamera cam in vendor.AvailableCameras)
                {
                    // Equals compares with the existing entries, so a camera already in the list
                    // is not added again; the whole list is scanned even after a match.
                    bool found = false;
                    foreach (PmCamera camera in m_Cameras)
                    {
                        if (camera.Equals(cam))
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        m_Cameras.Add(cam);
                    }
                }
            }
        }


        private void UpdateVendorCollection()
        {
            /* Gets the hardware information */
            List<string> vendors;
            List<CameraInfo> cameras;
            PmCameraVendor vendor;
            PmCamera pmCam;
            PmCameras camerasAvailablePerVendor;

            GetHwInfo(out vendors, out cameras);

            /* Add vendor(s) that are not in the list */
            foreach (string vendorName in vendors)
            {
                if (null == m_Vendors.ItemInternal(vendorName))
                {
                    m_Vendors.Add(new PmCameraVendor(m_BasePlatform, vendorName));
                }
            }

            /* Add cameras that are not in the list */
            foreach (CameraInfo cam in cameras)
            {
                vendor = m_Vendors.ItemInternal(cam.VendorName);
                if (null != vendor)
                {
                    camerasAvailablePerVendor = (PmCameras)vendor.AvailableCameras;
                    pmCam = null;
                    if (camerasAvailablePerVendor.Count > 0)
                    {
                        /* check if the camera is already in the list per vendor */
                        pmCam = (PmCamera)camerasAvailablePerVendor.GetItemBySerialNumberAndDeviceID(cam.SerialNumber, cam.DeviceID);
                        // When the reserved state has changed, the old entry is dropped and a new
                        // PmCamera is created, so the cached camera never shows an outdated
                        // reservation.
                        if (null != pmCam && pmCam.GetCamInfo().IsReserved != cam.IsReserved)
                        {
                            camerasAvailablePerVendor.Remove(pmCam);
                            m_Cameras.Remove(pmCam);
                            pmCam = null;
                        }
                    }
                    if (null == pmCam)
                    {
                        camerasAvailablePerVendor.Add(new PmCamera(m_BasePlatform, cam, vendor));
                    }
                }
            }

            /* Delete cameras that are not in the hw lists anymore */
            foreach (PmCameraVendor cameraVendor in m_Vendors)
            {
                // Removals are first collected in a list and done afterwards, because removing
                // items while enumerating camerasAvailablePerVendor would invalidate the
                // enumerator.
                List<PmCamera> vendorCameras;
                bool found = false;
                vendorCameras = new List<PmCamera>();
                camerasAvailablePerVendor = (PmCameras)cameraVendor.AvailableCameras;
                /* check if the camera is still in the hw list */
                foreach (PmCamera cam in camerasAvailablePerVendor)
                {
                    found = false;
                    foreach (CameraInfo cameraInfo in cameras)
                    {
                        if (cam.Equals(cameraInfo))
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        vendorCameras.Add(cam);
                    }
                }
                // The camera is also removed from the flat list so that AvailableCameras stays a
                // subset of the per-vendor lists.
                foreach (PmCamera cam in vendorCameras)
                {
                    m_Cameras.Remove(cam);
                    camerasAvailablePerVendor.Remove(cam);
                }
                vendorCameras.Clear();
            }
        }

        private CameraInfo GetCameraDeviceProperties()
        {
            return GetSelectedCameraDeviceProperties();
        }

        #region IPmCameraSelection Members

        /// <summary>
        /// Gets and sets the value that defines if the camera is handled by the automatic device property 
        /// configuration.
        /// </summary>
        public bool AutomaticAssignment
        {
            get
            {
                return IsAutomaticAssignmentActive();
            }
            set
            {
                // Setting the value to false does nothing, and it throws ArgumentException when
                // the platform is automated. Only true is ever stored.
                if (!value)
                {
                    if (m_BasePlatform.IsAutomated)
                    {
                        throw new ArgumentException();
                    }
                }
                else
                {
                    SetAutomaticAssignmentProperty(value);
                }
            }
        }



        /// <summary>
        /// Gets the camera collection of all available cameras.
        /// </summary>
        public IPmCameras AvailableCameras
        {
            get
            {
                return m_Cameras;
            }
        }

        /// <summary>
        /// Gets the information of the currently selected camera.
        /// </summary>
        public IPmSelectedCamera SelectedCamera
        {
            get
            {
                CameraInfo cameraInformation;
                // In offline configuration while connected, the vendor whose name matches the
                // stored vendor property supplies the offline configuration. The selected Camera
                // is left as it was.
                if (IsOfflineConfiguration() && ConnectionState.Connected == m_BasePlatform.ConnectionState)
                {
                    foreach (PmCameraVendor vendor in m_Vendors)
                    {
                        if (vendor.Name == GetVendorNameProperty())
                        {
                            m_SelectedCamera.OfflineConfiguration = vendor.OfflineConfiguration;
                        }
                    }
                }
                else if (IsAutomaticAssignmentActive() && ConnectionState.Connected == m_BasePlatform.ConnectionState)
                {
                    m_SelectedCamera.Camera = null;
                    return m_SelectedCamera;
                }
                else
                {
                    // The selection is cleared first, so a stored camera that no longer appears in
                    // the list ends up as null instead of stale.
                    m_SelectedCamera.Camera = null;
                    cameraInformation = GetSelectedCameraDeviceProperties();
                    foreach (PmCamera cam in m_Cameras)
                    {
                        if (cam.Equals(cameraInformation))
                        {
                            m_SelectedCamera.Camera = cam;
                        }
                    }
                    // Only while offline, if no stored camera matches, the first known camera is
                    // picked so that the offline view still shows a camera.
                    if ((null == m_SelectedCamera.Camera) &&
                        ConnectionState.Disconnected == m_BasePlatform.ConnectionState &&
                        0 < m_Cameras.Count)
                    {
                        /* even if the camera is not configured select the first available camera */
                        m_SelectedCamera.Camera = (PmCamera)m_Cameras[0];
                    }
                }
                return m_SelectedCamera;
            }
        }

        /// <summary>
        /// Gets the vendor collection of all available cameras.
        /// </summary>
        public IPmCameraVendors Vendors
        {
            get
            {
                return m_Vendors;
            }
        }

        #endregion
        public override string ToString()
        {
            // AutomaticAssignment and SelectedCamera are read through their getters, and the
            // SelectedCamera getter changes m_SelectedCamera, so formatting the object has side
            // effects.
            if (AutomaticAssignment && ConnectionState.Connected == m_BasePlatform.ConnectionState)
            {
                return Resources.IDS_AUTOMATIC_ASSIGNMENT_CHECKBOX_TEXT;
            }
            else if (SelectedCamera != null)
            {
                return SelectedCamera.ToString();
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
