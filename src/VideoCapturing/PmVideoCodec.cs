/*
 * Represents one video compression codec as a COM-visible object. Its name, ID and config-dialog
 * flag are copied from a CodecInfo at construction. The device's current codec is kept in three
 * device properties. Select writes the ID, the dialog flag and then the name. IsSelected reads all
 * three back but compares only the name. OpenConfigDialog writes 1 to a button property, and only
 * for codecs that report a dialog.
 */
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.VideoCapturing
{
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IPmVideoCodec))] 
	public class PmVideoCodec : IPmVideoCodec
	{
		public PmVideoCodec(DeviceExtensionBase basePlatform, CodecInfo codecInfo)
		{
			m_BasePlatform = basePlatform;
			m_CodecName = codecInfo.CodecName;
			m_CodecID = codecInfo.CodecID;
			m_isConfigDialogAvailable = codecInfo.SupportsPropPages;
		}

		private const string DEV_PROP_COMPRESSION_CODEC_NAME = "CompressionSettings_VideoCodec_Name";
		private const string DEV_PROP_COMPRESSION_CODEC_ID = "CompressionSettings_VideoCodec_ID";
		private const string DEV_PROP_COMPRESSION_CODEC_SUPPORTS_DIALOG = "CompressionSettings_VideoCodec_SupportsConfigDialog";
		private const string DEV_PROP_COMPRESSION_CODEC_CONFIG_BUTTON = "CompressionSettings_VideoCodec_Config_Button";
		private string m_CodecName;
		private string m_CodecID;
		private bool m_isConfigDialogAvailable = false;
		private DeviceExtensionBase m_BasePlatform;

		
		public override string ToString()
		{
			return CodecName;
		}

		public void OpenConfigDialog()
		{
			// A codec without a dialog returns here silently, without touching the device.
			if (true == m_isConfigDialogAvailable)
			{
				bool success = m_BasePlatform.SetDevicePropertyValue(DEV_PROP_COMPRESSION_CODEC_CONFIG_BUTTON, 1);
				if (!success)
				{
					throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
				}
			}
		}
		/// <summary>
		/// Rebuilds a CodecInfo from the three stored fields, reversing the constructor's copy.
		/// </summary>
		private CodecInfo BuildCodecInfo()
		{
			CodecInfo codecInfo = new CodecInfo();
			codecInfo.CodecName = m_CodecName;
			codecInfo.CodecID = m_CodecID;
			codecInfo.SupportsPropPages = m_isConfigDialogAvailable;
			return codecInfo;
		}

		/// <summary>
		/// All three reads must succeed or a COMException is thrown, even though only the name
		/// decides the result. Casting a null name or ID gives null, but a null dialog flag throws
		/// when unboxed to bool.
		/// </summary>
		private bool CheckIfSelected()
		{
			string propName;
			string codecName = "";
			string codecId = "";
			bool supportsDialog = false;

			object obj = null;
			bool success;

			propName = DEV_PROP_COMPRESSION_CODEC_NAME;
			success = m_BasePlatform.GetDevicePropertyValue(propName, out obj);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
			}
			codecName = (string)obj;
			propName = DEV_PROP_COMPRESSION_CODEC_ID;
			success = m_BasePlatform.GetDevicePropertyValue(propName, out obj);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
			}
			codecId = (string)obj;
			propName = DEV_PROP_COMPRESSION_CODEC_SUPPORTS_DIALOG;
			success = m_BasePlatform.GetDevicePropertyValue(propName, out obj);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
			}
			supportsDialog = (bool) obj;

			// The string comparison is ordinal and case-sensitive. Two codecs with the same name
			// both report selected, whatever their IDs.
			if (CodecName == codecName)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public string CodecName
		{
			get { return this.m_CodecName; }
		}

		public string CodecID
		{
			get { return this.m_CodecID; }
		}

		public bool IsConfigDialogAvailable
		{
			get { return m_isConfigDialogAvailable; }
		}

		public bool IsSelected
		{
			get
			{
				// Each read costs three device property reads.
				return CheckIfSelected();
			}
		}

		/// <summary>
		/// The writes happen in order, and a failure throws after the earlier writes have already
		/// taken effect. For example, if the flag write fails, the device keeps the new ID with the
		/// old name, and IsSelected stays false because it compares names.
		/// </summary>
		public void Select()
		{
			string propName;
			bool success;

			propName = DEV_PROP_COMPRESSION_CODEC_ID;
			success = m_BasePlatform.SetDevicePropertyValue(propName, this.CodecID);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
			}

			propName = DEV_PROP_COMPRESSION_CODEC_SUPPORTS_DIALOG;
			success = m_BasePlatform.SetDevicePropertyValue(propName, this.IsConfigDialogAvailable);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
			}

			propName = DEV_PROP_COMPRESSION_CODEC_NAME;
			success = m_BasePlatform.SetDevicePropertyValue(propName, this.CodecName);
			if (!success)
			{
				throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
			}
		}
    }
}
