using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
	/// <summary>
	/// Interface <see cref="IPmImageQualitySettings"/> controls the image quality.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface IPmImageQualitySettings
	{
		/// <summary>
		/// Gets the setting for backlight-compensation.
		/// </summary>
		IPmImageQualitySetting BacklightCompensation { get; }

		/// <summary>
		/// Gets the setting for the brightness of the image frame.
		/// </summary>
		IPmImageQualitySetting Brightness { get; }

		/// <summary>
		/// Gets the setting for the contrast of the image frame.
		/// </summary>
		IPmImageQualitySetting Contrast { get; }

		/// <summary>
		/// Gets the setting for the Gain.
		/// </summary>
		IPmImageQualitySetting Gain { get; }

		/// <summary>
		/// Gets the setting for the Gamma.
		/// </summary>
		IPmImageQualitySetting Gamma { get; }

		/// <summary>
		/// Gets the setting for the hue.
		/// </summary>
		IPmImageQualitySetting Hue { get; }

		/// <summary>
		/// Gets the setting for the saturation of the image frame.
		/// </summary>
		IPmImageQualitySetting Saturation { get; }

		/// <summary>
		/// Gets the setting for the sharpness of the image frame.
		/// </summary>
		IPmImageQualitySetting Sharpness { get; }

		/// <summary>
		/// Gets the setting for the white balance.
		/// </summary>
		IPmImageQualitySetting WhiteBalance { get; }

		/// <summary>
		/// Resets all image quality settings to the default.
		/// </summary>
		void SetAllDefault();
	}
}
