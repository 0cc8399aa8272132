// Stand-in for the camera device: one camera of the simulated camera device, as the device file
// lists it. No camera hardware is available here.
using System;

namespace torneTec.Simulation
{
    /// <summary>
    /// One camera of the simulated camera device: the eight fields that
    /// CameraPlatformBase_GetAvailableCameras hands out for it.
    /// </summary>
    public class SimulatedCamera
    {
        #region Constructor

        /// <summary>
        /// Creates a camera with all its fields.
        /// </summary>
        public SimulatedCamera(string deviceID, string serialNumber, string vendorName, string busTypeName,
                               string modelName, string userID, bool supportsUserID, bool isReserved)
        {
            DeviceID = deviceID;
            SerialNumber = serialNumber;
            VendorName = vendorName;
            BusTypeName = busTypeName;
            ModelName = modelName;
            UserID = userID;
            SupportsUserID = supportsUserID;
            IsReserved = isReserved;
        }

        #endregion

        #region Properties

        /// <summary>Device ID of the camera.</summary>
        public string DeviceID { get; set; }

        /// <summary>Serial number of the camera.</summary>
        public string SerialNumber { get; set; }

        /// <summary>Name of the camera's vendor.</summary>
        public string VendorName { get; set; }

        /// <summary>Name of the bus the camera is attached to.</summary>
        public string BusTypeName { get; set; }

        /// <summary>Model name of the camera.</summary>
        public string ModelName { get; set; }

        /// <summary>User ID stored in the camera; CameraPlatformBase_FlashUserID changes it.</summary>
        public string UserID { get; set; }

        /// <summary>True when the camera can store a user ID.</summary>
        public bool SupportsUserID { get; set; }

        /// <summary>True when another client has reserved the camera.</summary>
        public bool IsReserved { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The camera in the enumeration layout: device ID, serial number, vendor, bus type, model,
        /// user ID, then the supports-user-ID and reserved flags as int 1/0.
        /// </summary>
        public object[] ToEnumerationEntry()
        {
            return new object[]
            {
                DeviceID, SerialNumber, VendorName, BusTypeName, ModelName, UserID,
                SupportsUserID ? 1 : 0, IsReserved ? 1 : 0
            };
        }

        public override string ToString()
        {
            return string.Format("{0} {1} ({2})", VendorName, ModelName, SerialNumber);
        }

        #endregion
    }
}
