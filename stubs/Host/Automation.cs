// Stand-in for the host program: the platform automation API (its enums and COM automation
// interface), as the plug-in uses it. The real host is not available here.
using System;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Connection state of a platform.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected = 0,
        Connected = 1
    }

    /// <summary>
    /// Measurement state of a platform.
    /// </summary>
    public enum MeasurementState
    {
        Stopped = 0,
        Running = 1
    }

    /// <summary>
    /// Platform types the host knows of.
    /// </summary>
    public enum PlatformType
    {
        DstVideoCapturing
    }

    /// <summary>
    /// Platform capabilities.
    /// </summary>
    [Flags]
    public enum Capabilities
    {
    }

    /// <summary>
    /// Automation interface of a video capturing platform.
    /// </summary>
    public interface IPmVideoCapturingPlatform
    {
        string Name { get; }
        string DisplayName { get; }
        string UniqueName { get; }
        bool IsAssignable { get; }
        ConnectionState ConnectionState { get; }
        Capabilities Capabilities { get; }
        PlatformType Type { get; }
        MeasurementState MeasurementState { get; }
        object VariableDescriptions { get; }
        object ActiveVariableDescription { get; }
        bool CanStartMeasurement();
        bool CanStopMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void Connect();
        void Disconnect();
        bool CanStartOnlineCalibration();
        bool CanStopOnlineCalibration();
        void StartOnlineCalibration();
        void StopOnlineCalibration();
    }
}
