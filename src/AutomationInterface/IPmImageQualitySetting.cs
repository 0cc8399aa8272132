using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface for accessing a single camera image quality setting.
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPmImageQualitySetting
	{
		/// <summary>
		/// Name of the image quality setting.
		/// </summary>
		string QualitySettingName
		{
			// IUnknown-based COM interface: keep the member order stable. PmImageQualitySettings
			// exposes nine instances of it.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the image quality setting is available.
		/// </summary>
		bool isAvailable
		{
			get;
			// A setting counts as supported when either this flag or isAutoAvailable is true.
			set;
		}

		/// <summary>
		/// Current value of the image quality setting.
		/// </summary>
		int CurrentValue
		{
			get;
			set;
		}

		/// <summary>
		/// Minimum value of the image quality setting.
		/// </summary>
		int Minimum
		{
			get;
			// Minimum, Maximum and StepSize bound CurrentValue and are shown in the slider editor.
			set;
		}

		/// <summary>
		/// Maximum value of the image quality setting.
		/// </summary>
		int Maximum
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether automatic mode is available for the image quality setting.
		/// </summary>
		bool isAutoAvailable
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the image quality setting is adjusted automatically.
		/// </summary>
		bool Automatic
		{
			get;
			set;
		}

		/// <summary>
		/// Step size of the image quality setting.
		/// </summary>
		int StepSize
		{
			get;
			set;
		}
	}
}
