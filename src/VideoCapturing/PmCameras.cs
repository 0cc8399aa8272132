using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.AutomationInterface;

namespace torneTec.PlatformObjects.VideoCapturing
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmCameras))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmCameras : ArrayList, IPmCameras
    {
        #region Variables

        private DeviceExtensionBase m_basePlatform;
        private PmCameraVendor m_Vendor = null;

        #endregion

        #region c'tor

        //---------------------------------------------------------------------
        // c'tor
        //---------------------------------------------------------------------
        public PmCameras(DeviceExtensionBase basePlatform, PmCameraVendor vendor)
        {
            this.m_basePlatform = basePlatform;
            m_Vendor = vendor;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes a camera from the list.
        /// </summary>
        public override void Remove(Object obj)
        {
            // Convert.GetTypeCode returns Empty for null, so a null argument fails this check and
            // throws ArgumentException.
            if(TypeCode.Object == Convert.GetTypeCode(obj))
            {
                // This is an exact type match, so subclasses of PmCamera are also rejected.
                if (typeof(PmCamera) == obj.GetType())
                {
                    base.Remove(obj);
                }
                else
                {
                    throw new ArgumentException();
                }
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Retrieves a camera from the list by the index in the list.
        /// </summary>
        public IPmCamera Item(Object Index)
        {
            try
            {
                // Convert.ChangeType rounds numeric values, so 2.6 becomes index 3. Strings are
                // parsed, and a non-numeric string throws FormatException, which is not caught
                // here.
                int iIndex = (int)Convert.ChangeType(Index, typeof(int));

                return (PmCamera)this[iIndex];
            }
            catch (InvalidCastException)
            {
                // This catches failures from both the conversion and the PmCamera cast, and
                // rethrows them without detail.
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Retrieves a camera from the list by the index in the list. Method added for scripting.
        /// </summary>
        public torneTec.PlatformObjects.AutomationInterface.IPmCamera GetItemByIndex(int iIndex)
        {
            PmCamera pmCamera = null;
            // An index at or past Count returns null rather than throwing. A negative index still
            // reaches the indexer and throws ArgumentOutOfRangeException.
            if (this.Count > iIndex)
            {
                pmCamera = (PmCamera)this[iIndex];
            }
            return pmCamera;
        }

        /// <summary>
        /// Retrieves a camera by Serial number and Device ID
        /// </summary>
        public torneTec.PlatformObjects.AutomationInterface.IPmCamera GetItemBySerialNumberAndDeviceID(string serialNumber, string deviceID)
        {
            PmCamera pmCamera = null;
            // The loop does not stop at a match, so if several cameras match, the last one is
            // returned.
            foreach (PmCamera camera in this)
            {
                if (serialNumber == camera.SerialNumber && deviceID == camera.DeviceID)
                {
                    pmCamera = camera;
                }
            }
            return pmCamera;
        }

        /// <summary>
        /// This method checks if a UserIdentifer already exists, because the identifier is to be unique across the project.
        /// </summary>
        /// <param name="UserIdentifer">UserIdentifier to check.</param>
        /// <returns>'True' if UserIdentifier already exists, else 'False'.</returns>
        public bool Contains(string UserIdentifer)
        {
            // True means the identifier is already taken. An empty list always yields false.
            bool bExists = false;
            foreach (PmCamera camera in this)
            {
                if (UserIdentifer == camera.UserIdentifier)
                {
                    bExists = true;
                    break;
                }
            }
            return bExists;
        }
        #endregion
    }
}
