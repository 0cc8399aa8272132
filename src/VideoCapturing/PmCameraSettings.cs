using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Camera settings of a video capturing device.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmCameraSettings))]
    public class PmCameraSettings : IPmCameraSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// Unit labels shown next to the values in the property grid; Framerate uses frames per
        /// second and ExposureTime uses milliseconds.
        /// </summary>
        private const string FRAMERATE_UNIT = "fps";
        private const string TIME_MS_UNIT = "ms";

        #region properties

        /// <summary>
        /// Supported color mode of the camera.
        /// </summary>
        public enum ColorModus
        {
            /// <summary>
            /// Gray scale format is used.
            /// </summary>
            [torneTec.Common.PropertyGrid.LocalizableEnumDescription("IDS_ENUM_COLOR_MODE_GRAYSCALE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            GRAYSCALE = 0,

            /// <summary>
            /// RGB24 bit is used.
            /// </summary>
            [torneTec.Common.PropertyGrid.LocalizableEnumDescription("IDS_ENUM_COLOR_MODE_RGB24", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            RGB24 = 1
        }

        #endregion

        #region member variables

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Names for which UpdateAllXGridProperties raises PropertyChanged. A new grid property has
        /// to be added here, or a reset will not refresh it.
        /// </summary>
        private List<string> allPropertyNames = new List<string>()
            {
                "FramerateString",
                "Framerate",
                "ExposureTimeString",
                "ExposureTime",
                "AutoExposure",
                "ColorMode",
                "ViewportInternal",
            };

        /// <summary>
        /// Updates all XGrid properties of the current property grid.
        /// </summary>
        public void UpdateAllXGridProperties()
        {
            foreach (string propertyName in allPropertyNames)
            {
                this.UpdateXGridProperty(propertyName);
            }
        }


        /// <summary>
        /// Updates an XGrid property of the current property grid.
        /// </summary>
        /// <param name="interfacePropertyName">The programmatic name of the property to update.</param>
        public void UpdateXGridProperty(string interfacePropertyName)
        {
            // With no listener attached, this does nothing instead of throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(interfacePropertyName));
            }
        }

        private string m_strFramerate;
        private double m_Framerate;

        private string m_strExposureTime;
        private double m_ExposureTime;

        private bool m_ExposureSupported;
        private bool m_AutoExposureSupported;
        private bool m_autoExposure;

        private ColorModus m_enumColorMode;

        private PmCameraViewportSettings m_Viewport;

        private torneTec.PlatformManagement.Automation.MeasurementState m_MeasurementState;

        private DeviceExtensionBase m_basePlatform;

        #endregion


        #region public functions

        /// <summary>
        /// The fields below are only cached copies. Each getter reads the device again and
        /// overwrites its field, so these start values are never returned by a getter.
        /// </summary>
        public PmCameraSettings(DeviceExtensionBase basePlatform)
        {
            m_basePlatform = basePlatform;

            m_strFramerate = "0.0";
            m_Framerate = 0.0;

            m_ExposureTime = 0.0;

            m_ExposureSupported = false;

            m_strExposureTime = "0.0";

            m_AutoExposureSupported = false;

            m_autoExposure = false;

            m_enumColorMode = ColorModus.RGB24;

            m_Viewport = new PmCameraViewportSettings(basePlatform);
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
                // Read from the platform on every call so that bindings to Stopped follow the live
                // measurement state.
                m_MeasurementState = m_basePlatform.MeasurementState;

                return m_MeasurementState;
            }
        }

        /// <summary>
        /// Enables the ExposureTime editor. It is true when exposure is supported and either auto
        /// exposure is off or the camera has no auto exposure at all.
        /// </summary>
        [Browsable(false)]
        public bool NotAutoExposureAndExposureSupported
        {
            get
            {
                if (ExposureSupported && !AutoExposure) return true;
                // With no auto exposure support, the AutoExposure flag is ignored and manual
                // exposure stays editable.
                if (ExposureSupported && !AutoExposureSupported) return true;
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the use of exposure time is supported by the camera.
        /// </summary>
        [Browsable(false)]
        public bool ExposureSupported
        {
            get
            {
                object oRet = null;

                // Each read goes to the device. A failed read throws, and the cast below assumes
                // the device returns a boxed bool.
                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_Exposure_Supported", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                m_ExposureSupported = (bool)oRet;

                return m_ExposureSupported;
            }
        }

        /// <summary>
        /// Indicates whether the use of auto exposure is supported by the camera.
        /// </summary>
        [Browsable(false)]
        public bool AutoExposureSupported
        {
            get
            {
                object oRet = null;

                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_AutoExposure_Supported", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                m_AutoExposureSupported = (bool)oRet;

                return m_AutoExposureSupported;
            }
        }

        /// <summary>
        /// Framerate in Hz to be used for the measurement. For hardware using triggered recording
        /// the actual framerate is not guaranteed due to physically limitations of the hardware. According to
        /// the triggering signal the framerate is adapted automatically.
        /// String value for xgrid.
        /// </summary>
        [Browsable(false)]
        [SortOrder(-99)]
        public string FramerateString
        {
            get
            {
                object oRet = null;

                // The string form is what the device stores. Framerate converts between this
                // string and a number.
                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_Framerate_String", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                m_strFramerate = (string)oRet;

                return m_strFramerate;
            }
            set
            {
                bool bRet = m_basePlatform.SetDevicePropertyValue("CameraSettings_Framerate_String", value);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }
            }
        }

        /// <summary>
        /// Framerate in Hz to be used for the measurement. For hardware using triggered recording
        /// the actual framerate is not guaranteed due to physically limitations of the hardware. According to
        /// the triggering signal the framerate is adapted automatically.
        /// </summary>
        [SortOrder(-100)]
        [DependencyInvokeBinding("MeasurementState", PlatformManagement.Automation.MeasurementState.Stopped)]
        [SpinButtonIncrement(0.01, 1.0, 0.0, 1000.0)]
        [HelpID(50475038)]
        [Unit(FRAMERATE_UNIT)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_FRAMERATE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_FRAMERATE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        public double Framerate
        {
            get
            {
                // The value is truncated, not rounded, to four decimals. For example, "29.97003
                // fps" parses to 29.97003 and is returned as 29.97.
                double d = GetDoubleValueFromString(FramerateString);
                m_Framerate = Math.Floor(d * 10000.0) / 10000.0;
                return m_Framerate;
            }
            set
            {
                double d = value;
                // The input is clamped to 0..1000. This matches the spin button's range, but
                // scripts setting the value over COM bypass the spin button.
                if (d < 0)
                {
                    d = 0;
                }
                else if (d > 1000)
                {
                    d = 1000;
                }

                // Smaller rates get more decimals so they do not format to zero. For example, 0.05
                // becomes "0.050" and 0.005 becomes "0.0050".
                if (d > 0.1)
                {
                    // The format uses the current culture, so the string may contain a comma.
                    // GetDoubleValueFromString accepts either separator when reading it back.
                    FramerateString = string.Format("{0:f2}", d);
                }
                else if (d > 0.01)
                {
                    FramerateString = string.Format("{0:f3}", d);
                }
                else
                {
                    FramerateString = string.Format("{0:f4}", d);
                }
            }
        }

        /// <summary>
        /// Exposure time in milliseconds to be used for the measurement. For usage of only the exposure time value the tool.
        /// The value will be preset to the physical possible value if the value is out of range or not supported due to
        /// physical or measurement limitations.
        /// String value for xgrid
        /// </summary>
        [SortOrder(-104)]
        [Browsable(false)]
        public string ExposureTimeString
        {
            get
            {
                object oRet = null;

                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_ExposureTime_String", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                m_strExposureTime = (string)oRet;

                return m_strExposureTime;
            }
            set
            {
                bool bRet = m_basePlatform.SetDevicePropertyValue("CameraSettings_ExposureTime_String", value);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }
            }
        }

        /// <summary>
        /// Returns the first number found in text such as "25.00 fps" or "12,5 ms". Leading
        /// non-digits are skipped, and scanning stops at the first non-digit after a digit. No
        /// digits gives 0. A null string throws.
        /// </summary>
        public static double GetDoubleValueFromString(string StringSource)
        {
            string DigitCollection = "";
            double result = 0.0;

            CharEnumerator en = StringSource.GetEnumerator();
            bool digitFound = false;
            bool decimalSeparatorFound = false;
            while (en.MoveNext())
            {
                if (char.IsDigit(en.Current))
                {
                    DigitCollection += en.Current;
                    digitFound = true;
                }
                else
                {
                    // A separator counts only after a digit and only once, so in "1.2.3" the
                    // second dot ends the number and 1.2 is returned.
                    if ((en.Current == '.') || (en.Current == ','))
                    {
                        if (digitFound && !decimalSeparatorFound)
                        {
                            DigitCollection += ".";
                            decimalSeparatorFound = true;
                            continue;
                        }
                    }

                    if (digitFound)
                    {
                        break;
                    }
                }
            }

            // An empty digit collection yields 0
            double.TryParse(DigitCollection, NumberStyles.Float, CultureInfo.InvariantCulture, out result);

            return result;
        }

        /// <summary>
        /// Exposure time in milliseconds to be used for the measurement. For usage of only the exposure time value the tool.
        /// The value will be preset to the physical possible value if the value is out of range or not supported due to
        /// physical or measurement limitations.
        /// </summary>
        [HelpID(50475040)]
        [SortOrder(-105)]
        [DependencyInvokeBinding("NotAutoExposureAndExposureSupported", true)]
        [Unit(TIME_MS_UNIT)]
        [SpinButtonIncrement(0.1, 1.0, 0.0, 1000.0)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_EXPOSURE_TIME", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_EXPOSURE_TIME", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        public double ExposureTime
        {
            get
            {
                double d = GetDoubleValueFromString(ExposureTimeString);
                // The value is truncated to three decimals, matching the "f3" precision used by
                // the setter.
                m_ExposureTime = Math.Floor(d * 1000.0) / 1000.0;
                return m_ExposureTime;
            }
            set
            {
                double d = value;
                // The value is clamped to 0..10000 ms, while the spin button stops at 1000.
                if (d < 0)
                {
                    d = 0;
                }
                else if (d > 10000)
                {
                    d = 10000;
                }
                ExposureTimeString = string.Format("{0:f3}", d);
            }

        }

        /// <summary>
        /// Indicates whether the exposure will be used directly if the framerate of the camera is manipulated.
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_AUTO_EXPOSURE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [HelpID(50475042)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_AUTO_EXPOSURE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-110)]
        [DependencyInvokeBinding("AutoExposureSupported", true)]
        public bool AutoExposure
        {
            get
            {
                object oRet = null;

                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_AutoExposure", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                m_autoExposure = (bool)oRet;

                return m_autoExposure;
            }
            set
            {
                bool bRet = m_basePlatform.SetDevicePropertyValue("CameraSettings_AutoExposure", value);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }
            }
        }

        /// <summary>
        /// Color mode of the camera which directly affects the output for the measurement DataAquisition object and the streaming format. When using
        /// RGB24, the color is streamed; When using Grayscale, only the luminance intensity is streamed, which affects the size of stored data.
        /// </summary>
        [SortOrder(-115)]
        [HelpID(50475043)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COLOR_MODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_COLOR_MODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [DependencyInvokeBinding("MeasurementState", PlatformManagement.Automation.MeasurementState.Stopped)]
        public ColorModus ColorMode
        {
            get
            {
                object oRet = null;

                bool bRet = m_basePlatform.GetDevicePropertyValue("CameraSettings_ColorMode", out oRet);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }

                // The device returns a boxed int. Unboxing straight to the enum would throw, so
                // the value is cast to int first.
                m_enumColorMode = (ColorModus)(int)oRet;

                return m_enumColorMode;
            }
            set
            {
                bool bRet = m_basePlatform.SetDevicePropertyValue("CameraSettings_ColorMode", value);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }

                // The cached value is updated only after a successful write, because the
                // subsampling fix below depends on it.
                m_enumColorMode = value;


                //if changed from RGB to BW subsampling parameter must be changed.
                VideoCapturingPlatform videoCapturingPlatform = (m_basePlatform as VideoCapturingPlatform);
                // Only a VideoCapturingPlatform has compression settings. Other platforms skip the
                // subsampling adjustment.
                if (videoCapturingPlatform != null)
                {
                    if (ColorModus.GRAYSCALE == m_enumColorMode)
                    {
                        if (videoCapturingPlatform.CompressionSettings.ImageCompressionSettings != null)
                            videoCapturingPlatform.CompressionSettings.ImageCompressionSettings.CompressionSubsampling = PmImageCompressionSettings.Subsampling.GRAYSCALE_SUB;
                    }
                    else if (ColorModus.RGB24 == m_enumColorMode)
                    {
                        // When switching back to RGB24, only GRAYSCALE_SUB is replaced with
                        // HOR_SUB. A subsampling mode the user had already chosen for color is
                        // kept.
                        if ((videoCapturingPlatform.CompressionSettings.ImageCompressionSettings != null) &&
                           (videoCapturingPlatform.CompressionSettings.ImageCompressionSettings.CompressionSubsampling == PmImageCompressionSettings.Subsampling.GRAYSCALE_SUB))
                            videoCapturingPlatform.CompressionSettings.ImageCompressionSettings.CompressionSubsampling = PmImageCompressionSettings.Subsampling.HOR_SUB;
                    }
                }
            }

        }

        /// <summary>
        /// Viewport to be used during measurement, if supported by specific camera hardware.
        /// </summary>
        [Browsable(false)]
        public IPmCameraViewportSettings Viewport
        {
            get
            {
                return ViewportInternal;
            }
        }

        /// <summary>
        /// Viewport to be used during measurement, if supported by specific camera hardware.
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_VIEWPORT_SETTINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_VIEWPORT_SETTINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-120)]
        [HelpID(50475044)]
        public PmCameraViewportSettings ViewportInternal
        {
            get
            {
                return m_Viewport;
            }
        }

        /// <summary>
        /// Restores the camera settings to the default values of the measurement.
        /// </summary>
        [SortOrder(-125)]
        [DependencyInvokeBinding("MeasurementState", PlatformManagement.Automation.MeasurementState.Stopped)]
        [HelpID(50475062)]
        [LocalizableDescription("IDS_DESCRIPTION_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [ActionButton("IDS_DISPLAY_NAME_RESET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension", ActionButtonType.UpdateGrid)]
        public bool SetDefault
        {
            get
            {
                // This acts as a button, not a state, so it always reads false. Setting it to any
                // value triggers the reset.
                return false;
            }
            set
            {
                string SetDefaultPropertyName = "CameraSettings_SetDefault_Button";

                // The device performs the reset. A refresh follows so the grid picks up the new
                // values.
                bool bRet = m_basePlatform.SetDevicePropertyValue(SetDefaultPropertyName, true);

                if (false == bRet)
                {
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                }

                // Every grid property is refreshed, because the reset may have changed all of
                // them.
                this.UpdateAllXGridProperties();

            }
        }

        /// <summary>
        /// Restores the camera settings to the values from default file.
        /// </summary>
        public void SetAllDefault()
        {
            // This goes through the SetDefault setter so that COM callers get the same reset and
            // grid refresh.
            this.SetDefault = true;
        }


        #endregion
    }
}
