/*
 * Exposes a video capturing device extension as a COM-visible automation object and as a
 * property-grid model. Every member of the automation interface first checks m_STAInvoker. It then
 * either re-dispatches itself through m_STAInvoker or runs the matching base member inside an
 * AutomationFlag scope. The constructor builds eight settings objects, each given this platform,
 * which back the grid categories and receive refreshes when device property change notifications
 * arrive. Those notifications are first mapped from device-side names to interface names and then
 * routed to the owning settings object. Connection and measurement callbacks raise matching .NET
 * events, and a PlatformAdded subscription on the experiment service is made in the constructor
 * and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.Visualization.PropertyGrid;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.UITypeEditors;
using System.Runtime.InteropServices;
using torneTec.Common.Types.Utilities;


namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Represents a video capturing platform.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform))]
    [torneTec.InterfaceDefinitions.PlatformManagement.WizardPages(torneTec.InterfaceDefinitions.PlatformManagement.SupportedPages.None)]
    public class VideoCapturingPlatform : DeviceExtensionBase,
        torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform,
        torneTec.PlatformObjects.AutomationInterface.IPmVideoCapturingPlatform_Local,
        torneTec.InterfaceDefinitions.PlatformManagement.IPlatformMeasurement,
        torneTec.InterfaceDefinitions.PlatformManagement.IConnectionEvents,
        torneTec.InterfaceDefinitions.PlatformManagement.IMeasurementEvents,
        torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IConnectionDeviceEvents,
        torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMeasurementDeviceEvents
    {

        /// <summary>
        /// Strings for localization
        /// </summary>
        /// 
        public const string RESOURCES_NAMESPACE = "torneTec.PlatformObjects.Properties.Resources";
        /// <summary>
        /// Both names are passed to every LocalizableDisplayName and LocalizableCategory attribute
        /// in this class, which is why they are declared const: attribute arguments in C# must be
        /// compile-time constants, so a static readonly field could not be used there. Changing
        /// either string changes where every localized display name and category of this platform
        /// is looked up.
        /// </summary>
        public const string RESOURCES_ASSEMBLY = "torneTec.Platform.VideoCapturingDeviceExtension";

        #region INTERFACE MEMBERS / IPmVideoCapturingPlatform

        /// <summary>
        /// An explicit interface implementation, reachable only through the automation interface
        /// and not by the simple name Name on this class. It reads base.Name, the inherited
        /// property, so the value comes from the base class rather than from this interface member.
        /// </summary>
        string torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Name
        {
            get
            {
                // When InvokeRequired is true the getter does not read the value on the current
                // thread. It builds a delegate, hands it to m_STAInvoker and returns whatever Call
                // yields. Every member of this region opens with the same check, so changing the
                // dispatch rule means changing each member here.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Delegate.CreateDelegate binds by method name on this instance. The metadata
                    // name of an explicit interface getter is the fully qualified interface name
                    // followed by .get_Name, so this string must match the interface's namespace
                    // and member exactly. Renaming either without updating the string is not
                    // caught at compile time; CreateDelegate throws ArgumentException when the
                    // call is made.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_Name");
                    // The delegate targets this same getter, so under m_STAInvoker the body runs
                    // again from the top. When InvokeRequired is false on that pass, it takes the
                    // direct path below and its result comes back here as the return value.
                    return m_STAInvoker.Call<string>(InvokerDelegate);
                }
                string RetVal;
                // The using block disposes the AutomationFlag created with true as soon as the
                // base read finishes, including when the read throws. RetVal is returned only
                // after the scope has closed, which is why the value is held in a local instead of
                // being returned from inside the block.
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    RetVal = base.Name;
                }
                return RetVal;
            }
        }

        string torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_DisplayName");
                    return m_STAInvoker.Call<string>(InvokerDelegate);
                }
                string RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Read unqualified, DisplayName binds to the class's own or inherited member,
                    // because an explicit interface member cannot be reached by its simple name.
                    // This does not recurse into the getter it sits in.
                    RetVal = DisplayName;
                }
                return RetVal;
            }
        }

        string torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_UniqueName");
                    return m_STAInvoker.Call<string>(InvokerDelegate);
                }
                string RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Like DisplayName, this reads the unqualified UniqueName, not
                    // base.UniqueName. Any override of UniqueName in this class would therefore be
                    // used here.
                    RetVal = UniqueName;
                }
                return RetVal;
            }
        }

        bool torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.IsAssignable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate type STACallWrapper<bool> has to match the getter's return
                    // type. CreateDelegate only binds a method whose signature fits the delegate
                    // type, and the cast that follows must name the same wrapper type.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_IsAssignable");
                    return m_STAInvoker.Call<bool>(InvokerDelegate);
                }
                bool RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Same pattern as Name, with the result taken from base.IsAssignable and a
                    // bool returned to the automation caller.
                    RetVal = base.IsAssignable;
                }
                return RetVal;
            }
        }

        torneTec.PlatformManagement.Automation.ConnectionState torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.ConnectionState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The automation ConnectionState enum is used as the property type, as the
                    // wrapper's type argument and as the type Call is asked for. All three must
                    // stay identical for the binding and the cast to succeed.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ConnectionState> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ConnectionState>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ConnectionState>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_ConnectionState");
                    return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.ConnectionState>(InvokerDelegate);
                }
                torneTec.PlatformManagement.Automation.ConnectionState RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // base.ConnectionState is read inside the flag scope. The enum value is then
                    // returned unchanged to the automation client, with no translation in this
                    // class.
                    RetVal = base.ConnectionState;
                }
                return RetVal;
            }
        }

        torneTec.PlatformManagement.Automation.Capabilities torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Capabilities
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.Capabilities> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.Capabilities>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.Capabilities>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_Capabilities");
                    // Call<Capabilities> returns the value produced by the re-dispatched getter,
                    // so the caller gets the same result as a direct read on the right thread.
                    return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.Capabilities>(InvokerDelegate);
                }
                torneTec.PlatformManagement.Automation.Capabilities RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    RetVal = base.Capabilities;
                }
                return RetVal;
            }
        }

        torneTec.PlatformManagement.Automation.PlatformType torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.PlatformType> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.PlatformType>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.PlatformType>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_Type");
                    return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.PlatformType>(InvokerDelegate);
                }
                torneTec.PlatformManagement.Automation.PlatformType RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The platform type reported to automation comes from base.Type, not from
                    // ProvidedPlatformType further down; the two are separate members.
                    RetVal = base.Type;
                }
                return RetVal;
            }
        }

        torneTec.PlatformManagement.Automation.MeasurementState torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.MeasurementState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.MeasurementState> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.MeasurementState>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.MeasurementState>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_MeasurementState");
                    return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.MeasurementState>(InvokerDelegate);
                }
                torneTec.PlatformManagement.Automation.MeasurementState RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Measurement state is read under the same AutomationFlag scope as the
                    // connection state. Both follow the rule that the value is taken on the thread
                    // where InvokeRequired is false.
                    RetVal = base.MeasurementState;
                }
                return RetVal;
            }
        }

        object torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<object> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<object>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_VariableDescriptions");
                    // Typed as object, so automation clients receive whatever VariableDescriptions
                    // holds without a typed interface. The wrapper uses object for the same
                    // reason.
                    return m_STAInvoker.Call<object>(InvokerDelegate);
                }
                object RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    RetVal = VariableDescriptions;
                }
                return RetVal;
            }
        }

        object torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<object> InvokerDelegate =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<object>), this,
                            "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.get_ActiveVariableDescription");
                    return m_STAInvoker.Call<object>(InvokerDelegate);
                }
                object RetVal;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Read unqualified, so it binds to the class member and not to this explicit
                    // getter. The object is returned as is.
                    RetVal = ActiveVariableDescription;
                }
                return RetVal;
            }
        }

        bool torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // For methods, the name passed to CreateDelegate is the interface-qualified method
                // name with no get_ prefix. Here that is the name of CanStartMeasurement itself.
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStartMeasurement");
                return m_STAInvoker.Call<bool>(InvokerDelegate);
            }
            bool RetVal;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // The answer comes from base.CanStartMeasurement, evaluated inside the flag scope.
                // No extra condition is added by this class.
                RetVal = base.CanStartMeasurement();
            }
            return RetVal;
        }

        bool torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStopMeasurement");
                return m_STAInvoker.Call<bool>(InvokerDelegate);
            }
            bool RetVal;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Mirrors CanStartMeasurement, consulting base.CanStopMeasurement. The two checks
                // are independent calls, so an automation client has to query each separately.
                RetVal = base.CanStopMeasurement();
            }
            return RetVal;
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Void members use STACallWrapperVoid and the non-generic Call, since there is no
                // value to carry back.
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StartMeasurement");
                m_STAInvoker.Call(InvokerDelegate);
                // The return after Call is what stops the body from also running
                // base.StartMeasurement on the calling thread. Without it the measurement start
                // would be requested twice, once through m_STAInvoker and once here.
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Reached only when no re-dispatch is needed. The base call runs inside the same
                // AutomationFlag scope as the getters.
                base.StartMeasurement();
            }
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StopMeasurement");
                m_STAInvoker.Call(InvokerDelegate);
                // As in StartMeasurement, returning right after Call keeps base.StopMeasurement
                // from also running on the original thread.
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                base.StopMeasurement();
            }
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Connect");
                m_STAInvoker.Call(InvokerDelegate);
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // base.Connect runs inside the flag scope. Connection results reach listeners
                // through the callback methods further down, such as OnPlatformConnected, not
                // through a return value here.
                base.Connect();
            }
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.Disconnect");
                m_STAInvoker.Call(InvokerDelegate);
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Disconnect follows the same void pattern; the early return in the dispatch
                // branch is again what keeps the base call from running twice.
                base.Disconnect();
            }
        }
        
        bool torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStartOnlineCalibration");
                return m_STAInvoker.Call<bool>(InvokerDelegate);
            }
            bool RetVal;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Online calibration checks and commands use the same structure as the measurement
                // ones. Each answer or action comes straight from the base class.
                RetVal = base.CanStartOnlineCalibration();
            }
            return RetVal;
        }
        
        bool torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.CanStopOnlineCalibration");
                return m_STAInvoker.Call<bool>(InvokerDelegate);
            }
            bool RetVal;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                RetVal = base.CanStopOnlineCalibration();
            }
            return RetVal;
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StartOnlineCalibration");
                m_STAInvoker.Call(InvokerDelegate);
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Starts online calibration through the base class under the flag scope; there is
                // no state check here beyond what the base method does.
                base.StartOnlineCalibration();
            }
        }
        
        void torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid InvokerDelegate =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid), this,
                        "torneTec.PlatformManagement.Automation.IPmVideoCapturingPlatform.StopOnlineCalibration");
                m_STAInvoker.Call(InvokerDelegate);
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Last member of the automation region. Any new interface member added here needs
                // the same InvokeRequired check, a correctly spelled CreateDelegate name and an
                // AutomationFlag scope around the base call.
                base.StopOnlineCalibration();
            }
        }
        #endregion

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body. The instance
        /// therefore exists before any automation member can be called, and every member above
        /// reads InvokeRequired from this single shared object.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Constructor
        /// </summary>
        public VideoCapturingPlatform()
        {
            // Each settings object receives this platform in its constructor. The eight fields are
            // assigned only in this constructor and are not reassigned anywhere in this class, so
            // the Internal getters and the routing methods always reach the same instances.
            m_CameraSelection =
                new torneTec.PlatformObjects.VideoCapturing.PmCameraSelection(this);

            m_CameraCharacteristics =
                new torneTec.PlatformObjects.VideoCapturing.PmCameraCharacteristics(this);

            m_CaptureModeSettings =
                new torneTec.PlatformObjects.VideoCapturing.PmCaptureModeSettings(this);

            m_CameraSettings =
                new torneTec.PlatformObjects.VideoCapturing.PmCameraSettings(this);
            
            m_CompressionSettings =
                new torneTec.PlatformObjects.VideoCapturing.PmCompressionSettings(this);

            m_ImageQualitySettings =
                new torneTec.PlatformObjects.VideoCapturing.PmImageQualitySettings(this);

            m_CameraControlSettings =
                new torneTec.PlatformObjects.VideoCapturing.PmCameraControlSettings(this);

            m_CameraAdvancedSettings =
                new torneTec.PlatformObjects.VideoCapturing.PmCameraAdvancedSettings(this);

            // The experiment service may be missing. In that case no subscription is made, and
            // OnPlatformAdded never runs for this instance.
            IExperimentPlatformAccess experimentPlatformAccess = ServiceAccess.GetService<IExperimentPlatformAccess>();
            if (experimentPlatformAccess != null)
            {
                // After this line the service's event holds a delegate that references this
                // instance. Dispose removes it again.
                experimentPlatformAccess.PlatformAdded += OnPlatformAdded;
            }
        }

        /// <summary>
        /// Method in which the DeviceGuid is initialized.
        /// </summary>
        /// <returns></returns>
        protected override System.Guid GetDeviceGuid()
        {
            // A new Guid is parsed from the fixed string on each call. Because the text never
            // changes, every call returns an equal value.
            System.Guid deviceGuid = new Guid("A2AFA621-F416-48E4-8FD8-63E31D98A1CA");
            return deviceGuid;
        }

        /// <summary>
        /// The platform type provided by this device extension.
        /// </summary>
        [Browsable(false)]
        public override torneTec.PlatformManagement.Automation.PlatformType ProvidedPlatformType
        {
            get
            {
                // Fixed for this class, independent of any camera or setting, and used as the type
                // this device extension provides.
                return torneTec.PlatformManagement.Automation.PlatformType.DstVideoCapturing;
            }
        }

        /// <summary>
        /// Helper method for the dsaimprt wizard id determination.
        /// </summary>
        /// <returns>Module identifier part of the wizard id</returns>
        protected override int GetSubModuleNumber()
        {
            // Always returns the same constant, whatever the purpose or state of the platform.
            return 350;
        }

        /// <summary>
        /// Adding the wizardpage for the camera selection
        /// </summary>
        public override object[] ProvideWizardPages(WizardPurpose Purpose, int CommandID)
        {
            // Only the add-to-experiment purpose gets the extra camera selection page. Every other
            // purpose returns the base pages unchanged.
            if (Purpose == WizardPurpose.AddPlatformToExperiment)
            {
                object[] basePages = base.ProvideWizardPages(Purpose, CommandID);
                // The new array is one slot longer than the base array, so the camera selection
                // page can go first. For example, two base pages give a three-slot array.
                object[] pages = new object[basePages.Length + 1];

                // The page is given m_CameraSelection itself, the same instance that
                // CameraSelectionInternal returns, rather than a separate object created for the
                // wizard.
                torneTec.PlatformObjects.VideoCapturing.CameraSelectionWizardPage cameraSelectionPage =
                    new torneTec.PlatformObjects.VideoCapturing.CameraSelectionWizardPage(this.m_CameraSelection);
                pages[0] = cameraSelectionPage;

                // Shifts the base pages one place to the right: pages[i] takes basePages[i - 1].
                // With base pages A and B the result is the camera page, A, B. An empty base array
                // yields just the camera page.
                for (int i = 1; i < pages.Length; i++)
                {
                    pages[i] = basePages[i - 1];
                }
                return pages;
            }
            return base.ProvideWizardPages(Purpose, CommandID);
        }

        /// <summary>
        /// Type name of the device (e.g. DS1007 for a DS1007 DLL) or the name of the object
        /// for autonomous device extension dlls. The name should be unique
        /// in a platform DLL.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get
            {
                // The override only returns the base value, so its one effect is the
                // Browsable(true) attribute placed on this class's declaration of the property.
                return base.TypeInternal;
            }
        }

        /// <summary>
        /// Variable description string to identify external variables.
        /// </summary>
        [Browsable(true)]
        public override string ActiveVariableDescriptionInternal
        {
            get
            {
                // Like TypeInternal, this only passes the base value through while carrying
                // Browsable(true).
                return base.ActiveVariableDescriptionInternal;
            }
        }

        /// <summary>
        /// Refreshes the XGrid for a property.
        /// </summary>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            // Forwards to the inherited Update with this platform as the first argument. The
            // refresh therefore concerns a property of the platform itself, unlike the routed
            // calls below, which go to the settings objects.
            Update(this, InterfacePropertyName);
        }

        /// <summary>
        /// Translates a device-side property name into the name used by the settings objects. The
        /// string switch compares ordinally and case-sensitively, so a name that differs only in
        /// case goes to the default branch.
        /// </summary>
        public string DevicePropertyNameToInterfacePropertyName(string DevicePropertyName)
        {
            // Every branch, including default, assigns this local, so the initial empty string is
            // only what the default case would also produce.
            string InterfacePropertyName = "";

            switch (DevicePropertyName) {
                // For camera settings the prefix and any _String suffix are dropped:
                // CameraSettings_Framerate_String becomes Framerate, and CameraSettings_ImageWidth
                // becomes ImageWidth.
                case "CameraSettings_Framerate_String": {
                        InterfacePropertyName = "Framerate"; 
                        break;
                    }
                case "CameraSettings_ExposureTime_String": 
                    {
                        InterfacePropertyName = "ExposureTime";
                        break;
                    }
                case "CameraSettings_ImageWidth":
                    {
                        InterfacePropertyName = "ImageWidth";
                        break;
                    }
                case "CameraSettings_ImageHeight":
                    {
                        InterfacePropertyName = "ImageHeight";
                        break;
                    }
                case "CameraSettings_ImagePosX":
                    {
                        InterfacePropertyName = "ImagePosX";
                        break;
                    }
                case "CameraSettings_ImagePosY":
                    {
                        InterfacePropertyName = "ImagePosY";
                        break;
                    }
                case "CameraSettings_ColorMode":
                    {
                        InterfacePropertyName = "ColorMode";
                        break;
                    }
                case "CameraSettings_FlipVertical":
                    {
                        InterfacePropertyName = "FlipVertical";
                        break;
                    }
                case "CameraSettings_FlipHorizontal":
                    {
                        InterfacePropertyName = "FlipHorizontal";
                        break;
                    }
                case "CameraSettings_AutoExposure":
                    {
                        InterfacePropertyName = "AutoExposure";
                        break;
                    }
                // Capability flags are renamed rather than stripped.
                // CameraSettings_X_Offset_Supported becomes OffsetXSupported, and the flip flags
                // become HorizontalFlipSupported and VerticalFlipSupported, so the result cannot
                // be derived mechanically from the device name.
                case "CameraSettings_X_Offset_Supported":
                    {
                        InterfacePropertyName = "OffsetXSupported";
                        break;
                    }
                case "CameraSettings_Y_Offset_Supported":
                    {
                        InterfacePropertyName = "OffsetYSupported";
                        break;
                    }
                case "CameraSettings_FlipHorizontal_Supported":
                    {
                        InterfacePropertyName = "HorizontalFlipSupported";
                        break;
                    }
                case "CameraSettings_FlipVertical_Supported":
                    {
                        InterfacePropertyName = "VerticalFlipSupported";
                        break;
                    }
                // Camera info range strings keep a RangeString ending, as in
                // CameraInfos_Framerate_Range_String to FramerateRangeString. Datarate keeps only
                // its last segment.
                case "CameraInfos_Framerate_Range_String":
                    {
                        InterfacePropertyName = "FramerateRangeString";
                        break;
                    }
                case "CameraInfos_Exposure_Time_Range_String":
                    {
                        InterfacePropertyName = "ExposureTimeRangeString";
                        break;
                    }
                case "CameraInfos_Image_Height_Range_String":
                    {
                        InterfacePropertyName = "ImageHeightRangeString";
                        break;
                    }
                case "CameraInfos_Image_Width_Range_String":
                    {
                        InterfacePropertyName = "ImageWidthRangeString";
                        break;
                    }
                case "CameraInfos_Datarate": 
                    {
                        InterfacePropertyName = "Datarate";
                        break;
                    }
                case "CaptureModeSettings_CaptureMode":
                    {
                        InterfacePropertyName = "CaptureMode";
                        break;
                    }
                case "CompressionSettings_CompressionQuality":
                    {
                        InterfacePropertyName = "CompressionQuality";
                        break;
                    }
                case "CompressionSettings_Subsampling":
                    {
                        InterfacePropertyName = "CompressionSubsampling";
                        break;
                    }
                // The compression names do not follow the last segment either.
                // CompressionSettings_Compression maps to ImageCompression, Subsampling to
                // CompressionSubsampling, and VideoCodec_Name to VideoCodecs.
                case "CompressionSettings_Compression":
                    {
                        InterfacePropertyName = "ImageCompression";
                        break;
                    }
                case "CompressionSettings_VideoCodec_Name":
                    {
                        InterfacePropertyName = "VideoCodecs";
                        break;
                    }
                // The Automatic and CurrentValue variants fall through to one shared name, so a
                // change to either the automatic flag or the value refreshes the same grid
                // property. For example, ImageQuality_Gain_Automatic and
                // ImageQuality_Gain_CurrentValue both yield Gain.
                case "ImageQuality_BacklightCompensation_Automatic":
                case "ImageQuality_BacklightCompensation_CurrentValue":
                    {
                        InterfacePropertyName = "BacklightCompensation";
                        break;
                    }
                case "ImageQuality_Brightness_Automatic":
                case "ImageQuality_Brightness_CurrentValue":
                    {
                        InterfacePropertyName = "Brightness";
                        break;
                    }
                case "ImageQuality_Contrast_Automatic":
                case "ImageQuality_Contrast_CurrentValue":
                    {
                        InterfacePropertyName = "Contrast";
                        break;
                    }
                case "ImageQuality_Gain_Automatic":
                case "ImageQuality_Gain_CurrentValue":
                    {
                        InterfacePropertyName = "Gain";
                        break;
                    }
                case "ImageQuality_Gamma_Automatic":
                case "ImageQuality_Gamma_CurrentValue":
                    {
                        InterfacePropertyName = "Gamma";
                        break;
                    }
                case "ImageQuality_Hue_Automatic":
                case "ImageQuality_Hue_CurrentValue":
                    {
                        InterfacePropertyName = "Hue";
                        break;
                    }
                case "ImageQuality_Saturation_Automatic":
                case "ImageQuality_Saturation_CurrentValue":
                    {
                        InterfacePropertyName = "Saturation";
                        break;
                    }
                case "ImageQuality_Sharpness_Automatic":
                case "ImageQuality_Sharpness_CurrentValue":
                    {
                        InterfacePropertyName = "Sharpness";
                        break;
                    }
                case "ImageQuality_WhiteBalance_Automatic":
                case "ImageQuality_WhiteBalance_CurrentValue":
                    {
                        InterfacePropertyName = "WhiteBalance";
                        break;
                    }
                // Camera control values pair up the same way. CameraControl_Zoom_Automatic and
                // CameraControl_Zoom_CurrentValue both become Zoom.
                case "CameraControl_Focus_Automatic":
                case "CameraControl_Focus_CurrentValue":
                    {
                        InterfacePropertyName = "Focus";
                        break;
                    }
                case "CameraControl_Iris_Automatic":
                case "CameraControl_Iris_CurrentValue":
                    {
                        InterfacePropertyName = "Iris";
                        break;
                    }
                case "CameraControl_Zoom_Automatic":
                case "CameraControl_Zoom_CurrentValue":
                    {
                        InterfacePropertyName = "Zoom";
                        break;
                    }
                case "CameraControl_Pan_Automatic":
                case "CameraControl_Pan_CurrentValue":
                    {
                        InterfacePropertyName = "Pan";
                        break;
                    }
                case "CameraControl_Tilt_Automatic":
                case "CameraControl_Tilt_CurrentValue":
                    {
                        InterfacePropertyName = "Tilt";
                        break;
                    }
                case "CameraControl_Roll_Automatic":
                case "CameraControl_Roll_CurrentValue":
                    {
                        InterfacePropertyName = "Roll";
                        break;
                    }
                // Advanced settings drop the CameraAPISettings prefix and join the remaining
                // words: CameraAPISettings_MeasurementArray_Size_String becomes
                // MeasurementArraySize.
                case "CameraAPISettings_Image_Buffer_Size":
                    {
                        InterfacePropertyName = "ImageBufferSize";
                        break;
                    }
                case "CameraAPISettings_Compression_Buffer_Size":
                    {
                        InterfacePropertyName = "CompressionBufferSize";
                        break;
                    }
                case "CameraAPISettings_MeasurementArray_Size_String":
                    {
                        InterfacePropertyName = "MeasurementArraySize";
                        break;
                    }
                case "CameraAPISettings_UseCustomSize":
                    {
                        InterfacePropertyName = "UseCustomSize";
                        break;
                    }
                case "CameraAPISettings_SimultaneousRecordings":
                    {
                        InterfacePropertyName = "SimultaneousRecordings";
                        break;
                    }
                // Unknown names produce an empty string. So does a null name, which a string
                // switch sends to default. Both callers treat the empty string as meaning nothing
                // to refresh.
                default:
                    {
                        InterfacePropertyName = "";
                        break;
                    }
            }


            return InterfacePropertyName;
        }

        /// <summary>
        /// Override method to notify property change events.
        /// </summary>
        /// <param name="DevicePropertyName"></param>
        /// <returns></returns>
        public override int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            // Every name the mapping above can return has a routing case in the switch below. A
            // mapping added without a matching routing case produces a name that matches nothing,
            // and the refresh is skipped without any error.
            string InterfacePropertyName = DevicePropertyNameToInterfacePropertyName(DevicePropertyName);

            // An empty name means the device property is not one this platform shows, so no
            // settings object is touched.
            if ("" != InterfacePropertyName)
            {
                switch (InterfacePropertyName)
                {
                    // The range strings and Datarate describe the selected camera and are
                    // refreshed on m_CameraCharacteristics.
                    case "FramerateRangeString":
                    case "ExposureTimeRangeString":
                    case "ImageWidthRangeString":
                    case "ImageHeightRangeString":
                    case "Datarate":
                        {
                            this.m_CameraCharacteristics.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // CaptureMode is the only name refreshed on m_CaptureModeSettings.
                    case "CaptureMode":
                        {
                            this.m_CaptureModeSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // Buffer sizes, measurement array size, simultaneous recordings and the
                    // custom-size switch are refreshed on m_CameraAdvancedSettings.
                    case "ImageBufferSize":
                    case "CompressionBufferSize":
                    case "MeasurementArraySize":
                    case "SimultaneousRecordings":
                    case "UseCustomSize":
                        {
                            this.m_CameraAdvancedSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // Framerate, ExposureTime, AutoExposure and ColorMode go to the camera
                    // settings object itself, while the geometry and flip names below go to its
                    // ViewportInternal child. Trace: CameraSettings_ImagePosX maps to ImagePosX
                    // and refreshes m_CameraSettings.ViewportInternal.
                    case "Framerate":
                    case "ExposureTime":
                    case "AutoExposure":
                    case "ColorMode":
                        {
                            this.m_CameraSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "ImageWidth":
                    case "ImageHeight":
                    case "ImagePosX":
                    case "ImagePosY":
                    case "FlipHorizontal":
                    case "FlipVertical":
                    case "OffsetXSupported":
                    case "OffsetYSupported":
                    case "HorizontalFlipSupported":
                    case "VerticalFlipSupported":
                        {
                            this.m_CameraSettings.ViewportInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // Compression is split over two children of m_CompressionSettings: image
                    // compression names go to ImageCompressionSettingsInternal, and VideoCodecs
                    // goes to VideoCodecSettingsInternal.
                    case "ImageCompression":
                    case "CompressionQuality":
                    case "CompressionSubsampling":
                        {
                            this.m_CompressionSettings.ImageCompressionSettingsInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "VideoCodecs":
                        {
                            this.m_CompressionSettings.VideoCodecSettingsInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // All nine image quality names share one target, m_ImageQualitySettings, and
                    // the property name passed along selects which grid row is refreshed.
                    case "BacklightCompensation":
                    case "Brightness":
                    case "Contrast":
                    case "Gain":
                    case "Gamma":
                    case "Hue":
                    case "Saturation":
                    case "Sharpness":
                    case "WhiteBalance":
                        {
                            this.m_ImageQualitySettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    // The six camera control names are refreshed on m_CameraControlSettings.
                    case "Focus":
                    case "Iris":
                    case "Zoom":
                    case "Pan":
                    case "Tilt":
                    case "Roll":
                        {
                            this.m_CameraControlSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                }
            }

            // Returns 0 whether or not a refresh happened, so the caller cannot tell a handled
            // name from an ignored one.
            return 0;
        }
        
        /// <summary>
        /// Override method to notify multiple property change events.
        /// </summary>
        /// <param name="DevicePropertyNames"></param>
        /// <returns></returns>
        public override int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {

            // Each array element is mapped and routed as in OnSingleDevicePropertyChanged. An
            // empty array does nothing, and repeated names refresh once per occurrence:
            // ImageQuality_Brightness_Automatic and ImageQuality_Brightness_CurrentValue in one
            // batch refresh Brightness twice. The array is passed by ref but is not reassigned
            // here.
            foreach (string DevicePropertyName in DevicePropertyNames)
            {
                string InterfacePropertyName = DevicePropertyNameToInterfacePropertyName(DevicePropertyName);

                if ("" != InterfacePropertyName)
                {
                    // This switch repeats the one in OnSingleDevicePropertyChanged case for case.
                    // A routing change has to be made in both places to keep single and batched
                    // notifications consistent.
                    switch (InterfacePropertyName)
                    {
                        case "FramerateRangeString":
                        case "ExposureTimeRangeString":
                        case "ImageWidthRangeString":
                        case "ImageHeightRangeString":
                        case "Datarate":
                        {
                            this.m_CameraCharacteristics.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "CaptureMode":
                        {
                            this.m_CaptureModeSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "ImageBufferSize":
                    case "CompressionBufferSize":
                    case "MeasurementArraySize":
                    case "SimultaneousRecordings":
                    case "UseCustomSize":
                        {
                            this.m_CameraAdvancedSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "Framerate":
                    case "ExposureTime":
                    case "AutoExposure":
                    case "ColorMode":
                        {
                            this.m_CameraSettings.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "ImageWidth":
                    case "ImageHeight":
                    case "ImagePosX":
                    case "ImagePosY":
                    case "FlipHorizontal":
                    case "FlipVertical":
                    case "OffsetXSupported":
                    case "OffsetYSupported":
                    case "HorizontalFlipSupported":
                    case "VerticalFlipSupported":
                        {
                            this.m_CameraSettings.ViewportInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "ImageCompression":
                    case "CompressionQuality":
                    case "CompressionSubsampling":
                        {
                            this.m_CompressionSettings.ImageCompressionSettingsInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                    case "VideoCodecs":
                        {
                            this.m_CompressionSettings.VideoCodecSettingsInternal.UpdateXGridProperty(InterfacePropertyName);
                            break;
                        }
                        case "BacklightCompensation":
                        case "Brightness":
                        case "Contrast":
                        case "Gain":
                        case "Gamma":
                        case "Hue":
                        case "Saturation":
                        case "Sharpness":
                        case "WhiteBalance":
                            {
                                this.m_ImageQualitySettings.UpdateXGridProperty(InterfacePropertyName);
                                break;
                            }
                        case "Focus":
                        case "Iris":
                        case "Zoom":
                        case "Pan":
                        case "Tilt":
                        case "Roll":
                            {
                                this.m_CameraControlSettings.UpdateXGridProperty(InterfacePropertyName);
                                break;
                            }
                    }
                }
            }

            // As in the single-property case, the result is 0 regardless of how many names were
            // handled or ignored.
            return 0;
        }

        /// <summary>
        /// PlatformConnected event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformConnected;

        /// <summary>
        /// PlatformDisconnected event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformDisconnected;

        /// <summary>
        /// PlatformPlugged event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformPlugged;

        /// <summary>
        /// PlatformUnplugged event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformUnplugged;

        /// <summary>
        /// PlatformMeasurementDataLost event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformMeasurementDataLost;

        /// <summary>
        /// PlatformMeasurementStarted event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformMeasurementStarted;

        /// <summary>
        /// PlatformMeasurementStarting event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformMeasurementStarting;

        /// <summary>
        /// PlatformMeasurementStartingFailed event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformMeasurementStartingFailed;

        /// <summary>
        /// PlatformMeasurementStopped event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PlatformMeasurementStopped;

        /// <summary>
        /// Fires the PlatformConnected event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformConnected()
        {
            // The camera selection collections are refreshed before PlatformConnected is raised,
            // so handlers are notified only after UpdateCollections has returned.
            this.m_CameraSelection.UpdateCollections();
            // The int from FireEvent is returned unchanged, so the outcome of raising the event
            // becomes the result of this callback.
            return FireEvent(PlatformConnected);
        }

        /// <summary>
        /// Fires the PlatformDisconnected event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformDisconnected()
        {
            // Disconnecting raises only the event and does not touch m_CameraSelection, unlike the
            // connected case.
            return FireEvent(PlatformDisconnected);
        }

        /// <summary>
        /// Plugging and unplugging refresh nothing; each only raises its event and returns
        /// FireEvent's result.
        /// </summary>
        public int OnPlatformPlugged()
        {
            return FireEvent(PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return FireEvent(PlatformUnplugged);
        }

        /// <summary>
        /// Fires the PlatformMeasurementDataLost event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformMeasurementDataLost()
        {
            // Data loss is reported as its own event, separate from the started and stopped
            // notifications, so listeners that only follow start and stop do not see it.
            return FireEvent(PlatformMeasurementDataLost);
        }

        /// <summary>
        /// Fires the PlatformMeasurementStarted event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(PlatformMeasurementStarted);
        }

        /// <summary>
        /// Fires the PlatformMeasurementStarting event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformMeasurementStarting()
        {
            // Starting, started, starting failed and stopped are separate events, so a listener
            // subscribes to each phase on its own. None of these callbacks touches the settings
            // objects.
            return FireEvent(PlatformMeasurementStarting);
        }

        /// <summary>
        /// Fires the PlatformMeasurementStartingFailed event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(PlatformMeasurementStartingFailed);
        }

        /// <summary>
        /// Fires the PlatformMeasurementStopped event.
        /// </summary>
        /// <returns></returns>
        public int OnPlatformMeasurementStopped()
        {
            return FireEvent(PlatformMeasurementStopped);
        }

        /// <summary>
        /// The eight settings objects created in the constructor. Each is exposed twice below: once
        /// through an automation interface type hidden from the grid, and once as the Internal
        /// property the grid shows.
        /// </summary>
        torneTec.PlatformObjects.VideoCapturing.PmCameraSelection m_CameraSelection;
        torneTec.PlatformObjects.VideoCapturing.PmCameraCharacteristics m_CameraCharacteristics;
        torneTec.PlatformObjects.VideoCapturing.PmCaptureModeSettings m_CaptureModeSettings;
        torneTec.PlatformObjects.VideoCapturing.PmCameraSettings m_CameraSettings;
        torneTec.PlatformObjects.VideoCapturing.PmCompressionSettings m_CompressionSettings;
        torneTec.PlatformObjects.VideoCapturing.PmImageQualitySettings m_ImageQualitySettings;
        torneTec.PlatformObjects.VideoCapturing.PmCameraControlSettings m_CameraControlSettings;
        torneTec.PlatformObjects.VideoCapturing.PmCameraAdvancedSettings m_CameraAdvancedSettings;

        /// <summary>
        /// Internal method to get the camera selection.
        /// </summary>
        /// <returns></returns>
        private torneTec.PlatformObjects.VideoCapturing.PmCameraSelection GetCameraSelection()
        {
            // The single accessor for m_CameraSelection, used by CameraSelectionInternal.
            return m_CameraSelection;
        }

        #region IPmVideoCapturingPlatform_Local

        /// <summary>
        /// Gets the camera selection with all selected cameras.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraSelection CameraSelection
        {
            get
            {
                // The interface-typed property hides itself from the grid with Browsable(false)
                // and returns the Internal property. Grid and automation therefore share one
                // instance; the same arrangement repeats for each settings group below.
                return this.CameraSelectionInternal;
            }
        }

        /// <summary>
        /// Gets the camera selection internal object.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_CAMERA_SELECTION", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY)]
        [LocalizableCategory("IDS_CATEGORY_CAMERA_SELECTION", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 30000)]
        [Editor(typeof(torneTec.PlatformObjects.UITypeEditors.CameraSelectionTypeEditor), typeof(UITypeEditor))]
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Connected)]
        public torneTec.PlatformObjects.VideoCapturing.PmCameraSelection CameraSelectionInternal
        {
            get
            {
                // Goes through GetCameraSelection, while the other Internal properties read their
                // fields directly.
                return GetCameraSelection();
            }
        }

        /// <summary>
        /// Gets the camera characteristics which depend on the selected camera.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraCharacteristics CameraCharacteristics
        {
            get
            {
                return this.CameraCharacteristicsInternal;
            }
        }

        /// <summary>
        /// Gets the camera characteristics internal object.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_CAMERA_CHARACTERISTICS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 29000)]
        [Expanded(false)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public torneTec.PlatformObjects.VideoCapturing.PmCameraCharacteristics CameraCharacteristicsInternal
        {
            get
            {
                // Shown as an expandable, initially collapsed node because of
                // ExpandableObjectConverter and Expanded(false).
                return m_CameraCharacteristics;
            }
        }

        /// <summary>
        /// Gets the capture mode settings.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCaptureModeSettings CaptureModeSettings
        {
            get
            {
                return this.CaptureModeSettingsInternal;
            }
        }

        /// <summary>
        /// Gets the capture mode settings.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_CAPTURE_MODE_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 28000)]
        [Expanded(false)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public torneTec.PlatformObjects.VideoCapturing.PmCaptureModeSettings CaptureModeSettingsInternal
        {
            get
            {
                // Same collapsed, expandable presentation as the camera characteristics.
                return m_CaptureModeSettings;
            }
        }

        /// <summary>
        /// Gets the current settings for the camera.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraSettings CameraSettings
        {
            get
            {
                return this.CameraSettingsInternal;
            }
        }

        /// <summary>
        /// Gets the current settings for the camera.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_CAMERA_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 26000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public torneTec.PlatformObjects.VideoCapturing.PmCameraSettings CameraSettingsInternal
        {
            get
            {
                // No Expanded attribute is set here, unlike the characteristics and capture mode
                // properties.
                return m_CameraSettings;
            }
        }

        /// <summary>
        /// Gets the compression settings for each codec.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCompressionSettings CompressionSettings
        {
            get
            {
                return this.CompressionSettingsInternal;
            }
        }

        /// <summary>
        /// Gets the compression settings for each codec.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_CAMERA_COMPRESSION_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 25000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public torneTec.PlatformObjects.VideoCapturing.PmCompressionSettings CompressionSettingsInternal
        {
            get
            {
                // The same instance whose ImageCompressionSettingsInternal and
                // VideoCodecSettingsInternal children receive the compression refreshes.
                return m_CompressionSettings;
            }
        }

        /// <summary>
        /// Gets the settings for the image quality.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmImageQualitySettings ImageQualitySettings
        {
            get
            {
                return this.ImageQualitySettingsInternal;
            }
        }

        /// <summary>
        /// Gets the settings for the image quality.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("IDS_CATEGORY_CAMERA_IMAGE_QUALITY_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 24000)]
        public torneTec.PlatformObjects.VideoCapturing.PmImageQualitySettings ImageQualitySettingsInternal
        {
            get
            {
                // The target of all nine image quality refreshes routed above.
                return m_ImageQualitySettings;
            }
        }

        /// <summary>
        /// Gets the settings for the camera control.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraControlSettings CameraControlSettings
        {
            get
            {
                return this.CameraControlSettingsInternal;
            }
        }

        /// <summary>
        /// Gets the settings for the camera control.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_CAMERA_CONTROL_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 23000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraControlSettings CameraControlSettingsInternal
        {
            get
            {
                // Unlike the other Internal properties, this one is typed as the automation
                // interface IPmCameraControlSettings rather than the concrete class. Code reading
                // it sees only that interface's members without a cast.
                return m_CameraControlSettings;
            }
        }

        /// <summary>
        /// Gets the available properties which cannot be changed after model start.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmCameraAdvancedSettings CameraAdvancedSettings
        {
            get
            {
                return this.CameraAdvancedSettingsInternal;
            }
        }

        /// <summary>
        /// Gets the available properties which cannot be changed after model start.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("IDS_CATEGORY_CAMERA_ADVANCED_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 22000)]
        public torneTec.PlatformObjects.VideoCapturing.PmCameraAdvancedSettings CameraAdvancedSettingsInternal
        {
            get
            {
                // The target of the buffer, array size, recordings and custom-size refreshes.
                return m_CameraAdvancedSettings;
            }
        }

        #endregion

        /// <summary>
        /// Event to adapt the platform nodename when the platform is added to the experiment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlatformAdded(object sender, ExperimentPlatformAccessEventArgs e)
        {
            // All three conditions must hold: the scope is the active experiment, the added
            // platform's name equals PoExperimentName, and PoInternalInterfaces is set. The &&
            // evaluates left to right and stops at the first false condition, and notifications
            // about other platforms or other scopes are ignored.
            if (e.Scope == ExperimentPlatformAccessScope.ActiveExperiment && e.PlatformName == PoExperimentName && this.PoInternalInterfaces != null)
            {
                // The as-cast yields null when the internal interfaces object does not implement
                // IVideoCapturingPlatformBase. In that case the notification goes no further.
                IVideoCapturingPlatformBase videoCapturingBase = this.PoInternalInterfaces as IVideoCapturingPlatformBase;
                if (videoCapturingBase != null)
                {
                    // The notification is forwarded with a null argument; nothing from the event
                    // arguments is passed on.
                    videoCapturingBase.CameraPlatformBase_PlatformAddedToExperiment(null);
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The service is looked up again instead of being kept in a field. If it is
            // unavailable now, no removal is attempted.
            IExperimentPlatformAccess experimentPlatformAccess = ServiceAccess.GetService<IExperimentPlatformAccess>();
            if (experimentPlatformAccess != null)
            {
                // Removing the handler ends the reference the service's event holds to this
                // instance. Without it, the service would keep this instance reachable, and
                // OnPlatformAdded could still run after disposal.
                experimentPlatformAccess.PlatformAdded -= OnPlatformAdded;
            }

            // The unsubscription happens for both values of disposing, and before the base class
            // disposes its own state.
            base.Dispose(disposing);
        }
    }
}
