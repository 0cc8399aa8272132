/*
 * Presents a camera's viewport settings (transmitted image width and height, X/Y offset,
 * horizontal and vertical flip) as a COM-visible object whose properties pass straight through to
 * device properties held by a DeviceExtensionBase. Every getter asks the platform for a fixed key
 * on each call, unboxes the result and stores it in a backing field; every setter forwards the
 * value and turns a reported failure into a COMException. Hidden helper properties combine device
 * support flags with the platform's measurement state, and the editable properties name them in
 * DependencyInvokeBinding attributes. PropertyChanged events raised through UpdateXGridProperty
 * let a property grid re-read values after the device changes.
 */
using System.Collections.Generic;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformManagement.Automation;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.VideoCapturing
{
    ///<internalonly/>
    [ComVisible(true),
    ComDefaultInterface(typeof(IPmCameraViewportSettings)),
    ClassInterface(ClassInterfaceType.AutoDispatch)
    ]
    public class PmCameraViewportSettings : IPmCameraViewportSettings, INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Unit label attached to the four size and offset properties.
        /// </summary>
        const string PIXEL_UNIT = "px";

        /// <summary>
        /// These fields are set to zero or false by the constructor and overwritten by each getter
        /// with the value just read; no getter returns them without reading the device first.
        /// </summary>
        int m_ImageWidth;
        int m_ImageHeight;
        bool m_XoffsetSupported;
        bool m_YoffsetSupported;
        int m_ImagePosX;
        int m_ImagePosY;
        bool m_flipHorizontalSupported;
        bool m_flipVerticalSupported;
        bool m_flipHorizontal;
        bool m_flipVertical;
        MeasurementState m_MeasurementState;

        /// <summary>
        /// Every getter and setter calls through this reference without a null check, so it must be
        /// set before any property is used.
        /// </summary>
        DeviceExtensionBase m_basePlatform;

        #endregion

        #region INotifypropertyChanged

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises one PropertyChanged event per entry in allPropertyNames, in list order, so six
        /// events for the current list. The hidden helper properties are not in the list and get no
        /// event.
        /// </summary>
        public void UpdateAllXGridProperties()
        {
            foreach (string propertyName in allPropertyNames)
            {
                UpdateXGridProperty(propertyName);
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached. The name is passed on unchecked, so it must
        /// match a public property name exactly for a listener to refresh that property.
        /// </summary>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName));
            }
        }

        /// <summary>
        /// Must stay in step with the public interface properties. A new property left out of this
        /// list is not refreshed by UpdateAllXGridProperties.
        /// </summary>
        private List<string> allPropertyNames = new List<string>()
        { "ImageWidth",
          "ImageHeight",
          "ImagePosX",
          "ImagePosY",
          "FlipHorizontal",
          "FlipVertical"

        };

        #endregion

        /// <summary>
        /// The constructor does not touch the device, so a missing or failing device shows up only
        /// on the first property access.
        /// </summary>
        public PmCameraViewportSettings(DeviceExtensionBase basePlatform)
        {
            m_basePlatform = basePlatform;
            m_ImageWidth = 0;
            m_ImageHeight = 0;
            m_ImagePosX = 0;
            m_ImagePosY = 0;
            m_XoffsetSupported = false;
            m_YoffsetSupported = false;
            m_flipHorizontalSupported = false;
            m_flipVerticalSupported = false;
            m_flipHorizontal = false;
            m_flipVertical = false;

        }

        #region additional Gridview properties

        /// <summary>
        /// True only when the device reports X offset support and measurement is stopped. Because
        /// &amp;&amp; short-circuits, the measurement state is not read when support is false.
        /// </summary>
        [Browsable(false)]
        public bool OffsetXSupportedAndStopped
        {
            get { return OffsetXSupported && (MeasurementState == MeasurementState.Stopped); }
        }

        /// <summary>
        /// Y-axis counterpart of OffsetXSupportedAndStopped, named in the binding on ImagePosY.
        /// </summary>
        [Browsable(false)]
        public bool OffsetYSupportedAndStopped
        {
            get { return OffsetYSupported && (MeasurementState == MeasurementState.Stopped); }
        }

        /// <summary>
        /// Read from the platform on every access; the stored copy is only the latest read value.
        /// </summary>
        [Browsable(false)]
        public MeasurementState MeasurementState
        {
            get
            {
                m_MeasurementState = m_basePlatform.MeasurementState;
                return m_MeasurementState;
            }
        }

        /// <summary>
        /// Re-reads the support flag from the device on every access.
        /// </summary>
        [Browsable(false)]
        public bool OffsetXSupported
        {
            get
            {
                object value = null;

                // A false return from the platform becomes a COMException carrying the read-error
                // resource text. If the value comes back null, the bool unboxing below throws a
                // NullReferenceException, and any other boxed type throws an InvalidCastException.
                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_X_Offset_Supported", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_XoffsetSupported = (bool)value;

                return m_XoffsetSupported;

            }
        }

        [Browsable(false)]
        public bool OffsetYSupported
        {
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_Y_Offset_Supported", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_YoffsetSupported = (bool)value;

                return m_YoffsetSupported;

            }
        }

        /// <summary>
        /// Same read-and-unbox pattern as OffsetXSupported; FlipHorizontal names this property in
        /// its DependencyInvokeBinding.
        /// </summary>
        [Browsable(false)]
        public bool HorizontalFlipSupported
        {
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_FlipHorizontal_Supported", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_flipHorizontalSupported = (bool)value;

                return m_flipHorizontalSupported;

            }
        }

        /// <summary>
        /// Same pattern for the vertical flip flag, named in the binding on FlipVertical.
        /// </summary>
        [Browsable(false)]
        public bool VerticalFlipSupported
        {
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_FlipVertical_Supported", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_flipVerticalSupported = (bool)value;

                return m_flipVerticalSupported;

            }
        }

        #endregion

        #region IPmCameraViewportSettings

        /// <summary>
        /// Gets or sets the width (in pixels) of the area of the camera image
        /// that is to be transmitted.
        /// </summary>
        [HelpID(50475032),
        SortOrder(-100),
        LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_WIDTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_IMAGE_WIDTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("MeasurementState", MeasurementState.Stopped),
        Unit(PIXEL_UNIT)]
        public int ImageWidth
        {
            // Unboxing to int needs a boxed int exactly; a boxed long or short from the platform
            // would throw an InvalidCastException rather than convert.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_ImageWidth", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_ImageWidth = (int)value;
                return m_ImageWidth;
            }
            // No range check happens here, so any accepted or rejected value is decided by the
            // platform. The backing field is not updated on write, so the next read shows whatever
            // the device actually holds.
            set
            {
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_ImageWidth", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }


        /// <summary>
        /// Gets or sets the height (in pixels) of the area of the camera image
        /// that is to be transmitted.
        /// </summary>
        [HelpID(50475033),
        SortOrder(-101),
        LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_HEIGHT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_IMAGE_HEIGHT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("MeasurementState", MeasurementState.Stopped),
        Unit(PIXEL_UNIT)]
        public int ImageHeight
        {
            // Same pattern as ImageWidth under the height key; the grid binding ties it to a
            // stopped measurement in the same way.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_ImageHeight", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_ImageHeight = (int)value;
                return m_ImageHeight;
            }
            set
            {
                // A false return from the platform becomes a COMException with the write-error
                // text, and the device value is left to the platform.
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_ImageHeight", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }


        /// <summary>
        /// Gets or sets the offset of the area of the camera image to be
        /// transmitted along the horizontal axis.
        /// </summary>
        [HelpID(50475034),
        SortOrder(-102),
        LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_POS_X", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_IMAGE_POS_X", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("OffsetXSupportedAndStopped", true),
        Unit(PIXEL_UNIT)]
        public int ImagePosX
        {
            // Horizontal offset read from the device each time; its grid binding uses
            // OffsetXSupportedAndStopped, which needs both device support and a stopped
            // measurement.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_ImagePosX", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_ImagePosX = (int)value;
                return m_ImagePosX;
            }
            // Writes the offset without checking that the offset is supported or that measurement
            // is stopped; those conditions appear only in the attribute binding.
            set
            {
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_ImagePosX", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }


        /// <summary>
        /// Gets or sets the offset of the area of the camera image to be
        /// transmitted along the vertical axis.
        /// </summary>
        [HelpID(50475035),
        SortOrder(-103),
        LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_POS_Y", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_IMAGE_POS_Y", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("OffsetYSupportedAndStopped", true),
        Unit(PIXEL_UNIT)]
        public int ImagePosY
        {
            // Vertical offset, read the same way as ImagePosX under the Y key.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_ImagePosY", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_ImagePosY = (int)value;
                return m_ImagePosY;
            }
            // Like the X setter, it forwards the value with no support or state check of its own.
            set
            {
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_ImagePosY", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }


        /// <summary>
        /// Gets or sets a value that specifies whether the camera image is to
        /// be flipped horizontally during transmission.
        /// </summary>
        [HelpID(50475036),
        SortOrder(-104),
        LocalizableDisplayName("IDS_DISPLAY_NAME_FLIP_HORIZONTAL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_FLIP_HORIZONTAL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("HorizontalFlipSupported", true)]
        public bool FlipHorizontal
        {
            // Unboxed as bool; a null or non-bool value from the platform throws instead of being
            // treated as false.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_FlipHorizontal", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_flipHorizontal = (bool)value;
                return m_flipHorizontal;
            }
            // Unlike the size and offset properties, the flip bindings name only a support flag
            // and not the measurement state.
            set
            {
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_FlipHorizontal", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }


        /// <summary>
        /// Gets or sets a value that specifies whether the camera image is to
        /// be flipped vertically during transmission.
        /// </summary>
        [HelpID(50475037),
        SortOrder(-105),
        LocalizableDisplayName("IDS_DISPLAY_NAME_FLIP_VERTICAL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        LocalizableDescription("IDS_DESCRIPTION_FLIP_VERTICAL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
        DependencyInvokeBinding("VerticalFlipSupported", true)]
        public bool FlipVertical
        {
            // Vertical counterpart of FlipHorizontal, read under its own key on every access.
            get
            {
                object value = null;

                if (!m_basePlatform.GetDevicePropertyValue("CameraSettings_FlipVertical", out value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_flipVertical = (bool)value;
                return m_flipVertical;
            }
            // A false return from the platform becomes a COMException with the write-error text.
            set
            {
                if (!m_basePlatform.SetDevicePropertyValue("CameraSettings_FlipVertical", value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }

        #endregion
    }
}
