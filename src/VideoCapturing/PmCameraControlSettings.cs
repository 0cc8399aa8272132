using System.Collections.Generic;
using System.Runtime.InteropServices;

using torneTec.PlatformObjects.AutomationInterface;
using System.ComponentModel;
using torneTec.PlatformManagement.Automation;

using torneTec.PlatformObjects.UITypeEditors;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;


namespace torneTec.PlatformObjects.VideoCapturing
{
    #region Properties for Camera Control

    /// <summary>
    /// Contains settings and properties for the support of camera (hardware) device image control.
    /// </summary>
    /// <remarks>
    /// This class and its properties are used to get information about camera (hardware) device image control. 
    /// </remarks>
    /// 
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmCameraControlSettings))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PmCameraControlSettings : IPmCameraControlSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// Device property names passed to each PmCameraControlSetting in the constructor; each
        /// setting reads and writes the device through its own name, so renaming one cuts that
        /// control off from the device.
        /// </summary>
        private const string DEV_PROP_CAMERA_CONTROL_FOCUS = "CameraControl_Focus";
        private const string DEV_PROP_CAMERA_CONTROL_IRIS = "CameraControl_Iris";
        private const string DEV_PROP_CAMERA_CONTROL_ZOOM = "CameraControl_Zoom";
        private const string DEV_PROP_CAMERA_CONTROL_PAN = "CameraControl_Pan";
        private const string DEV_PROP_CAMERA_CONTROL_TILT = "CameraControl_Tilt";
        private const string DEV_PROP_CAMERA_CONTROL_ROLL = "CameraControl_Roll";


        #region attributes
        private PmCameraControlSetting m_Focus;	    // Instance of camera control focus
        private PmCameraControlSetting m_Iris;		// Instance of camera control iris
        private PmCameraControlSetting m_Zoom;	    // Instance of camera control zoom
        private PmCameraControlSetting m_Pan;		// Instance of camera control pan
        private PmCameraControlSetting m_Tilt;	    // Instance of camera control tilt
        private PmCameraControlSetting m_Roll;	    // Instance of camera control roll
   
        // for host object support
        private MeasurementState m_MeasurementState;
        private DeviceExtensionBase m_basePlatform;
	
	    #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event for external objects.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        /// <summary>
        /// Names raised by UpdateAllXGridProperties. They must match the property-grid property
        /// names (the ...Internal getters), not the COM-facing ones, or the grid will not refresh
        /// those rows. Add a name here whenever a new control property is added.
        /// </summary>
        private List<string> allPropertyNames = new List<string>()
        {
            "FocusInternal",
            "IrisInternal",
            "ZoomInternal",
            "PanInternal",
            "TiltInternal",
            "RollInternal"
        };

        /// <summary>
        /// Update the values in the gui for all properties.
        /// </summary>
        public void UpdateAllXGridProperties()
        {
            // Raises one PropertyChanged per control, so six events for a reset; each listener
            // that reads the property triggers another UpdateFromDevice call.
            foreach (string propertyName in allPropertyNames)
            {
                UpdateXGridProperty(propertyName);
            }
        }

        /// <summary>
        /// Update the values in the gui for the properties.
        /// </summary>
        /// <param name="InterfacePropertyName">The name of the COM interface property whose value has changed.</param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            
            // The null check skips the notification when nobody has subscribed, e.g. when the
            // object is used only over COM without a grid. Raising through the field itself
            // between check and call is not guarded against an unsubscribe on another thread.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName));
            }
        }

        #region constructor

        /// <summary>
        /// Constructor: Initializes the object.
        /// </summary>
        /// <param name="basePlatform">Base platform for accessing and controlling the device.</param>
        public PmCameraControlSettings(DeviceExtensionBase basePlatform)
        {
            // Kept for MeasurementState and SetDefault; the per-control objects hold their own
            // reference to the same platform.
            m_basePlatform = basePlatform;

            // All six controls are built eagerly, whether or not the camera supports them; support
            // is decided later from the device on each query.
            m_Focus = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_FOCUS);
            m_Iris = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_IRIS);
            m_Zoom = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_ZOOM);
            m_Pan = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_PAN);
            m_Tilt = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_TILT);
            m_Roll = new PmCameraControlSetting(basePlatform, DEV_PROP_CAMERA_CONTROL_ROLL);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the current measurement state. Note that intermediate state are possible.
        /// "Stop" might be automatically replaced by "AcquisitionStop" and "StimulationStop" depending on the device-specific
        /// handling of the acquisition and stimulation behavior.
        /// </summary>
        [Browsable(false)]
        public MeasurementState MeasurementState
        {
            get
            {
                // Read through to the platform on every get; the cached field is only overwritten
                // here and never consulted elsewhere in this class.
                m_MeasurementState = m_basePlatform.MeasurementState;
                return m_MeasurementState;
            }
        }

        /// <summary>
        /// Gets a value determining if focus control is supported by the connected device (capture device).
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsFocus
        {
            get
            {
                // Refreshes from the device before testing availability, so the answer reflects
                // the currently connected camera rather than the state at construction. Each call
                // costs a device read.
                m_Focus.UpdateFromDevice();
                // A control counts as supported if either manual or automatic mode is available; a
                // camera with auto-only focus still reports true.
                if (m_Focus.isAvailable || m_Focus.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the interface object for camera focus control.
        /// This object is accessible when the <see cref="CameraSupportsFocus"/> property allows focus control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Focus
        {
            get
            {
                // Goes through FocusInternal so COM callers get the same refresh-from-device as
                // the grid; returning m_Focus directly would hand out stale values.
                return FocusInternal; // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera focus control.
        /// This object is accessible when the <see cref="CameraSupportsFocus"/> property allows focus control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsFocus", true)]
        [LocalizableDescription("IDS_DESCRIPTION_FOCUS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_FOCUS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-101)]
        [HelpID(50475052)]
        public PmCameraControlSetting FocusInternal
        {
            get
            {
                // Always the same instance; only its contents are refreshed, so references held by
                // callers see later updates too.
                m_Focus.UpdateFromDevice();
                return m_Focus;
            }
        }

        /// <summary>
        /// Gets a value determining if iris control is supported by the connected device (capture device).        
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsIris
        {
            get
            {
                m_Iris.UpdateFromDevice();
                // Same rule as focus: manual or automatic availability is enough.
                if (m_Iris.isAvailable || m_Iris.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Gets the interface object for camera iris control.
        /// This object is accessible when the <see cref="CameraSupportsIris"/> property allows iris control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Iris
        {
            get
            {
                return IrisInternal;  // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera iris control.
        /// This object is accessible when the <see cref="CameraSupportsIris"/> property allows iris control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsIris", true)]
        [LocalizableDescription("IDS_DESCRIPTION_IRIS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_IRIS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-103)]
        [HelpID(50475053)]
        public PmCameraControlSetting IrisInternal
        {
            get
            {
                m_Iris.UpdateFromDevice();
                return m_Iris;
            }
        }

        /// <summary>
        /// Gets a value determining if zoom control is supported by the connected device (capture device).        
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsZoom
        {
            get
            {
                m_Zoom.UpdateFromDevice();
                // Same rule as focus: manual or automatic availability is enough.
                if (m_Zoom.isAvailable || m_Zoom.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Gets the interface object for camera zoom control.
        /// This object is accessible when the <see cref="CameraSupportsZoom"/> property allows zoom control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Zoom
        {
            get
            {
                return ZoomInternal;  // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera zoom control.
        /// This object is accessible when the <see cref="CameraSupportsZoom"/> property allows zoom control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsZoom", true)]
        [LocalizableDescription("IDS_DESCRIPTION_ZOOM", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ZOOM", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-105)]
        [HelpID(50475054)]
        public PmCameraControlSetting ZoomInternal
        {
            get
            {
                m_Zoom.UpdateFromDevice();
                return m_Zoom;
            }
        }

        /// <summary>
        /// Gets a value determining if pan control is supported by the connected device (capture device).        
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsPan
        {
            get
            {
                m_Pan.UpdateFromDevice();
                // Same rule as focus: manual or automatic availability is enough.
                if (m_Pan.isAvailable || m_Pan.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the interface object for camera pan control.
        /// This object is accessible when the <see cref="CameraSupportsPan"/> property allows pan control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Pan
        {
            get
            {
                return PanInternal;  // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera pan control.
        /// This object is accessible when the <see cref="CameraSupportsPan"/> property allows pan control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsPan", true)]
        [LocalizableDescription("IDS_DESCRIPTION_PAN", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_PAN", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-107)]
        [HelpID(50475055)]
        public PmCameraControlSetting PanInternal
        {
            get
            {
                m_Pan.UpdateFromDevice();
                return m_Pan;
            }
        }

        /// <summary>
        /// Gets a value determining if tilt control is supported by the connected device (capture device).        
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsTilt
        {
            get
            {
                m_Tilt.UpdateFromDevice();
                // Same rule as focus: manual or automatic availability is enough.
                if (m_Tilt.isAvailable || m_Tilt.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Gets the interface object for camera tilt control.
        /// This object is accessible when the <see cref="CameraSupportsTilt"/> property allows tilt control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Tilt
        {
            get
            {
                return TiltInternal;  // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera tilt control.
        /// This object is accessible when the <see cref="CameraSupportsTilt"/> property allows tilt control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsTilt", true)]
        [LocalizableDescription("IDS_DESCRIPTION_TILT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_TILT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-109)]
        [HelpID(50475056)]
        public PmCameraControlSetting TiltInternal
        {
            get
            {
                m_Tilt.UpdateFromDevice();
                return m_Tilt;
            }
        }

        /// <summary>
        /// Gets a value determining if roll control is supported by the connected device (capture device).        
        /// </summary>
        [Browsable(false)]
        public bool CameraSupportsRoll
        {
            get
            {
                m_Roll.UpdateFromDevice();
                // Same rule as focus: manual or automatic availability is enough.
                if (m_Roll.isAvailable || m_Roll.isAutoAvailable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Gets the interface object for camera roll control.
        /// This object is accessible when the <see cref="CameraSupportsRoll"/> property allows roll control.  
        /// </summary>
        /// <remarks>
        /// The number format depends on the data format used by the video board.
        /// </remarks>
        [Browsable(false)]
        public IPmCameraControlSetting Roll
        {
            get
            {
                return RollInternal; // returns dynamically and always fresh control object
            }
        }

        /// <summary>
        /// Gets the internal object for camera roll control.
        /// This object is accessible when the <see cref="CameraSupportsRoll"/> property allows roll control.  
        /// The number format depends on the data format used by the video board.
        /// </summary>
        [DependencyInvokeBinding("CameraSupportsRoll", true)]
        [LocalizableDescription("IDS_DESCRIPTION_ROLL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ROLL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-111)]
        [HelpID(50475057)]
        public PmCameraControlSetting RollInternal
        {
            get
            {
                m_Roll.UpdateFromDevice();
                return m_Roll;
            }
        }


        #endregion

        #region methods

        /// <summary>
        /// Sets all camera controls to their default value.
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
        [ActionButton("IDS_DISPLAY_NAME_RESET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension", ActionButtonType.Button)]
        [SortOrder(-113)]
        [HelpID(50475058)]
        public bool SetDefault
        {
            get { return false; }
            set
            {
                // Written as a one-shot trigger to the device; the value assigned by the caller is
                // ignored, so even SetDefault = false resets all controls.
                string devPropName = "CameraControl_SetDefault_Button";
                bool success = m_basePlatform.SetDevicePropertyValue(devPropName, true);
                if (!success)
                {
                    // A rejected write surfaces as a COMException so COM clients get an error
                    // result; the grid is then not refreshed.
                    throw new COMException(Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR); 
                }
                else
                {
                    // After the device has reset its controls, every row is re-read so the grid
                    // does not keep showing the old values.
                    UpdateAllXGridProperties();
                }
            }
        }

        /// <summary>
        /// Set all camera controls to their defaults values.
        /// </summary>
        public void SetAllDefault()
        {
            // COM-friendly method form of the reset button; same device write and same exception
            // on failure.
            SetDefault = true;
        }
        #endregion methods
    }

    #endregion

}
