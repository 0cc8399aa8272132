/*
 * Exposes the capture mode of a video capturing device to the property grid and to COM automation.
 * Reads and writes go straight to the device extension through named device properties, so the
 * field only keeps the latest value read. MeasurementState is read from the platform on every
 * access, so the binding to the Stopped state follows the live state. After a successful write,
 * the setter raises change notifications on the advanced camera and compression settings so their
 * grid rows refresh too.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Capture mode settings. Only available if applied platform is the dVCDM 2.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmCaptureModeSettings))]
    public class PmCaptureModeSettings : IPmCaptureModeSettings, INotifyPropertyChanged
    {
        #region properties

        /// <summary>
        /// Supported capture mode of video and compression.
        /// </summary>
        public enum CaptureModus
        {
            /// <summary>
            /// Video and compression run in the same thread.
            /// </summary>
            [torneTec.Common.PropertyGrid.LocalizableEnumDescription("IDS_ENUM_CAPTURE_MODE_INTEGRATED", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            INTEGRATED = 0,

            /// <summary>
            /// Video and compression run in different threads.
            /// </summary>
            [torneTec.Common.PropertyGrid.LocalizableEnumDescription("IDS_ENUM_CAPTURE_MODE_SEPARATE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            SEPARATE = 1
        }

        #endregion

        #region member variables

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for one property name so a grid bound to this object refreshes
        /// that row; nothing happens when no handler is attached.
        /// </summary>
        public void UpdateXGridProperty(string interfacePropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(interfacePropertyName));
            }
        }

        /// <summary>
        /// Starts as SEPARATE in the constructor and is overwritten by each successful read; the
        /// getter never returns it without reading the device first.
        /// </summary>
        private CaptureModus m_CaptureMode;

        private torneTec.PlatformManagement.Automation.MeasurementState m_MeasurementState;

        private DeviceExtensionBase m_basePlatform;

        #endregion

        #region public functions

        public PmCaptureModeSettings(DeviceExtensionBase basePlatform)
        {
            m_basePlatform = basePlatform;
            m_CaptureMode = CaptureModus.SEPARATE;
        }

        #endregion


        #region dependency properties

        /// <summary>
        /// The current measurement state of the device extension.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformManagement.Automation.MeasurementState MeasurementState
        {
            get
            {
                m_MeasurementState = m_basePlatform.MeasurementState;

                return m_MeasurementState;
            }
        }



        /// <summary>
        /// Capture mode of dVCDM device extension. It is available only if a dVCDM 2 device is used.
        /// </summary>
        [HelpID(50475018)]
        [SortOrder(-100)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_CAPTURE_MODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [DependencyInvokeBinding("MeasurementState", PlatformManagement.Automation.MeasurementState.Stopped)]
        [LocalizableDescription("IDS_DESCRIPTION_CAPTURE_MODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        public CaptureModus CaptureMode
        {
            get
            {
                object oRet = null;

                bool bRet = m_basePlatform.GetDevicePropertyValue("CaptureModeSettings_CaptureMode", out oRet);

                // A failed read is reported as a COMException with a localized message, and no
                // fallback value is returned.
                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                // The device returns the mode as a boxed int, so it is unboxed to int before the
                // enum cast; a number other than 0 or 1 still converts without error.
                m_CaptureMode = (CaptureModus)(int)oRet;

                return m_CaptureMode;
            }
            set
            {
                // Written as an int so it matches the int the getter reads back.
                bool bRet = m_basePlatform.SetDevicePropertyValue("CaptureModeSettings_CaptureMode", (int)value);

                // The dependent settings are refreshed only after a successful write; the casts
                // that follow assume m_basePlatform is a VideoCapturingPlatform and throw
                // InvalidCastException otherwise.
                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }

                //changes the property grid interior.
                ((VideoCapturingPlatform)m_basePlatform).CameraAdvancedSettingsInternal.UpdateAllXGridProperties();
                ((VideoCapturingPlatform)m_basePlatform).CompressionSettingsInternal.UpdateAllXGridProperties();
            }
        }

        #endregion
    }
}
