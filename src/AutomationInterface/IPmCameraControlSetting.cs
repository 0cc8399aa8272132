using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing a single camera control setting.
	/// </summary>
	[ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPmCameraControlSetting
	{
		/// <summary>
		/// Name of the control setting.
		/// </summary>
		string ControlSettingName
		{
			// IUnknown-based COM interface: keep the member order stable. It mirrors
			// IPmImageQualitySetting member for member.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the control setting is available.
		/// </summary>
		bool isAvailable
		{
			get;
			set;
		}

		/// <summary>
		/// Current value of the control setting.
		/// </summary>
		int CurrentValue
		{
			get;
			set;
		}

		/// <summary>
		/// Minimum value of the control setting.
		/// </summary>
		int Minimum
		{
			get;
			set;
		}

		/// <summary>
		/// Maximum value of the control setting.
		/// </summary>
		int Maximum
		{
			// Minimum, Maximum and StepSize together describe the valid range for CurrentValue.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether automatic mode is available for the control setting.
		/// </summary>
		bool isAutoAvailable
		{
			get;
			// isAvailable and isAutoAvailable are independent. A setting may offer only automatic
			// mode.
			set;
		}

		/// <summary>
		/// Indicates whether the control setting is adjusted automatically.
		/// </summary>
		bool Automatic
		{
			get;
			set;
		}

		/// <summary>
		/// Step size of the control setting.
		/// </summary>
		int StepSize
		{
			get;
			set;
		}
	}
}
