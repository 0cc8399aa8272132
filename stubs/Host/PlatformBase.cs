// Stand-in for the host program: the platform base classes that a device extension derives
// from, and the camera device interface. The real host is not available here; the device behind
// the base is the simulated camera device in stubs/Device.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.Simulation;

namespace torneTec.PlatformManagement.PlatformObjects
{
    /// <summary>
    /// Base of the host's platforms that talk to a device.
    /// </summary>
    public abstract class COMUsingPlatform : IDisposable
    {
        /// <summary>
        /// Raised by Update, with the component as sender, so that a property grid can refresh.
        /// </summary>
        public event PropertyChangedEventHandler Updated;

        /// <summary>
        /// The device behind the platform.
        /// </summary>
        protected abstract SimulatedCameraDevice CameraDevice { get; }

        /// <summary>
        /// Asks the property grid to refresh a property of a component.
        /// </summary>
        public void Update(object component, string propertyName)
        {
            PropertyChangedEventHandler handler = Updated;
            if (handler != null)
            {
                handler(component, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Throws the device's error for a failed call.
        /// </summary>
        public void HandleStack(int hResult)
        {
            throw new COMException(CameraDevice.GetErrorMessage(hResult), hResult);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// The camera device's own interface.
    /// </summary>
    public interface IVideoCapturingPlatformBase
    {
        int CameraPlatformBase_GetAvailableCameras(out string[] vendors, out object[] cameras);

        int CameraPlatformBase_GetAvailableVideoCodecs(out object[] codecs);

        int CameraPlatformBase_FlashUserID(string vendorName, string modelName, string serialNumber, string newUserID);

        int CameraPlatformBase_PlatformAddedToExperiment(object arg);
    }

    /// <summary>
    /// Base of a device extension: it finds the device for the extension's GUID, keeps the
    /// platform's states and calls the extension's device-event callbacks.
    /// </summary>
    public abstract class DeviceExtensionBase : torneTec.PlatformManagement.PlatformObjects.COMUsingPlatform
    {
        #region Fields

        private SimulatedCameraDevice m_Device;
        private ConnectionState m_ConnectionState = ConnectionState.Disconnected;
        private MeasurementState m_MeasurementState = MeasurementState.Stopped;
        private bool m_OnlineCalibrationRunning;

        #endregion

        #region Plain values the host sets

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string UniqueName { get; set; }

        public bool IsAssignable { get; set; }

        [Browsable(false)]
        public object VariableDescriptions { get; set; }

        [Browsable(false)]
        public object ActiveVariableDescription { get; set; }

        public string PoExperimentName { get; set; }

        [Browsable(false)]
        public virtual string TypeInternal { get; set; }

        [Browsable(false)]
        public virtual string ActiveVariableDescriptionInternal { get; set; }

        #endregion

        #region Device

        /// <summary>
        /// The device found for GetDeviceGuid(), opened on first use.
        /// </summary>
        protected override SimulatedCameraDevice CameraDevice
        {
            get
            {
                if (m_Device == null)
                {
                    m_Device = SimulatedCameraDevice.Open(GetDeviceGuid());
                    m_Device.DevicePropertyChanged += name => OnSingleDevicePropertyChanged(name);
                    m_Device.DevicePropertiesChanged += names => OnMultipleDevicePropertiesChanged(ref names);
                }
                return m_Device;
            }
        }

        [Browsable(false)]
        public object Device
        {
            get { return CameraDevice; }
        }

        [Browsable(false)]
        public object PoInternalInterfaces
        {
            get { return CameraDevice; }
        }

        protected abstract Guid GetDeviceGuid();

        public abstract PlatformType ProvidedPlatformType { get; }

        protected virtual int GetSubModuleNumber()
        {
            return 0;
        }

        public bool GetDevicePropertyValue(string propertyName, out object value)
        {
            return CameraDevice.GetPropertyValue(propertyName, out value);
        }

        public bool SetDevicePropertyValue(string propertyName, object value)
        {
            return CameraDevice.SetPropertyValue(propertyName, value);
        }

        public virtual int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            return 0;
        }

        public virtual int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {
            return 0;
        }

        #endregion

        #region States

        [Browsable(false)]
        public Capabilities Capabilities
        {
            get { return default(Capabilities); }
        }

        public PlatformType Type
        {
            get { return ProvidedPlatformType; }
        }

        public ConnectionState ConnectionState
        {
            get { return m_ConnectionState; }
        }

        public MeasurementState MeasurementState
        {
            get { return m_MeasurementState; }
        }

        [Browsable(false)]
        public bool IsAutomated
        {
            get { return torneTec.Common.Automation.AutomationFlag.IsAutomated; }
        }

        public void Connect()
        {
            m_ConnectionState = ConnectionState.Connected;
            IConnectionDeviceEvents events = this as IConnectionDeviceEvents;
            if (events != null)
            {
                events.OnPlatformConnected();
            }
        }

        public void Disconnect()
        {
            if (m_MeasurementState != MeasurementState.Stopped)
            {
                StopMeasurement();
            }
            m_ConnectionState = ConnectionState.Disconnected;
            IConnectionDeviceEvents events = this as IConnectionDeviceEvents;
            if (events != null)
            {
                events.OnPlatformDisconnected();
            }
        }

        public bool CanStartMeasurement()
        {
            return m_ConnectionState == ConnectionState.Connected && m_MeasurementState == MeasurementState.Stopped;
        }

        public bool CanStopMeasurement()
        {
            return m_MeasurementState == MeasurementState.Running && !m_OnlineCalibrationRunning;
        }

        public void StartMeasurement()
        {
            if (!CanStartMeasurement())
            {
                throw new InvalidOperationException("The measurement cannot be started in this state.");
            }
            IMeasurementDeviceEvents events = this as IMeasurementDeviceEvents;
            if (events != null)
            {
                events.OnPlatformMeasurementStarting();
            }
            m_MeasurementState = MeasurementState.Running;
            if (events != null)
            {
                events.OnPlatformMeasurementStarted();
            }
        }

        public void StopMeasurement()
        {
            m_MeasurementState = MeasurementState.Stopped;
            m_OnlineCalibrationRunning = false;
            IMeasurementDeviceEvents events = this as IMeasurementDeviceEvents;
            if (events != null)
            {
                events.OnPlatformMeasurementStopped();
            }
        }

        public bool CanStartOnlineCalibration()
        {
            return CanStartMeasurement();
        }

        public bool CanStopOnlineCalibration()
        {
            return m_OnlineCalibrationRunning;
        }

        public void StartOnlineCalibration()
        {
            if (!CanStartOnlineCalibration())
            {
                throw new InvalidOperationException("The online calibration cannot be started in this state.");
            }
            m_OnlineCalibrationRunning = true;
            m_MeasurementState = MeasurementState.Running;
        }

        public void StopOnlineCalibration()
        {
            m_OnlineCalibrationRunning = false;
            m_MeasurementState = MeasurementState.Stopped;
        }

        /// <summary>
        /// Throws while the device is online, that is while a measurement or an online
        /// calibration runs.
        /// </summary>
        public void CheckDeviceStateDisconnected()
        {
            if (m_MeasurementState != MeasurementState.Stopped)
            {
                throw new InvalidOperationException("The device is online.");
            }
        }

        #endregion

        #region Host services

        /// <summary>
        /// Raises the handler with the platform as sender.
        /// </summary>
        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return 0;
        }

        /// <summary>
        /// There is no help system here: the help id goes to the trace.
        /// </summary>
        public void DisplayHelpMessage(string helpFile, int helpId, IntPtr hwnd)
        {
            Trace.WriteLine(string.Format("Help requested: {0}, topic {1}", helpFile, helpId));
        }

        /// <summary>
        /// The base's own wizard pages: none.
        /// </summary>
        public virtual object[] ProvideWizardPages(WizardPurpose Purpose, int CommandID)
        {
            return new object[0];
        }

        #endregion
    }
}
