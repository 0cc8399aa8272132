using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Schema;

using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.AutomationInterface;

namespace torneTec.PlatformObjects.VideoCapturing
{
	/// <summary>
	/// Holds the COM object PmCameraCharacteristics.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(IPmCameraCharacteristics))]
	[ComVisible(true)]
	public class PmCameraCharacteristics : IPmCameraCharacteristics, INotifyPropertyChanged
	{
        #region Declarations

        // INotifyPropertyChanged related
        public event PropertyChangedEventHandler PropertyChanged;

        private const string FRAMERATE_UNIT = "fps";

        private const string TIME_MS_UNIT = "ms";

        private const string PIXEL_UNIT = "px";

        #region Properties

        private string m_strFramerateRange;
        private Double m_MaxFramerate;
        private Double m_MinFramerate;

        private string m_strExposureTimeRange;
        private Double m_MaxExposureTime;
        private Double m_MinExposureTime;

        private string m_strImageHeightRange;
        private int m_MaxImageHeight;
        private int m_MinImageHeight;

        private string m_strImageWidthRange;
        private int m_MaxImageWidth;
        private int m_MinImageWidth;
        #endregion

        private string m_Datarate;

        private DeviceExtensionBase m_basePlatform;
        
        #region Update Property Grid

        /// <summary>
        /// Updates all X-Grid properties of the nested objects.
        /// </summary>
        public void UpdateAllXGridProperties()
        {
            // Raises one PropertyChanged per name, so every entry in allPropertyNames must match a
            // public property name exactly or the grid will not refresh that row.
            foreach (string name in allPropertyNames)
            {
                UpdateXGridProperty(name);
            }
        }

        /// <summary>
        /// Updates property in X-Grid window.
        /// </summary>
        /// <param name="InterfacePropertyName">
        /// The name of the property that is to be updated
        /// </param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            // checks if PropertyChanged is set
            if (PropertyChanged != null)
            {
                
                // The handler runs on the caller's thread; any listener exception propagates out
                // of UpdateXGridProperty and stops UpdateAllXGridProperties partway through the
                // list.
                PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName)); // raises the event
            }
        }

        #endregion

        /// <summary>
        /// List with strings of all property names of the PmCameraCharacteristics
        /// object.
        /// </summary>
        private List<string> allPropertyNames = new List<string>() { "FramerateRangeString", "MaximalFramerate", "MinimalFramerate", 
            "ExposureTimeRangeString", "MaxExposureTime", "MinExposureTime", "ImageWidthRangeString", "MaximalImageWidth", "MinimalImageWidth", "ImageHeightRangeString", 
            "MaximalImageHeight", "MinimalImageHeight", "Datarate" };
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of PmCameraCharacteristics
        /// </summary>
        /// <param name="basePlatform">
        /// The base platform at which the camera characteristics need to be retrieved
        /// </param>
		public PmCameraCharacteristics(DeviceExtensionBase basePlatform)
		{
            // Every getter below dereferences this reference on each read, so it must be non-null
            // for the object to be usable.
            m_basePlatform = basePlatform;
            
            #region Init Properties

            // These defaults are only the state before the first read; no getter returns them,
            // because each getter always queries the device again.
            m_strFramerateRange = "0 .. 0";
            m_MaxFramerate = 0.0;
            m_MinFramerate = 0.0;

            m_strExposureTimeRange = "0 .. 0";
            m_MaxExposureTime = 0.0;
            m_MinExposureTime = 0.0;

            m_strImageHeightRange = "0 .. 0";
            m_MaxImageHeight = 0;
            m_MinImageHeight = 0;

            m_strImageWidthRange = "0 .. 0";
            m_MaxImageWidth = 0;
            m_MinImageWidth = 0;
            #endregion

            // Placeholder text only; Datarate overwrites it with whatever string the device
            // reports.
            m_Datarate = "0.0 Mbyte/Min";
		}
		#endregion

        #region Properties

        /// <summary>
        /// Framerate range.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_FRAMERATE_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_FRAMERATE_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-120)]
        [Unit(FRAMERATE_UNIT)]
        [HelpID(50475019)]
        public string FramerateRangeString
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                // The key string must match the device property name exactly; a wrong key surfaces
                // only as a failed read, not at compile time.
                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Framerate_Range_String", out obj);

                // check read result
                if (!bSuccess)
                {
                    // A failed read throws rather than returning the cached field, so a grid or
                    // automation client sees an error instead of a stale value.
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The device must box this value as a string; a null result passes through the
                // cast and is returned as null.
                m_strFramerateRange = (string)obj;    // convert to local data type
                return m_strFramerateRange;        // output of property value
            }
        }

        /// <summary>
        /// Maximum framerate.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MAXIMAL_FRAMERATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MAXIMAL_FRAMERATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-120)]
        [Unit(FRAMERATE_UNIT)]
        [HelpID(50475020)]
        public Double MaximalFramerate
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                // Each read is a fresh device query; the field is a copy of the last successful
                // result, not a cache that is consulted.
                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Maximal_Framerate", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Unboxing requires the device to return exactly a boxed Double; a boxed float or
                // int throws InvalidCastException here, not a conversion.
                m_MaxFramerate = (Double)obj;   // convert to local data type
                return m_MaxFramerate;        // output of property value
            }
        }

        /// <summary>
        /// Minimum framerate.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MINIMAL_FRAMERATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MINIMAL_FRAMERATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-120)]
        [Unit(FRAMERATE_UNIT)]
        [HelpID(50475021)]
        public Double MinimalFramerate
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Minimal_Framerate", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Same unboxing rule as the maximum: only an exact boxed Double is accepted.
                m_MinFramerate = (Double)obj;   // convert to local data type
                return m_MinFramerate;        // output of property value
            }
        }

        /// <summary>
        /// Exposure time range.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_EXPOSURE_TIME_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_EXPOSURE_TIME_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-130)]
        [Unit(TIME_MS_UNIT)]
        [HelpID(50475022)]
        public string ExposureTimeRangeString
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Exposure_Time_Range_String", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The range string is shown as delivered by the device; it is not built from
                // MinExposureTime and MaxExposureTime, so the two can disagree.
                m_strExposureTimeRange = (string)obj;    // convert to local data type
                return m_strExposureTimeRange;        // output of property value
            }
        }

        /// <summary>
        /// Maximum exposure time.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MAXIMAL_EXPOSURE_TIME", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MAXIMAL_EXPOSURE_TIME", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-130)]
        [Unit(TIME_MS_UNIT)]
        [HelpID(50475023)]
        public Double MaxExposureTime
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Maximal_Exposure_Time", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Only an exact boxed Double unboxes; a value boxed as another numeric type throws
                // InvalidCastException.
                m_MaxExposureTime = (Double)obj;   // convert to local data type
                return m_MaxExposureTime;        // output of property value
            }
        }

        /// <summary>
        /// Minimum exposure time.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MINIMAL_EXPOSURE_TIME", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MINIMAL_EXPOSURE_TIME", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-130)]
        [Unit(TIME_MS_UNIT)]
        [HelpID(50475024)]
        public Double MinExposureTime
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Minimal_Exposure_Time", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Only an exact boxed Double unboxes; a value boxed as another numeric type throws
                // InvalidCastException.
                m_MinExposureTime = (Double)obj;   // convert to local data type
                return m_MinExposureTime;        // output of property value
            }
        }

        /// <summary>
        /// Image width range.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_WIDTH_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_IMAGE_WIDTH_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-140)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475025)]
        public string ImageWidthRangeString
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Image_Width_Range_String", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The range string is not composed from the min and max width getters; it is the
                // device's own text.
                m_strImageWidthRange = (string)obj;    // convert to local data type
                return m_strImageWidthRange;        // output of property value
            }
        }

        /// <summary>
        /// Maximum image width.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MAXIMAL_IMAGE_WIDTH", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MAXIMAL_IMAGE_WIDTH", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-140)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475026)]
        public int MaximalImageWidth
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Maximal_Image_Width", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Unboxing to int needs an exact boxed Int32; a boxed short, long or double throws
                // InvalidCastException rather than converting.
                m_MaxImageWidth = (int)obj;   // convert to local data type
                return m_MaxImageWidth;       // output of property value
            }
        }

        /// <summary>
        /// Minimum image width.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MINIMAL_IMAGE_WIDTH", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MINIMAL_IMAGE_WIDTH", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-140)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475027)]
        public int MinimalImageWidth
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Minimal_Image_Width", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Only an exact boxed Int32 unboxes; other numeric types throw
                // InvalidCastException.
                m_MinImageWidth = (int)obj;   // convert to local data type
                return m_MinImageWidth;       // output of property value
            }
        }

        /// <summary>
        /// Image height range.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_HEIGHT_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_IMAGE_HEIGHT_RANGE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-150)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475028)]
        public string ImageHeightRangeString
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Image_Height_Range_String", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The range string is not composed from the min and max height getters; it is the
                // device's own text.
                m_strImageHeightRange = (string)obj;    // convert to local data type
                return m_strImageHeightRange;        // output of property value
            }
        }

        /// <summary>
        /// Maximum image height.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MAXIMAL_IMAGE_HEIGHT", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MAXIMAL_IMAGE_HEIGHT", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-150)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475029)]
        public int MaximalImageHeight
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Maximal_Image_Height", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Only an exact boxed Int32 unboxes; other numeric types throw
                // InvalidCastException.
                m_MaxImageHeight = (int)obj;   // convert to local data type
                return m_MaxImageHeight;       // output of property value
            }
        }

        /// <summary>
        /// Minimum image height.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MINIMAL_IMAGE_HEIGHT", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_MINIMAL_IMAGE_HEIGHT", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [Browsable(false)]
        [SortOrder(-150)]
        [Unit(PIXEL_UNIT)]
        [HelpID(50475030)]
        public int MinimalImageHeight
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Minimal_Image_Height", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Only an exact boxed Int32 unboxes; other numeric types throw
                // InvalidCastException.
                m_MinImageHeight = (int)obj;   // convert to local data type
                return m_MinImageHeight;       // output of property value
            }
        }

        /// <summary>
        /// Data rate.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_DATARATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_DATARATE", @"torneTec.PlatformObjects.Properties.Resources", @"torneTec.Platform.VideoCapturingDeviceExtension")]
        [SortOrder(-160)]
        [HelpID(50475031)]
        public string Datarate
        {
            get
            {
                Object obj = null;  // property value
                bool bSuccess;  // True: Device property reading was successful

                bSuccess = m_basePlatform.GetDevicePropertyValue("CameraInfos_Datarate", out obj);

                // check read result
                if (!bSuccess)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The unit is part of the device string, which is why this property carries no
                // Unit attribute.
                m_Datarate = (string)obj;    // convert to local data type
                return m_Datarate;        // output of property value
            }
        }
        #endregion
    }
}
