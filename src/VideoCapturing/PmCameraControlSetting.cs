/*
 * Wraps one named camera control as a COM-visible object whose values are not held locally but
 * live in the base platform's device property store. Each value's key is the control name plus a
 * suffix, for example "CameraControl_Zoom" + "_CurrentValue". Every getter queries the device on
 * each access, stores the result in its backing field and throws COMException on failure; every
 * setter writes straight through and throws likewise. ToString builds a display text from several
 * of these reads, and UpdateFromDevice reads all seven in turn. ControlSettingName must be set
 * before any value is read, because every key depends on it.
 */
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common.Resources;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.VideoCapturing
{
	/// <summary>
	/// Exposed to COM with IPmCameraControlSetting as its default interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IPmCameraControlSetting))] 
	public class PmCameraControlSetting : IPmCameraControlSetting
	{
		public PmCameraControlSetting(DeviceExtensionBase basePlatform, string controlSettingName)
		{
			m_BasePlatform = basePlatform;
			ControlSettingName = controlSettingName;
		}

		/// <summary>
		/// These match possible ControlSettingName values and are used only in ToString to pick a
		/// unit suffix; Iris has no case there, so it gets no unit.
		/// </summary>
		private const string DEV_PROP_CAMERA_CONTROL_FOCUS = "CameraControl_Focus";
		private const string DEV_PROP_CAMERA_CONTROL_IRIS = "CameraControl_Iris";
		private const string DEV_PROP_CAMERA_CONTROL_ZOOM = "CameraControl_Zoom";
		private const string DEV_PROP_CAMERA_CONTROL_PAN = "CameraControl_Pan";
		private const string DEV_PROP_CAMERA_CONTROL_TILT = "CameraControl_Tilt";
		private const string DEV_PROP_CAMERA_CONTROL_ROLL = "CameraControl_Roll";
		/// <summary>
		/// The value fields hold the last value read by the matching getter; setters do not update
		/// them.
		/// </summary>
		private string m_ControlSettingName;
		private bool m_isAvailable;
		private int m_CurrentValue;
		private int m_Minimum;
		private int m_Maximum;
		private bool m_isAutoAvailable;
		private bool m_Automatic;
		private int m_StepSize;
		private DeviceExtensionBase m_BasePlatform;


		public override string ToString()
		{
			string retValue;
			// Automatic is read first; when it is true, the automatic label is returned without
			// reading availability or the value.
			if (!(Automatic == true))
			{
				// Only when both manual and automatic control are unavailable is the text "not
				// supported"; otherwise the current value is read and shown. Each property here is
				// a separate device round trip.
				if ((isAvailable == false) && (isAutoAvailable == false))
				{
					retValue = Properties.Resources.IDS_DISPLAY_NAME_NOT_SUPPORTED;
				}
				else
				{
					switch (ControlSettingName)
					{
						case DEV_PROP_CAMERA_CONTROL_FOCUS:
						case DEV_PROP_CAMERA_CONTROL_ZOOM:
							// For example, with the name "CameraControl_Zoom" and a device value
							// of 40, the text is "40 mm".
							retValue = CurrentValue.ToString() + " mm";
							break;
						case DEV_PROP_CAMERA_CONTROL_PAN:
						case DEV_PROP_CAMERA_CONTROL_TILT:
						case DEV_PROP_CAMERA_CONTROL_ROLL:
							// For example, with the name "CameraControl_Pan" and a value of 30,
							// the text is "30 °".
							retValue = CurrentValue.ToString() + " °";
							break;
						default:
							retValue = CurrentValue.ToString();
							break;
					}
				}
			}
			else
			{
				retValue = Properties.Resources.IDS_DISPLAY_NAME_AUTOMATIC;
			}
			return retValue;
		}

		[Browsable(false)]
		public string ControlSettingName
		{
			get { return m_ControlSettingName; }
			set { m_ControlSettingName = value; }
		}

		[Browsable(false)]
		public bool isAvailable
		{
			get
			{
				// For the name "CameraControl_Focus", the key is
				// "CameraControl_Focus_isAvailable".
				string propName = this.ControlSettingName + @"_isAvailable";
				object tmp = null;

				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				// The unboxing cast needs a boxed bool. A null value throws
				// NullReferenceException, and any other type throws InvalidCastException.
				this.m_isAvailable = (bool)tmp;
				return m_isAvailable;
			}
			set
			{
				string propName = this.ControlSettingName + @"_isAvailable";
				// The value is boxed and handed to the platform; a false return becomes a
				// COMException with the write-error text.
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}
		
		[Browsable(false)]
		public int CurrentValue
		{
			get
			{
				string propName = this.ControlSettingName + @"_CurrentValue";
				object tmp = null;
				
				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				// Unboxing needs an exact boxed int, so a device value stored as long or short
				// throws InvalidCastException.
				this.m_CurrentValue = (int) tmp;
				return m_CurrentValue;
			}
			set
			{
				string propName = this.ControlSettingName + @"_CurrentValue";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}

		[Browsable(false)]
		public int Minimum
		{
			get
			{
				string propName = this.ControlSettingName + @"_Minimum";
				object tmp = null;
				
				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				this.m_Minimum = (int)tmp;
				return m_Minimum;
			}
			set
			{
				string propName = this.ControlSettingName + @"_Minimum";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}

		[Browsable(false)]
		public int Maximum
		{
			get
			{
				string propName = this.ControlSettingName + @"_Maximum";
				object tmp = null;
				
				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				this.m_Maximum = (int)tmp;
				return m_Maximum;
			}
			set
			{
				string propName = this.ControlSettingName + @"_Maximum";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}

		[Browsable(false)]
		public bool isAutoAvailable
		{
			get
			{
				string propName = this.ControlSettingName + @"_isAutoAvailable";
				object tmp = null;

				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				this.m_isAutoAvailable = (bool)tmp;
				return m_isAutoAvailable;
			}
			set
			{
				string propName = this.ControlSettingName + @"_isAutoAvailable";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}

		[Browsable(false)]
		public bool Automatic
		{
			get
			{
				string propName = this.ControlSettingName + @"_Automatic";
				object tmp = null;

				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				this.m_Automatic = (bool)tmp;
				return m_Automatic;
			}
			set
			{
				string propName = this.ControlSettingName + @"_Automatic";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}
		
		[Browsable(false)]
		public int StepSize
		{
			get
			{
				string propName = this.ControlSettingName + @"_StepSize";
				object tmp = null;
				
				bool success = m_BasePlatform.GetDevicePropertyValue(propName, out tmp);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
				}
				this.m_StepSize = (int)tmp;
				return m_StepSize;
			}
			set
			{
				string propName = this.ControlSettingName + @"_StepSize";
				bool success = m_BasePlatform.SetDevicePropertyValue(propName, value);

				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}

		
		/// <summary>
		/// Refreshes every backing field by reading each property once; the locals are discarded.
		/// The first failed read throws, and the fields after it keep their older values.
		/// </summary>
		public void UpdateFromDevice()
		{
			bool available = this.isAvailable;
			bool automatic = this.Automatic;
			bool autoAvailable = this.isAutoAvailable;
			int maximum = this.Maximum;
			int minimum = this.Minimum;
			int currentValue = this.CurrentValue;
			int stepSize = this.StepSize;
		}		
	}
}
