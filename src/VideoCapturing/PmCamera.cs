using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using torneTec.Visualization;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.Common.Automation;

using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Holds the COM object IPMCamera.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch), ComDefaultInterface(typeof(IPmCamera)), TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmCamera : CameraSelectionlHelper, IPmCamera, IComparable
    {
        #region Declarations

        /// <summary>
        /// Field holds base platform
        /// </summary>
        private DeviceExtensionBase m_BasePlatform;

        #region Properties
        /// <summary>
        /// Field holds DeviceID
        /// </summary>
        private string m_DeviceID;

        /// <summary>
        /// Field holds SerialId
        /// </summary>
        private string m_SerialNumber;

        /// <summary>
        /// Field holds Name
        /// </summary>
        private string m_Name;

        /// <summary>
        /// Field holds BusTypeName
        /// </summary>
        private string m_BusTypeName;

        /// <summary>
        /// Field holds Vendor
        /// </summary>
        private PmCameraVendor m_Vendor;

        /// <summary>
        /// Field holds UserIdentifierSupported
        /// </summary>
        private bool m_bUserIdentifierSupported;

        /// <summary>
        /// Field holds UserIdentifier
        /// </summary>
        private string m_UserIdentifier;

        /// <summary>
        /// Field holds IsReserved
        /// </summary>
        private bool m_bIsReserved;
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// PmCamera constructor.
        /// Initializes the member of the object with all information
        /// which a camera object needs.
        /// </summary>
        /// <param name="camInfo">sets some information about the camera</param>
        /// <param name="vendor">sets the vendor</param>
        /// <param name="basePlatform">
        /// The base platform to which the COM object refers
        /// </param>
        public PmCamera(DeviceExtensionBase basePlatform, CameraInfo camInfo, PmCameraVendor vendor)
            : base(basePlatform)
        {
            // The base class receives the same platform; both must refer to one instance for
            // selection state to stay consistent.
            m_BasePlatform = basePlatform;
            m_Name = camInfo.ModelName;
            m_BusTypeName = camInfo.BusTypeName;
            m_SerialNumber = camInfo.SerialNumber;
            m_DeviceID = camInfo.DeviceID;

            m_Vendor = vendor;

            m_bUserIdentifierSupported = camInfo.InterfaceSupportsUserID;
            // Taken from the enumeration snapshot; it is only changed later by a successful write
            // in the UserIdentifier setter.
            m_UserIdentifier = camInfo.InterfaceUserID;
            m_bIsReserved = camInfo.IsReserved;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Implementation of IComparable
        /// </summary>
        /// <param name="obj">An object 
        /// Supported: CameraInfo and PmCamera
        /// </param>
        /// <returns>
        /// less than zero - if the this instance precedes obj in the sort order.
        /// zero - if the this instance occurs in the same position as obj in the sort order
        /// greater than zero - if the this instance follows obj in the sort order.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Null gives TypeCode.Empty and any unsupported type falls through, so both sort as
            // equal to this camera.
            switch (Convert.GetTypeCode(obj))
            {
                case TypeCode.Object:
                    if (typeof(CameraInfo) == obj.GetType())
                    {
                        CameraInfo value = BuildCamInfo();
                        CameraInfo data = (CameraInfo)obj;
                        // Only the model name is compared, so two cameras of the same model sort
                        // as equal regardless of serial number.
                        return string.Compare(value.ModelName, data.ModelName);
                    }
                    else if (typeof(PmCamera) == obj.GetType())
                    {
                        PmCamera data = (PmCamera)obj;
                        return string.Compare(Name, data.Name);
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        #endregion
        #region Object Override
        /// <summary>
        /// Returns a String that represents the current PmCamera.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // With a user ID of "Left" and model "M1" the label is "Left (M1)"; an empty or
            // unsupported ID shows only "M1".
            if (UserIdentifierSupported && "" != UserIdentifier)
            {
                return string.Format("{0} ({1})", UserIdentifier, Name);
            }
            else
            {
                return string.Format("{0}", Name);
            }
        }

        /// <summary>
        /// Gets the hash code to this object.
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Built from the same record that Equals compares.
            return BuildCamInfo().GetHashCode();
        }

        /// <summary>
        /// Gets a value indicating whether the PmCamera is equal to a specific 
        /// other object.
        /// </summary>
        /// <param name="obj">
        /// The object to test for equality; PmCamera object or CameraInfo object
        /// </param>
        /// <returns>
        /// true, if the obj parameter is equal to this object,
        /// false otherwise
        /// </returns>
        public override bool Equals(object obj)
        {
            switch (Convert.GetTypeCode(obj))
            {
                case TypeCode.Object:
                    // Equality compares the whole CameraInfo record, including user ID and
                    // reserved flag, unlike CompareTo, which uses only the name.
                    if (typeof(CameraInfo) == obj.GetType())
                    {
                        if (this.BuildCamInfo().Equals((CameraInfo)obj))
                        {
                            return true;
                        }
                    }
                    else if (typeof(PmCamera) == obj.GetType())
                    {
                        PmCamera camera = (PmCamera)obj;
                        CameraInfo current = this.BuildCamInfo();
                        CameraInfo candidate = camera.BuildCamInfo();
                        if (current.Equals(candidate))
                        {
                            return true;
                        }
                    }
                    return false;
                default:
                    break;
            }
            // Reached for strings and other non-object type codes; returns false for null.
            return base.Equals(obj);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the device id.
        /// </summary>
        public string DeviceID
        {
            get { return m_DeviceID; }
        }

        /// <summary>
        /// Returns the bus type name.
        /// </summary>
        public string BusTypeName
        {
            get { return m_BusTypeName; }
        }

        /// <summary>
        /// Returns the camera name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Returns the serial number.
        /// </summary>
        public string SerialNumber
        {
            get { return m_SerialNumber; }
        }

        #region UserIdentifer
        /// <summary>
        /// Gets/sets the user ID.
        /// </summary>
        /// <remarks>
        /// Writing the format of the user ID is only allowed when the property 
        /// UserIdentifierSupported is true.
        /// </remarks>
        public string UserIdentifier
        {
            get { return m_UserIdentifier; }
            set
            {
                // The capability check comes first so an unsupported camera fails the same way
                // whether or not the device is connected.
                if (!m_bUserIdentifierSupported)
                {
                    throw new COMException(CommonResources.IDS_EXCEPTION_PROPERTY_NOT_AVAILABLE);
                }

                if (null == m_BasePlatform)
                {
                    throw new NullReferenceException();
                }

                // The user ID may only be written while the device is disconnected; this call is
                // relied on to throw otherwise.
                m_BasePlatform.CheckDeviceStateDisconnected();

                // Trimming happens before the length check, so " abc " counts as 3 characters; a
                // null value throws NullReferenceException here.
                string newUserID = value.Trim(); // removes whitespace in the beginning and the ending
                // At most 64 characters after trimming; 65 throws ArgumentException before
                // anything is written.
                if (64 < newUserID.Length)
                {
                    throw new ArgumentException();
                }

                // An unchanged ID skips both the device write and the selection update.
                if (newUserID != m_UserIdentifier)
                {
                    IVideoCapturingPlatformBase platform = m_BasePlatform.Device as IVideoCapturingPlatformBase;
                    if (null != platform)
                    {
                        int hResult = 0;
                        // Identifies the camera by vendor, model and serial number; the new ID is
                        // written to the device before the local copy is changed.
                        hResult = platform.CameraPlatformBase_FlashUserID(m_Vendor.Name, m_Name, m_SerialNumber, newUserID);
                        if (0 != hResult)
                        {
                            // The local value stays unchanged on failure, so it always matches
                            // what the device last accepted.
                            m_BasePlatform.HandleStack(hResult); // throws exception
                        }
                        else
                        {
                            m_UserIdentifier = newUserID;
                        }
                    }
                    else
                    {
                        throw new NullReferenceException();
                    }

                    // get the currently selected camera
                    CameraInfo selectedCameraProperties = GetSelectedCameraDeviceProperties();

                    // The stored selection is only patched when the camera was chosen manually,
                    // offline configuration is off, and vendor, model and serial all match this
                    // camera.
                    if (!GetAutomaticAssignmentProperty() &&
                        !GetOfflineConfigurationProperty() &&
                        ((m_Vendor.Name == selectedCameraProperties.VendorName) &&
                        (m_Name == selectedCameraProperties.ModelName) &&
                        (m_SerialNumber == selectedCameraProperties.SerialNumber)))
                    {
                        // Assigned camera was assigned in an earlier session and still exists.
                        // update SelectedCamerasCollection if necessary
                        selectedCameraProperties.InterfaceUserID = m_UserIdentifier;
                        // Writes the whole record back so the stored selection carries the new
                        // user ID.
                        SetSelectedCameraDeviceProperties(selectedCameraProperties);

                        if (true == AutomationFlag.IsAutomated)
                        {
                            // The grid row is refreshed only when automation changed the value.
                            UpdateXGridProperty("CameraSelectionInternal");
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Specifies whether the format shown in the camera name UserID
        /// is supported by device or not.
        /// </summary>
        public bool UserIdentifierSupported
        {
            get { return m_bUserIdentifierSupported; }
            // Writable so the flag can differ from what enumeration reported; it gates every later
            // write of UserIdentifier.
            set { m_bUserIdentifierSupported = value; }
        }

        /// <summary>
        /// Specifies whether the device is reserved by a client.
        /// </summary>
        public bool IsReserved
        {
            get { return m_bIsReserved; }
        }

        /// <summary>
        /// Returns the vendor object.
        /// </summary>
        public IPmCameraVendor Vendor
        {
            get { return VendorInternal; }
        }

        /// <summary>
        /// Read only internal access to the vendor object.
        /// </summary>
        public PmCameraVendor VendorInternal
        {
            get { return m_Vendor; }
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Selects the camera for data capturing.
        /// </summary>
        public void Select()
        {
            // Selection is only allowed while the device is disconnected.
            m_BasePlatform.CheckDeviceStateDisconnected();

            // Offline configuration and automatic assignment are cleared before the selection is
            // stored, so this manual choice is what gets used.
            SetOfflineConfigurationProperty(false);
            SetAutomaticAssignmentProperty(false);
            // Set before BuildCamInfo so the stored record already has IsReserved true.
            m_bIsReserved = true;

            CameraInfo currentDevice = BuildCamInfo();
            SetSelectedCameraDeviceProperties(currentDevice);
        }

        /// <summary>
        /// Copies internal structure to CameraInfo struct record and returns this record.
        /// </summary>
        /// <returns>
        /// A CameraInfo structure record holding information with
        /// same values than the current PmCamera object.
        /// </returns>
        private CameraInfo BuildCamInfo()
        {
            // A fresh record built from the current fields, so later changes to this camera do not
            // alter a record already handed out.
            return new CameraInfo
            {
                DeviceID = m_DeviceID,
                SerialNumber = this.SerialNumber,
                VendorName = this.Vendor.Name,
                BusTypeName = m_BusTypeName,
                ModelName = this.Name,
                InterfaceUserID = m_UserIdentifier,
                InterfaceSupportsUserID = m_bUserIdentifierSupported,
                IsReserved = m_bIsReserved
            };
        }
        /// <summary>
        /// Copies internal structure to CameraInfo.
        /// </summary>
        /// <returns>
        /// A CameraInfo with same values than the current PmCamera object.
        /// </returns>
        public CameraInfo GetCamInfo()
        {
            return BuildCamInfo();
        }
        #endregion
    }
}
