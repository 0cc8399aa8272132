/*
 * Holds the current camera selection of a device as exactly one of two alternatives, a live
 * PmCamera or a PmCameraOfflineConfiguration. Setting either one clears the other, and ToString
 * describes whichever one is present.
 */
namespace torneTec.PlatformObjects.VideoCapturing
{
    using torneTec.PlatformObjects;
    using torneTec.PlatformObjects.AutomationInterface;
    using torneTec.PlatformObjects.Common;
    using torneTec.PlatformObjects.Common.Resources;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true), ComDefaultInterface(typeof(IPmSelectedCamera))]
    public class PmSelectedCamera : IPmSelectedCamera
    {
        private PmCamera m_Camera = null;
        private DeviceExtensionBase m_BasePlatform;
        private PmCameraOfflineConfiguration m_OfflineConfiguration = null;

        public PmSelectedCamera(DeviceExtensionBase basePlatform)
        {
            this.m_BasePlatform = basePlatform;
            this.m_Camera = null;
            this.m_OfflineConfiguration = null;
        }

        /// <summary>
        /// A camera wins over an offline configuration; with neither set, the default resource text
        /// is returned.
        /// </summary>
        public override string ToString()
        {
            if (this.Camera != null)
            {
                return this.Camera.ToString();
            }
            if (this.OfflineConfiguration != null)
            {
                return this.OfflineConfiguration.ToString();
            }
            return CommonResources.IDS_DEFAULT_VALUE;
        }

        public IPmCamera Camera
        {
            get
            {
                return this.m_Camera;
            }
            set
            {
                // The cast requires a PmCamera; any other IPmCamera implementation throws
                // InvalidCastException, while null clears both fields.
                this.m_Camera = (PmCamera) value;
                this.m_OfflineConfiguration = null;
            }
        }

        public IPmCameraOfflineConfiguration OfflineConfiguration
        {
            get
            {
                return this.m_OfflineConfiguration;
            }
            set
            {
                // The cast requires a PmCameraOfflineConfiguration; assigning null leaves no
                // selection at all.
                this.m_OfflineConfiguration = (PmCameraOfflineConfiguration) value;
                this.m_Camera = null;
            }
        }
    }
}
