/*
 * Groups the video codec settings and image compression settings of one device extension into a
 * single object for COM automation and for a property grid. Both child objects are created once in
 * the constructor from the same base platform and are never replaced, so the interface properties
 * and the Internal properties hand out the same instances. The interface-typed properties are
 * hidden from the grid, while the concrete-typed Internal ones show up as expandable, localized
 * nodes. UpdateXGridProperty raises PropertyChanged for one name, and UpdateAllXGridProperties
 * repeats that for every name in allPropertyNames.
 */
using System.Collections.Generic;
using torneTec;
using torneTec.PlatformObjects.AutomationInterface;

namespace torneTec.PlatformObjects.VideoCapturing
{
    [System.Runtime.InteropServices.ComVisible(true),
    System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch),
    System.Runtime.InteropServices.ComDefaultInterfaceAttribute(
        typeof(torneTec.PlatformObjects.AutomationInterface.IPmCompressionSettings))
    ]
    public class PmCompressionSettings :
        torneTec.PlatformObjects.AutomationInterface.IPmCompressionSettings,
        System.ComponentModel.INotifyPropertyChanged
    {
        #region Notification of property changed

        // occurs when a property value changes
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        // update the property page in the Execution view for all properties
        public void UpdateAllXGridProperties()
        {
            // Raises one event per listed name, in list order: VideoCodecSettings, then
            // ImageCompressionSettings.
            foreach (string propertyName in allPropertyNames)
            {
                UpdateXGridProperty(propertyName);
            }
        }

        // raises an event that notifies the client of a property change
        public void UpdateXGridProperty(string InterfacePropertyName)
         {
             // With no subscribers the event is null; the check keeps the call from throwing
             // NullReferenceException.
             if (null != PropertyChanged)
                 PropertyChanged(
                     this,
                     new System.ComponentModel.PropertyChangedEventArgs(InterfacePropertyName));
         }
 
  
        /// <summary>
        /// Holds the interface property names, not the Internal ones; a new property needs its name
        /// added here to be refreshed by UpdateAllXGridProperties.
        /// </summary>
        private List<string> allPropertyNames = new List<string>()
                {
                    { "VideoCodecSettings" },
                    { "ImageCompressionSettings" }
                };
        #endregion


        PmVideoCodecSettings m_videoCodecSettings;
        PmImageCompressionSettings m_imageCompressionSettings;
        private torneTec.PlatformManagement.Automation.MeasurementState m_MeasurementState;
        private torneTec.PlatformObjects.DeviceExtensionBase m_basePlatform;

        
        #region constructor

        // constructor
        public PmCompressionSettings(torneTec.PlatformObjects.DeviceExtensionBase basePlatform)
        {
            m_basePlatform = basePlatform;
            // Both children receive the same basePlatform object that this instance keeps.
            m_videoCodecSettings = new PmVideoCodecSettings(basePlatform);
            m_imageCompressionSettings = new PmImageCompressionSettings(basePlatform);
        }
        #endregion
        #region IPmCompressionSettings Members

        [System.ComponentModel.Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmVideoCodecSettings VideoCodecSettings
        {
            // Returns the concrete object as its interface, so COM clients and the grid work on
            // the same instance.
            get { return VideoCodecSettingsInternal; }
        }
        #endregion

        /// <summary>
        /// ExpandableObjectConverter lets the grid open this object and show its own properties as
        /// child rows.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_VIDEO_CODEC_SETTINGS",
            @"torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.VideoCapturingDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_VIDEO_CODEC_SETTINGS",
            @"torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.VideoCapturingDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.SortOrder(-100)]
        [torneTec.Visualization.HelpID(50475050)]

        public PmVideoCodecSettings VideoCodecSettingsInternal
        {
            get { return m_videoCodecSettings; }
            
        }


        #region IPmCompressionSettings Members

        [System.ComponentModel.Browsable(false)]
        public torneTec.PlatformObjects.AutomationInterface.IPmImageCompressionSettings ImageCompressionSettings
        {
            get { return ImageCompressionSettingsInternal; }
        }
        #endregion

        /// <summary>
        /// Same grid setup as VideoCodecSettingsInternal, with its own resource keys, sort value
        /// and help id.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_IMAGE_COMPRESSION_SETTINGS",
            @"torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.VideoCapturingDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_IMAGE_COMPRESSION_SETTINGS",
            @"torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.VideoCapturingDeviceExtension")]
        
        [torneTec.Visualization.PropertyGrid.SortOrder(-110)]
        [torneTec.Visualization.HelpID(50475051)]
        
        public PmImageCompressionSettings ImageCompressionSettingsInternal
        {
            get { return m_imageCompressionSettings; }
            
        }

    }
}
