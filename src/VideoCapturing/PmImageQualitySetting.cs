/*
 * Exposes one camera image quality setting, such as hue or white balance, as a set of values held
 * by the device extension and reached through string keys. Every key is the setting name plus a
 * fixed suffix, and each getter reads from and each setter writes to the base platform on every
 * call rather than serving a stored copy. A failed read or write becomes a COMException with a
 * localized message. The private fields only record the last value each getter read;
 * UpdateFromDevice reads every value once to refresh them, and ToString combines several reads
 * into a display text with a unit.
 */
using torneTec.PlatformObjects;
using torneTec;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.VideoCapturing
{
    [System.Runtime.InteropServices.ComVisible(true),
    System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch),
    System.Runtime.InteropServices.ComDefaultInterfaceAttribute(
        typeof(torneTec.PlatformObjects.AutomationInterface.IPmImageQualitySetting))
    ]
    public class PmImageQualitySetting :
        torneTec.PlatformObjects.AutomationInterface.IPmImageQualitySetting
    {
        #region constants

        // Device extension properties
        private const string DEV_PROP_IMAGE_QUALITY_HUE = "ImageQuality_Hue";
        /// <summary>
        /// Compared with QualitySettingName in ToString to pick the unit suffix; other names get no
        /// unit.
        /// </summary>
        private const string DEV_PROP_IMAGE_QUALITY_WHITE_BALANCE = "ImageQuality_WhiteBalance";

        #endregion

        /// <summary>
        /// Forms the prefix of every device key; for example "ImageQuality_Hue" leads to
        /// "ImageQuality_Hue_CurrentValue".
        /// </summary>
        private string m_QualitySettingName;
        private bool m_isAvailable;
        /// <summary>
        /// These fields hold the last value a getter read; setters write only to the device and
        /// leave them unchanged.
        /// </summary>
        private int m_CurrentValue;
        private int m_Minimum;
        private int m_Maximum;
        private bool m_isAutoAvailable;
        private bool m_Automatic;
        private int m_StepSize;
        private torneTec.PlatformObjects.DeviceExtensionBase m_BasePlatform;
  
        #region constructor

        /// <summary>
        /// Keeps the platform for all later device access; the name is stored as given without any
        /// check.
        /// </summary>
        public PmImageQualitySetting(torneTec.PlatformObjects.DeviceExtensionBase basePlatform, string qualitySettingName)
        {
            m_BasePlatform = basePlatform;
            this.QualitySettingName = qualitySettingName;
        }
        #endregion


        public override string ToString()
        {
            // Automatic is checked first, so a setting in automatic mode shows the automatic label
            // even if it reports itself as not available.
            if (this.Automatic)
            {
                return Properties.Resources.IDS_DISPLAY_NAME_AUTOMATIC;
            }
            else
            {
                // The not-supported text appears only when both isAvailable and isAutoAvailable
                // are false.
                if (!(this.isAvailable || this.isAutoAvailable))
                {
                    return Properties.Resources.IDS_DISPLAY_NAME_NOT_SUPPORTED;
                }
                else
                {
                    // Each branch reads CurrentValue again from the device, so one ToString call
                    // can mean up to four device reads; for example a hue value of 30 gives "30 °"
                    // and a white balance of 5000 gives "5000 K".
                    switch (this.QualitySettingName)
                    {
                        case DEV_PROP_IMAGE_QUALITY_HUE:
                            return this.CurrentValue.ToString() + " °";

                        case DEV_PROP_IMAGE_QUALITY_WHITE_BALANCE:
                            return this.CurrentValue.ToString() + " K";

                        default:
                            return this.CurrentValue.ToString();
                    }

                }
            }
        }


        #region IPmImageQualitySetting

        [System.ComponentModel.Browsable(false)]
        public string QualitySettingName
        {
            get
            {
                return m_QualitySettingName;
            }
            set
            {
                m_QualitySettingName = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool isAvailable
        {
            get
            {
                string isAvailPropName = this.QualitySettingName + "_isAvailable";
                object value = null;
                
                // The key is QualitySettingName plus "_isAvailable"; a false return from the
                // platform is turned into a COMException instead of returning a default.
                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    isAvailPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                // Unboxing requires the device to return a boxed bool; a null value throws
                // NullReferenceException and any other type InvalidCastException.
                m_isAvailable = (bool)value;
                return m_isAvailable;
            }
            set
            {
                string isAvailPropName = this.QualitySettingName + "_isAvailable";
                // A false return from the write becomes a COMException, so callers see failures as
                // exceptions rather than a result flag.
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    isAvailPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int CurrentValue
        {
            get
            {
                // Same read pattern as isAvailable with the "_CurrentValue" suffix; the value must
                // come back as a boxed int.
                string currentValPropName = this.QualitySettingName + "_CurrentValue";
                object value = null;

                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    currentValPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_CurrentValue = (int)value;
                return m_CurrentValue;
            }
            set
            {
                string currentValPropName = this.QualitySettingName + "_CurrentValue";
                // The value goes to the device unchanged; nothing here clamps it to Minimum and
                // Maximum or rounds it to StepSize.
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    currentValPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int Minimum
        {
            get
            {
                // Reads the lower bound under the "_Minimum" key with the same failure handling as
                // the other getters.
                string minimumPropName = this.QualitySettingName + "_Minimum";
                object value = null;

                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    minimumPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_Minimum = (int)value;
                return m_Minimum;
            }
            set
            {
                string minimumPropName = this.QualitySettingName + "_Minimum";
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    minimumPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int Maximum
        {
            get
            {
                // Reads the upper bound under the "_Maximum" key; each bound is a separate device
                // read.
                string maximumPropName = this.QualitySettingName + "_Maximum";
                object value = null;

                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    maximumPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_Maximum = (int)value;
                return m_Maximum;
            }
            set
            {
                string maximumPropName = this.QualitySettingName + "_Maximum";
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    maximumPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool isAutoAvailable
        {
            get
            {
                // Reads whether automatic control is offered, under the "_isAutoAvailable" key;
                // ToString uses it together with isAvailable.
                string isAutoAvailPropName = this.QualitySettingName + "_isAutoAvailable";
                object value = null;
                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    isAutoAvailPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_isAutoAvailable = (bool)value;
                return m_isAutoAvailable;
            }
            set
            {
                string isAutoAvailPropName = this.QualitySettingName + "_isAutoAvailable";
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    isAutoAvailPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool Automatic
        {
            get
            {
                // Reads the "_Automatic" flag; ToString consults it before any other value.
                string automaticPropName = this.QualitySettingName + "_Automatic";
                object value = null;
                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    automaticPropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_Automatic = (bool)value;
                return m_Automatic;
            }
            set
            {
                string automaticPropName = this.QualitySettingName + "_Automatic";
                // Writing true or false here changes the device value directly; no check against
                // isAutoAvailable is made first.
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    automaticPropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int StepSize
        {
            get
            {
                // Reads the "_StepSize" key; the returned int is stored in m_StepSize like the
                // other values.
                string stepSizePropName = this.QualitySettingName + "_StepSize";
                object value = null;
                bool readSuccessful = m_BasePlatform.GetDevicePropertyValue(
                    stepSizePropName,
                    out value);

                if (!readSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                m_StepSize = (int)value;
                return m_StepSize;
            }
            set
            {
                string stepSizePropName = this.QualitySettingName + "_StepSize";
                bool writeSuccessful = m_BasePlatform.SetDevicePropertyValue(
                    stepSizePropName,
                    value);
                if (!writeSuccessful)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
            }
        }
        #endregion

        #region additional functions
        /// <summary>
        /// Reads seven values in order, isAvailable, Automatic, isAutoAvailable, Maximum, Minimum,
        /// CurrentValue, StepSize, and relies on each getter storing its result in the matching
        /// field; the locals only trigger the reads. If one read fails, its COMException ends the
        /// method and the fields of later values keep their older content.
        /// </summary>
        public void UpdateFromDevice() 
        {
            bool isAvail = this.isAvailable;
            bool auto = this.Automatic;
            bool isAutoAvail = this.isAutoAvailable;
            int max = this.Maximum;
            int min = this.Minimum;
            int cur = this.CurrentValue;
            int step = this.StepSize;
        }
        #endregion
    }
}
