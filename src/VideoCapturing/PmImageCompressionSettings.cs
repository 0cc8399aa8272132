/*
 * Exposes a device's image compression settings (an on/off flag, a quality value and a subsampling
 * mode) as COM-visible properties for a property grid. Each value is read from and written to the
 * owning DeviceExtensionBase under a fixed property key. Getters always query the device, and
 * setters write straight through; both throw COMException when the device call reports failure.
 * Hidden helper properties combine the capture mode of a VideoCapturingPlatform with the
 * measurement state, and the DependencyInvokeBinding attributes on the visible properties name
 * these helpers. PropertyChanged is raised only on request through UpdateXGridProperty or
 * UpdateAllXGridProperties, never by the setters themselves.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.Common.PropertyGrid;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// AutoDispatch exposes the class through IDispatch, and ComDefaultInterface makes
    /// IPmImageCompressionSettings the interface COM clients get by default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true)]
    [ComDefaultInterface(typeof(IPmImageCompressionSettings))]
    public class PmImageCompressionSettings : IPmImageCompressionSettings, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Holds the last compression flag read from the device; the getter overwrites it on every
        /// read and the setter never touches it, so a written value only shows up here after the
        /// next read.
        /// </summary>
        private bool m_ImageCompression;
        /// <summary>
        /// Seeded with 0 by the constructor and replaced by the first successful read; the setter
        /// only ever sends values between 1 and 100.
        /// </summary>
        private int m_CompressQuality;
        private Subsampling m_CompressSubsampling;
        /// <summary>
        /// Copy of the platform's state, refreshed each time the MeasurementState property is read.
        /// </summary>
        private MeasurementState m_MeasurementState;
        #endregion

        #region Properties
        /// <summary>
        /// Every property dereferences this platform, so it must be non-null; the mode helpers also
        /// need it to be a VideoCapturingPlatform to ever return true.
        /// </summary>
        private DeviceExtensionBase m_basePlatform;

        /// <summary>
        /// Override of INotifyPropertyChanged.PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // start of code for XGrid
        /// <summary>
        /// Updates all visible properties in XGrid
        /// </summary>
        public void UpdateAllXGridProperties()
        {
            // Raises one PropertyChanged event per listed name, three in all, in list order.
            foreach (string propName in allPropertyNames)
            {
                this.UpdateXGridProperty(propName);
            }
        }

        /// <summary>
        /// The names must match the public property names exactly, because subscribers receive them
        /// as PropertyName; a property left out of this list is not refreshed by
        /// UpdateAllXGridProperties.
        /// </summary>
        private List<string> allPropertyNames = new List<string>
						{	"ImageCompression",
								"CompressionQuality",
								"CompressionSubsampling"
						};

        /// <summary>
        /// Updates an property in XGrid
        /// </summary>
        /// <param name="InterfacePropertyName">Name of the Property to be updated</param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            // With no subscribers this does nothing; the name is passed on unchecked, so a
            // misspelled name raises an event for a property that does not exist.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName));
        }
        // end of code for XGrid

        #endregion

        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="basePlatform"></param>
        public PmImageCompressionSettings(DeviceExtensionBase basePlatform)
        {
            // Stores the platform without a null check; the defaults below only seed the cache
            // fields, and nothing is written to the device here.
            m_basePlatform = basePlatform;
            m_CompressQuality = 0;
            m_ImageCompression = true;
            m_CompressSubsampling = Subsampling.NO_SUB;
        }
        #endregion

        #region Properties
        ///<summary>
        ///Gets the MeasurementState.
        ///</summary>
        [Browsable(false)]
        public MeasurementState MeasurementState
        {
            get {
                // Reads the state from the platform on every access rather than trusting the
                // cached field.
                m_MeasurementState = m_basePlatform.MeasurementState;
                return m_MeasurementState;
            }
        }

        ///<summary>
        ///Gets, if Compression and StopMeasurement is set
        ///</summary>
        [Browsable(false)]
        public bool MeasurementStoppedAndCompressionOn
        {
            // ImageCompression is evaluated first, so a failed device read throws COMException
            // here even when the capture mode is separate.
            get
            {
                // Quality and subsampling are editable when the measurement is stopped and either
                // compression is on in integrated mode, or the capture mode is separate, whatever
                // the compression flag is. The flag is read fresh from the device.
                if (this.ImageCompression == true && this.MeasurementStoppedAndIntegratedMode == true)
                    return true;
                else if (this.MeasurementStoppedAndSeparateMode == true)
                    return true;
                else
                    return false;

            }
        }

        ///<summary>
        ///Gets, if Compression and StopMeasurement is set
        ///</summary>
        [Browsable(false)]
        public bool MeasurementStoppedAndSeparateMode
        {
            get
            {
                // The as-cast turns any other platform type into false instead of an exception.
                VideoCapturingPlatform videoCapturingPlatform = m_basePlatform as VideoCapturingPlatform;
                if (videoCapturingPlatform != null)
                {
                    // Mode and state are both read fresh on each call, and both must match; for
                    // example, SEPARATE while the measurement is running gives false.
                    PmCaptureModeSettings.CaptureModus Mode = videoCapturingPlatform.CaptureModeSettings.CaptureMode;
                    if ((Mode == PmCaptureModeSettings.CaptureModus.SEPARATE) && (this.MeasurementState == MeasurementState.Stopped))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        ///<summary>
        ///Gets, if Compression and StopMeasurement is set
        ///</summary>
        [Browsable(false)]
        public bool MeasurementStoppedAndIntegratedMode
        {
            get {
                // Same check as MeasurementStoppedAndSeparateMode, but it requires the INTEGRATED
                // capture mode.
                VideoCapturingPlatform videoCapturingPlatform = m_basePlatform as VideoCapturingPlatform;
                if (videoCapturingPlatform != null)
                {
                    PmCaptureModeSettings.CaptureModus Mode = videoCapturingPlatform.CaptureModeSettings.CaptureMode;
                    if ((Mode == PmCaptureModeSettings.CaptureModus.INTEGRATED) && (this.MeasurementState == MeasurementState.Stopped))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets or sets compression flag. If false, Uncompressed data will be taken.
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_IMAGE_COMPRESSION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), HelpID(50475059)]
        [DependencyInvokeBinding("MeasurementStoppedAndIntegratedMode", true)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_COMPRESSION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), SortOrder(-110)]
        public bool ImageCompression
        {
            get
            {
                object value = null;
                // The key must match the device's property name; the out value is only used when
                // the call reports success.
                bool success = m_basePlatform.GetDevicePropertyValue("CompressionSettings_Compression", out value);
                if (!success)
                {
                    // could not read value from device
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }
                else
                {
                    // The unboxing cast needs the device to return a boxed bool; any other type
                    // throws InvalidCastException.
                    m_ImageCompression = (bool)value;
                }
                return m_ImageCompression;
            }
            set
            {
                {
                    // The value is written unchanged, and no PropertyChanged event follows, so
                    // callers refresh the grid through UpdateXGridProperty.
                    bool success = m_basePlatform.SetDevicePropertyValue("CompressionSettings_Compression", value);
                    if (!success)
                    {
                        // could not write value to device
                        throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the compression quality.
        /// </summary>
        /// <remarks>Possible value: 1-100.</remarks>
        [LocalizableDescription("IDS_DESCRIPTION_COMPRESSION_QUALITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), HelpID(50475060)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COMPRESSION_QUALITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), SortOrder(-111)]
        [Unit("%")]
        [DependencyInvokeBinding("MeasurementStoppedAndCompressionOn", true)]
        public int CompressionQuality
        {
            get
            {
                object value = null;
                // Reads the quality on every access; failure is reported as COMException, the same
                // as for the other properties.
                bool success = m_basePlatform.GetDevicePropertyValue("CompressionSettings_CompressionQuality", out value);
                if (!success)
                {
                    // could not read value from device
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }
                else
                {
                    // The device must return a boxed int; a boxed long or short would fail this
                    // unboxing cast.
                    m_CompressQuality = (int)value;
                }
                return m_CompressQuality;
            }
            set
            {
                // Clamps before writing instead of rejecting: 0 or -5 is sent as 1, 250 is sent as
                // 100, and 42 is sent unchanged.
                if (value < 1)
                {
                    value = 1;
                }
                else
                {
                    if (value > 100)
                    {
                        value = 100;
                    }
                }
                {
                    bool success = m_basePlatform.SetDevicePropertyValue("CompressionSettings_CompressionQuality", value);
                    if (!success)
                    {
                        // could not write value to device
                        throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the subsampling parameters.
        /// </summary>
        [DependencyInvokeBinding("MeasurementStoppedAndCompressionOn", true)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COMPRESSION_SUBSAMPLING", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), SortOrder(-111)]
        [LocalizableDescription("IDS_DESCRIPTION_COMPRESSION_SUBSAMPLING", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), HelpID(50475061)]
        [Browsable(false)]
        public Subsampling CompressionSubsampling
        {
            get
            {
                object value = null;
                // Same read pattern as the other getters; an unsuccessful call throws before the
                // value is touched.
                bool success = m_basePlatform.GetDevicePropertyValue("CompressionSettings_Subsampling", out value);
                if (!success)
                {
                    // could not read value from device
                    throw (new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
                }
                else
                {
                    // Unboxes to int and then casts to the enum; integers outside 0 to 3 are not
                    // rejected and produce a Subsampling value with no name.
                    m_CompressSubsampling = (Subsampling)(int)value;
                }
                return m_CompressSubsampling;
            }
            set
            {
                {
                    // Sends the enum value boxed as Subsampling; a device write that reports
                    // failure throws COMException.
                    bool success = m_basePlatform.SetDevicePropertyValue("CompressionSettings_Subsampling", value);
                    if (!success)
                    {
                        // could not write value to device
                        throw (new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR));
                    }
                }
            }
        }
        #endregion

        #region PmImageCompressionSettings enums
		/// <summary>
        /// Type for the available subsampling settings.
        /// </summary>
        public enum Subsampling
        {
            /// <summary>
            /// No subsampling.
            /// </summary>
            [LocalizableEnumDescription("IDS_ENUM_SUBSAMPLING_NO_SUB", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            NO_SUB = 0,

            /// <summary>
            /// Horizontal subsampling.
            /// </summary>
            [LocalizableEnumDescription("IDS_ENUM_SUBSAMPLING_HOR_SUB", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            HOR_SUB = 1,

            /// <summary>
            /// Horizontal and vertical subsampling.
            /// </summary>
            [LocalizableEnumDescription("IDS_ENUM_SUBSAMPLING_HOR_VER_SUB", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            HOR_VER_SUB = 2,

            /// <summary>
            /// Grayscale subsampling.
            /// </summary>
            [LocalizableEnumDescription("IDS_ENUM_SUBSAMPLING_GRAYSCALE_SUB", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension")]
            GRAYSCALE_SUB = 3,
        }
        #endregion PmImageCompressionSettings enums
    }
}
