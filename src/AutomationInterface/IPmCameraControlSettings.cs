using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing the camera control settings.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmCameraControlSettings
	{
		/// <summary>
		/// Focus control setting.
		/// </summary>
		IPmCameraControlSetting Focus
		{
			// IUnknown-based COM interface: keep the member order stable. All six controls share
			// the IPmCameraControlSetting shape.
			get;
		}

		/// <summary>
		/// Iris control setting.
		/// </summary>
		IPmCameraControlSetting Iris
		{
			get;
		}

		/// <summary>
		/// Zoom control setting.
		/// </summary>
		IPmCameraControlSetting Zoom
		{
			get;
		}

		/// <summary>
		/// Pan control setting.
		/// </summary>
		IPmCameraControlSetting Pan
		{
			get;
		}

		/// <summary>
		/// Tilt control setting.
		/// </summary>
		IPmCameraControlSetting Tilt
		{
			get;
		}

		/// <summary>
		/// Roll control setting.
		/// </summary>
		IPmCameraControlSetting Roll
		{
			get;
		}

		/// <summary>
		/// Sets all control settings to their default values.
		/// </summary>
		void SetAllDefault();
	}
}
