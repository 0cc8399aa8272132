using System;


namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Structure holdes information about one camera in a list of cameras.
    /// </summary>
    public struct CameraInfo
    {
        #region ****************************member variables****************************
        /// <summary>
        /// Contains the device ID.
        /// </summary>
        public string DeviceID;

        /// <summary>
        /// Contains the serial number.
        /// </summary>
        public string SerialNumber;

        /// <summary>
        /// Contains the vendor name.
        /// </summary>
        public string VendorName;

        /// <summary>
        /// Contains the name of the bustype.
        /// </summary>
        public string BusTypeName;

        /// <summary>
        /// Contains the name of the camera model.
        /// </summary>
        public string ModelName;
        
        /// <summary>
        /// Contains the user defined interface name.
        /// </summary>
        public string InterfaceUserID;

        /// <summary>
        /// Contains the flag indicating, if the camera supports user defined interface names.
        /// </summary>
        public bool InterfaceSupportsUserID;

        /// <summary>
        /// Contains the flag indicating, if the camera is reserved.
        /// </summary>
        public bool IsReserved;
        #endregion

        #region ****************************methods****************************
        /// <summary>
        /// This function calculates a hash code for the CameraInfo.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Only the fields that Equals compares take part.
            return ((DeviceID + SerialNumber + VendorName + BusTypeName).GetHashCode());
        }

        /// <summary>
        /// This function tests, if two CameraInfo objects are equal.
        /// </summary>
        /// <param name="obj">CameraInfo object that should be compared with this instance.</param>
        /// <returns>true if obj equals this instance.</returns>
        public override bool Equals(object obj)
        {
            // Convert.GetTypeCode returns Empty for null, so a null argument falls through to
            // false without a null dereference.
            TypeCode tc = Convert.GetTypeCode(obj);
            if (TypeCode.Object == tc)
            {
                if (typeof(CameraInfo) == obj.GetType())
                {
                    CameraInfo other = (CameraInfo)obj;

                    // Identity is bus type, vendor, serial number and device ID. Model name and
                    // the interface user ID are not compared either.
                    if ((this.BusTypeName == other.BusTypeName) &&
                        (this.VendorName == other.VendorName) &&
                        (this.SerialNumber == other.SerialNumber) &&
                        (this.DeviceID == other.DeviceID))
                    {
                        //InterfaceSupportsUserID and IsReserved may be different.
                        return (true);
                    }
                }
            }
            return (false);
        }
        #endregion
    }
}
