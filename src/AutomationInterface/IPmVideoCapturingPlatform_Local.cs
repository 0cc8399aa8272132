using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
    /// <summary>
    /// Interface <see cref="IPmVideoCapturingPlatform_Local"/> represents the maximum interface
    /// at design time (GUI)
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPmVideoCapturingPlatform_Local
    {
        /// <summary>
        /// Gets an object that represents the camera selection.
        /// </summary>
        IPmCameraSelection CameraSelection { get; }

        /// <summary>
        /// Gets an object that represents the camera characteristics.
        /// </summary>
        IPmCameraCharacteristics CameraCharacteristics { get; }

        /// <summary>
        /// Gets an object that represents the camera capture mode.
        /// </summary>
        IPmCaptureModeSettings CaptureModeSettings { get; }

        /// <summary>
        /// Gets an object that represents the camera settings (transformations, frame size/rate, pixel format, etc.).
        /// </summary>
        IPmCameraSettings CameraSettings { get; }

        /// <summary>
        /// Gets an object that represents the camera compression.
        /// </summary>
        IPmCompressionSettings CompressionSettings { get; }

        /// <summary>
        /// Gets an object that represents the camera image quality.
        /// </summary>
        IPmImageQualitySettings ImageQualitySettings { get; }

        /// <summary>
        /// Gets an object that represents the camera control.
        /// </summary>
        IPmCameraControlSettings CameraControlSettings { get; }

        /// <summary>
        /// Gets an object that represents the camera advanced settings.
        /// </summary>
        IPmCameraAdvancedSettings CameraAdvancedSettings { get; }
    }
}
