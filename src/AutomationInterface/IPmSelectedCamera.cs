using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface <see cref="IPmSelectedCamera"/> represents methods to provide access
	/// to the selected camera of <see cref="IPmCameraSelection"/>'s property Camera.
    /// Besides the returned cameras, only the offline configuration of the cameras may be used.
    /// The entire access authorization of Platform Manager Video Capturing relates to the camera.
    /// The Video Capturing and XIL interfaces are not, or only partially available ((close preview, get image).
	/// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface IPmSelectedCamera
	{
		/// <summary>
        /// Gets the selected camera.
		/// </summary>
        IPmCamera Camera { get; }

        /// <summary>
        /// Gets the maximum available interface that represents this object and may be used offline.
        /// If the project is inactive, the offline configuration can be modified; for example, it can be
        /// activated and deactivated, can be reset to default etc.
        /// All changes are used when the project is started.
        /// </summary>
        IPmCameraOfflineConfiguration OfflineConfiguration { get; }
    }
}
