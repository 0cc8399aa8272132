using System;
using System.Collections.Generic;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformManagement.Automation;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.PlatformObjects.VideoCapturing;
using System.Windows;
using System.Windows.Controls;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.Properties;

namespace torneTec.PlatformObjects.VideoCapturing
{
	/// <summary>
	/// class for camera image quality settings.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IPmImageQualitySettings))]

	public  class PmImageQualitySettings : INotifyPropertyChanged, IPmImageQualitySettings
	{
	#region private constants

	/// <summary>
	/// Device property keys handed to each PmImageQualitySetting and to the base platform. They
	/// must match the keys the device extension uses, or the setting reads nothing.
	/// </summary>
	private const string DEV_PROP_IMAGE_QUALITY_BACKLIGHT_COMPRENSATION	= "ImageQuality_BacklightCompensation";
	private const string DEV_PROP_IMAGE_QUALITY_BRIGHTNESS				= "ImageQuality_Brightness";
	private const string DEV_PROP_IMAGE_QUALITY_CONTRAST				= "ImageQuality_Contrast";
	private const string DEV_PROP_IMAGE_QUALITY_GAIN					= "ImageQuality_Gain";
	private const string DEV_PROP_IMAGE_QUALITY_GAMMA					= "ImageQuality_Gamma";
	private const string DEV_PROP_IMAGE_QUALITY_HUE						= "ImageQuality_Hue";
	private const string DEV_PROP_IMAGE_QUALITY_SATURATION				= "ImageQuality_Saturation";
	private const string DEV_PROP_IMAGE_QUALITY_SHARPNESS				= "ImageQuality_Sharpness";
	private const string DEV_PROP_IMAGE_QUALITY_WHITE_BALANCE			= "ImageQuality_WhiteBalance";

#endregion

	#region private variables


		/// <summary>
		/// Names of the grid-visible *Internal properties, not the device keys.
		/// UpdateAllXGridProperties raises PropertyChanged for each one, so a new setting needs an
		/// entry here or the grid will not refresh it after a reset.
		/// </summary>
		private List<string> allPropertyNames = new List<String>()
			{ "BacklightCompensationInternal",
			  "BrightnessInternal",
			  "ContrastInternal",
			  "HueInternal",
			  "GainInternal",
			  "GammaInternal",
			  "SaturationInternal",
			  "SharpnessInternal",
			  "WhiteBalanceInternal"
			};

	#endregion

	#region Event stuff

		/// <summary>
		/// Raised with the *Internal property names, because those are the ones the property grid
		/// shows.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Updates all Xgrid properties of the control setting.
		/// </summary>
		public void UpdateAllXGridProperties()
		{
			// The order of the list does not matter here; every entry gets its own change
			// notification.
			foreach (string str in allPropertyNames)
			{
				UpdateXGridProperty(str);
			}
		}

		/// <summary>
		/// Updates the value of a property.
		/// </summary>
		/// <param name="InterfacePropertyName"> Name of the property to update.</param>
		public void UpdateXGridProperty(string InterfacePropertyName)
		{
			// With no subscriber, for example before the grid binds, the notification is skipped
			// instead of failing.
			if (PropertyChanged != null)
			{
				// The sender is this collection object, not the single PmImageQualitySetting, so
				// listeners must go by the property name.
				PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName));
			}
		}

	#endregion
		
#region Construction / Destruction

		/// <summary>
		/// basePlatform is stored unchecked. SetDefault and MeasurementState call into it later, so
		/// it must not be null.
		/// </summary>
		public PmImageQualitySettings(DeviceExtensionBase basePlatform)
		{
			// Perform initialisation
			m_basePlatform = basePlatform;

			// Perform creation of all imagequality control settings
			m_BacklightCompensation		= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_BACKLIGHT_COMPRENSATION);
			// Every setting shares the same platform and differs only by its device key. All nine
			// instances are created once and live as long as this object.
			m_Brightness				= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_BRIGHTNESS);
			m_Contrast					= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_CONTRAST);
			m_Gain						= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_GAIN);
			m_Gamma						= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_GAMMA);
			m_Hue						= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_HUE);
			m_Saturation				= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_SATURATION);
			m_Sharpness					= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_SHARPNESS);
			m_WhiteBalance				= new PmImageQualitySetting(basePlatform, DEV_PROP_IMAGE_QUALITY_WHITE_BALANCE);
		}

#endregion

		
		#region IPmImageQualitySettings members

		/// <summary>
		/// Indicates whether settings are available for back light compensation.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportBLCompensation
		{ 
			// Refreshes from the device before testing, so the flags reflect the current camera
			// rather than a cached state.
			get
			{
				m_BacklightCompensation.UpdateFromDevice();

				// A setting counts as supported when either manual or automatic control is
				// available. This is the flag DependencyInvokeBinding uses to show or hide the
				// grid entry.
				if (m_BacklightCompensation.isAvailable ||	m_BacklightCompensation.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			}
		}

		/// <summary>
		/// Internal read-only access to the Back Light Compensation image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting BacklightCompensation
		{
			// The COM-facing getter routes through the Internal getter, so automation reads
			// refresh from the device too.
			get { return BacklightCompensationInternal; }
		}


		/// <summary>
		/// Back light compensation image quality setting property.
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_BACKLIGHT_COMPENSATION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_BACKLIGHT_COMPENSATION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportBLCompensation", true)]
		[SortOrder(-101)]
		[HelpID(50475008)]
		public PmImageQualitySetting BacklightCompensationInternal
		{
			// Each read queries the device again and then returns the same instance. Frequent grid
			// reads therefore mean frequent device calls.
			get
			{
				m_BacklightCompensation.UpdateFromDevice();
				return m_BacklightCompensation;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for brightness.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportBrightness
		{
			// Same rule as backlight compensation: supported if manual or automatic control is
			// available, checked after a device refresh.
			get
			{
				m_Brightness.UpdateFromDevice();

				if (m_Brightness.isAvailable || m_Brightness.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			}
		}

		/// <summary>
		/// Internal read-only access to the brightness image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Brightness
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return BrightnessInternal; }
		}

		/// <summary>
		/// Brightness image quality setting property.
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_BRIGHTNESS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_BRIGHTNESS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportBrightness", true)]
		[SortOrder(-103)]
		[HelpID(50475009)]
		public PmImageQualitySetting BrightnessInternal
		{
			// Refreshes on every read and always returns the instance created in the constructor.
			get
			{
				m_Brightness.UpdateFromDevice();
				return m_Brightness;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for contrast.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportContrast { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get	
			{
				m_Contrast.UpdateFromDevice();

				if (m_Contrast.isAvailable || m_Contrast.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the contrast image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Contrast
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return ContrastInternal; }
		}

		/// <summary>
		/// Contrast image quality setting property.
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_CONTRAST", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_CONTRAST", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportContrast", true)]
		[SortOrder(-105)]
		[HelpID(50475010)]
		public PmImageQualitySetting ContrastInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Contrast.UpdateFromDevice();
				return m_Contrast;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for gain.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportGain { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get
			{
				m_Gain.UpdateFromDevice();

				if (m_Gain.isAvailable || m_Gain.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the gain image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Gain
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return GainInternal; }
		}

		/// <summary>
		/// Gain image quality setting property
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_GAIN", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_GAIN", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportGain", true)]
		[SortOrder(-107)]
		[HelpID(50475011)]
		public PmImageQualitySetting GainInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Gain.UpdateFromDevice();
				return m_Gain;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for gamma.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportGamma { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get
			{
				m_Gamma.UpdateFromDevice();

				if (m_Gamma.isAvailable || m_Gamma.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the gamma image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Gamma
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return GammaInternal; }
		}


		/// <summary>
		/// Gamma image quality setting property
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_GAMMA", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_GAMMA", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportGamma", true)]
		[SortOrder(-109)]
		[HelpID(50475012)]
		public PmImageQualitySetting GammaInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Gamma.UpdateFromDevice();
				return m_Gamma;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for hue.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportHue { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get
			{
				m_Hue.UpdateFromDevice();

				if (m_Hue.isAvailable || m_Hue.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the hue image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Hue
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return HueInternal; }
		}


		/// <summary>
		/// Hue image quality setting property
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_HUE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_HUE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportHue", true)]
		[SortOrder(-111)]
		[HelpID(50475013)]
		public PmImageQualitySetting HueInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Hue.UpdateFromDevice();
				return m_Hue;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for saturation.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportSaturation { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get
			{
				m_Saturation.UpdateFromDevice();

				if (m_Saturation.isAvailable || m_Saturation.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the saturation image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Saturation
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return SaturationInternal; }
		}

		/// <summary>
		/// Saturation image quality setting property
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_SATURATION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_SATURATION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportSaturation", true)]
		[SortOrder(-113)]
		[HelpID(50475014)]
		public PmImageQualitySetting SaturationInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Saturation.UpdateFromDevice();
				return m_Saturation;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for sharpness.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportSharpness { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get	
			{
				m_Sharpness.UpdateFromDevice();

				if (m_Sharpness.isAvailable || m_Sharpness.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}

		/// <summary>
		/// Internal read-only access to the sharpness image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting Sharpness
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return SharpnessInternal; }
		}
		
		/// <summary>
		/// Sharpness image quality setting property
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_SHARPNESS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_SHARPNESS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportSharpness", true)]
		[SortOrder(-115)]
		[HelpID(50475015)]
		public PmImageQualitySetting SharpnessInternal
		{
			// Refreshes on every read and always returns the same instance.
			get
			{
				m_Sharpness.UpdateFromDevice();
				return m_Sharpness;
			}
		}


		/// <summary>
		/// Indicates whether settings are available for white balance.
		/// </summary>
		[Browsable(false)]
		public bool CameraSupportWhiteBalance { 
			// Supported if manual or automatic control is available, checked after a device
			// refresh.
			get
			{
				m_WhiteBalance.UpdateFromDevice();

				if (m_WhiteBalance.isAvailable || m_WhiteBalance.isAutoAvailable)
				{
					return true;
				}
				else { return false; }
			} 
		}


		/// <summary>
		/// Internal read-only access to the white balance image quality setting property.
		/// </summary>
		[Browsable(false)]
		public IPmImageQualitySetting WhiteBalance
		{
			// Delegates so that the automation read also refreshes from the device.
			get { return WhiteBalanceInternal; }
		}


		/// <summary>
		/// White Balance image quality setting property.
		/// </summary>
		[Editor(typeof(SliderTextCheckBoxTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizableDescription("IDS_DESCRIPTION_WHITEBALANCE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_WHITEBALANCE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[DependencyInvokeBinding("CameraSupportWhiteBalance", true)]
		[SortOrder(-117)]
		[HelpID(50475016)]
		public PmImageQualitySetting WhiteBalanceInternal
		{
			// Refreshes on every read and always returns the same instance. Its SortOrder of -117
			// follows the step of 2 used from -101 down.
			get
			{
				m_WhiteBalance.UpdateFromDevice();
				return m_WhiteBalance;
			}
		}

		/// <summary>
		/// Property to configure the settings of this instance to their default values.
		/// </summary>
		[LocalizableDescription("IDS_DESCRIPTION_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[LocalizableDisplayName("IDS_DISPLAY_NAME_SET_DEFAULT_BUTTON", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
		[ActionButton("IDS_DISPLAY_NAME_RESET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension", default(ActionButtonType))]
		[SortOrder(-119)]
		[HelpID(50475017)]
		public bool SetDefault
		{
			// Always reports false, so the action button never shows a pressed state.
			get
			{
				return false;
			}
			// Any assigned value, true or false, triggers the reset. Only the act of assigning
			// counts.
			set
			{
				string devProp = "ImageQuality_SetDefault_Button";

				// The reset is a device property write of true to the button key. The platform
				// reports success as a bool.
				bool bSetDone = m_basePlatform.SetDevicePropertyValue(devProp, true);
				if (!bSetDone)
				{
					// A failed write surfaces as a COMException, so automation callers of
					// SetAllDefault see an error, and the grid values are not refreshed.
					throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
				else
				{
					// After a successful reset every grid entry is notified, because all nine
					// device values may have changed.
					UpdateAllXGridProperties();
				}
			}
		}

		/// <summary>
		/// Sets all settings to their default values.
		/// </summary>
		public void SetAllDefault()
		{
			// Goes through the SetDefault setter, so it shares its exception and refresh
			// behaviour.
			SetDefault = true;
		}


		#endregion		
		
		/// <summary>
		/// Holds only the last value read. The getter always overwrites it from the platform first.
		/// </summary>
		MeasurementState m_MeasurementState = MeasurementState.Stopped;

		[Browsable(false)]
		public MeasurementState MeasurementState
		{
			get
			{
				// Read from the platform on every access, so the value is never stale.
				m_MeasurementState = m_basePlatform.MeasurementState;
				return m_MeasurementState;
			}
		}



		#region private variables

		/// <summary>
		/// Assigned once in the constructor and used by SetDefault and MeasurementState.
		/// </summary>
		DeviceExtensionBase m_basePlatform			= null;
				
		/// <summary>
		/// Created in the constructor and never replaced, so the getters always hand out the same
		/// instances.
		/// </summary>
		private PmImageQualitySetting m_BacklightCompensation	= null;
		private PmImageQualitySetting m_Brightness				= null;
		private PmImageQualitySetting m_Contrast				= null;
		private PmImageQualitySetting m_Gain					= null;
		private PmImageQualitySetting m_Gamma					= null;
		private PmImageQualitySetting m_Hue						= null;
		private PmImageQualitySetting m_Saturation				= null;
		private PmImageQualitySetting m_Sharpness				= null;
		private PmImageQualitySetting m_WhiteBalance			= null;

		#endregion		


	}
}
