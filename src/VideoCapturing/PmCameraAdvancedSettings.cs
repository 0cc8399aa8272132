using torneTec.PlatformManagement.Automation;
using torneTec.Visualization.PropertyGrid;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.Visualization;
using System.Collections.Generic;
using torneTec.PlatformObjects.Common.Resources;


namespace torneTec.PlatformObjects.VideoCapturing
{
  /// <summary>
  /// Camera advanced settings
  /// </summary>

  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch),
  ComDefaultInterface(typeof(IPmCameraAdvancedSettings))]
  public class PmCameraAdvancedSettings : IPmCameraAdvancedSettings, INotifyPropertyChanged
  {
    #region member variables
    bool m_UseCustomSize;

    string m_strMeasurementArraySize;

    double m_MeasurementArraySize;

    int m_SimultaneousRecordings;

    DeviceExtensionBase m_basePlatform;

    MeasurementState m_MeasurementState;
    #endregion member variables

    #region INotifyPropertyChanged
    /// <summary>
    /// These names must match the public property names exactly, or the grid will not refresh those
    /// rows.
    /// </summary>
    private List<string> allPropertyNames = new List<string>()
    {        
       "UseCustomSize",
       "MeasurementArraySize",
       "SimultaneousRecordings"
    };

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Calls the PropertyChanged event handler,
    /// which then calls the update delegate in the XGrid.
    /// </summary>
    public void UpdateAllXGridProperties()
    {
      foreach (string strPropertyName in allPropertyNames)
      {
        this.UpdateXGridProperty(strPropertyName);
      }
    }

    /// <summary>
    /// Calls the PropertyChanged event handler,
    /// which then calls the update delegate in the XGrid.
    /// </summary>
    /// <param name="InterfacePropertyName">The Interface
    /// property to be updated in the XGrid.</param>
    public void UpdateXGridProperty(string InterfacePropertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(InterfacePropertyName));
      }
    }
    #endregion INotifyPropertyChanged

    #region public functions
    /// <summary>
    /// Constructor.
    /// </summary>
    public PmCameraAdvancedSettings(DeviceExtensionBase basePlatform)
    {
      this.m_basePlatform = basePlatform;
      this.m_strMeasurementArraySize = "0";
      this.m_MeasurementArraySize = 0.0;
      this.m_UseCustomSize = false;
      this.m_SimultaneousRecordings = 0;
    }
    #endregion public functions
    #region properties

    /// <summary>
    /// Gets the measurement state.
    /// </summary>
    [Browsable(false)]
    public MeasurementState MeasurementState
    {
      get
      {
        this.m_MeasurementState = this.m_basePlatform.MeasurementState;
        return this.m_MeasurementState;
      }
    }

    /// <summary>
    /// Indicates if MeasurementState is STOPPED and CompressionState
    /// is Switched `on` and UseCustomSize property is set.
    /// </summary>
    [Browsable(false)]
    public bool CompressionOnAndStoppedAndCustomSize
    {
      get
      {
        // Adds the UseCustomSize check to the compression, STOPPED and INTEGRATED conditions. The
        // array size can therefore be edited only after custom size is switched on.
        if (CompressionOnAndStoppedAndIntegrated && UseCustomSize)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Indicates if MeasurementState is STOPPED and CaptureMode
    /// is SEPARATE.
    /// </summary>
    [Browsable(false)]
    public bool StoppedAndSeparated
    {
      get
      {
        VideoCapturingPlatform platform = this.m_basePlatform as VideoCapturingPlatform;
        if (null != platform)
        {
          if ((MeasurementState == MeasurementState.Stopped) &&
            platform.CaptureModeSettings.CaptureMode == PmCaptureModeSettings.CaptureModus.SEPARATE)
          {
            return true;
          }
          else
          {
            return false;
          }
        }
        // A base platform that is not a VideoCapturingPlatform cannot report a capture mode, so
        // simultaneous recordings stay locked.
        return false;
      }
    }

    /// <summary>
    /// Indicates if CompressionState is Switched `on`, MeasurementState
    /// is STOPPED and CaptureMode is INTEGRATED.
    /// </summary>
    [Browsable(false)]
    public bool CompressionOnAndStoppedAndIntegrated
    {
      get
      {
        VideoCapturingPlatform platform = this.m_basePlatform as VideoCapturingPlatform;
        if (null != platform)
        {
          bool compresssionOn = platform.CompressionSettings.ImageCompressionSettings.ImageCompression;
          if (compresssionOn == true && (MeasurementState == MeasurementState.Stopped) &&
            (platform.CaptureModeSettings.CaptureMode == PmCaptureModeSettings.CaptureModus.INTEGRATED))
          {
            return true;
          }
          else
          {
            return false;
          }
        }
        // A base platform that is not a VideoCapturingPlatform cannot report compression or
        // capture mode, so custom sizing stays locked.
        return false;
      }
    }

    /// <summary>
    /// Gets or sets the string value of measurement array size.
    /// </summary>
    [Browsable(false), SortOrder(-120)]
    public string MeasurementArraySizeString
    {
      get
      {
        object value;
        bool bRetVal = false;

        // The device holds the real value; the field only caches the last successful read. A
        // failed read throws a COMException rather than returning a default.
        bRetVal = m_basePlatform.GetDevicePropertyValue(
            "CameraAPISettings_MeasurementArray_Size_String", out value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);

        // Throws InvalidCastException if the device returns a value that is not a string.
        m_strMeasurementArraySize = (string)value;

        return m_strMeasurementArraySize;
      }
      set
      {
        bool bRetVal = false;

        // A failed write throws a COMException, so the grid or the automation caller sees the
        // error.
        bRetVal = m_basePlatform.SetDevicePropertyValue(
            "CameraAPISettings_MeasurementArray_Size_String", value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether use a custom size.
    /// </summary>
    [LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_USE_CUSTOM_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
     DependencyInvokeBinding("CompressionOnAndStoppedAndIntegrated", true), HelpID(50475047),
     LocalizableDescriptionAttribute("IDS_DESCRIPTION_USE_CUSTOM_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), SortOrder(-130)]
    public bool UseCustomSize
    {
      get
      {
        object value;
        bool bRetVal = false;

        bRetVal = m_basePlatform.GetDevicePropertyValue("CameraAPISettings_UseCustomSize", out value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);

        // Throws InvalidCastException if the device returns a value that is not a bool.
        m_UseCustomSize = (bool)value;

        return m_UseCustomSize;
      }
      set
      {
        bool bRetVal = false;

        bRetVal = m_basePlatform.SetDevicePropertyValue("CameraAPISettings_UseCustomSize", value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
      }
    }

    /// <summary>
    /// Gets or sets the measurement array size.
    /// </summary>
    [LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_MEASUREMENT_ARRAY_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
     DependencyInvokeBinding("CompressionOnAndStoppedAndCustomSize", true), HelpID(50475046),
     LocalizableDescriptionAttribute("IDS_DESCRIPTION_MEASUREMENT_ARRAY_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), SortOrder(-140),
     Unit("kByte"), SpinButtonIncrement(0.1, 1, 0.1, 100000)]
    public double MeasurementArraySize
    {
      get{
            // max 3 decimal places 
            double retValue = GetDoubleValueFromString(MeasurementArraySizeString);
            // round down to the next 0,001. like described in the spec. Done in decimal, so a
            // stored value such as 1.001 is not taken for 1.0009999... and cut to 1.000.
            m_MeasurementArraySize =  (double)(System.Math.Floor((decimal)retValue*1000)/1000);
            return m_MeasurementArraySize;
       }
      set {    
            // The "f3" format uses the current culture, so the decimal separator may be a comma.
            // GetDoubleValueFromString accepts both '.' and ','. Formatting to three places
            // rounds, for example 1.23456 becomes "1.235".
            MeasurementArraySizeString = String.Format("{0:f3}", value);
      }
    }

    /// <summary>
    /// Gets or sets the simultaneous recordings.
    /// </summary>
    [LocalizableDescriptionAttribute("IDS_DESCRIPTION_SIMULTANEOUS_RECORDINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
     LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_SIMULTANEOUS_RECORDINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
     HelpID(50475049), DependencyInvokeBinding("StoppedAndSeparated", true), SortOrder(-150)]
    public int SimultaneousRecordings
    {
      get
      {
        object value;
        bool bRetVal = false;

        bRetVal = m_basePlatform.GetDevicePropertyValue("CameraAPISettings_SimultaneousRecordings", out value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);

        // Throws InvalidCastException if the device returns a value that is not a boxed int.
        m_SimultaneousRecordings = (int)value;

        return m_SimultaneousRecordings;
      }
      set
      {
        bool bRetVal = false;

        bRetVal = m_basePlatform.SetDevicePropertyValue("CameraAPISettings_SimultaneousRecordings", value);
        if (!bRetVal)
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
      }
    }
    #endregion properties
    #region helper functions

    /// <summary>
    /// Gets the double value from a string
    /// </summary>
    /// <param name="StringSource">The source string.</param>
    /// <returns>The double value of the first number in the string</returns>
    public static double GetDoubleValueFromString(string StringSource)
    {
      string resultString = "";
      double retValue = 0.0;
      // A null StringSource throws NullReferenceException here.
      CharEnumerator enumer = StringSource.GetEnumerator();
      bool bDigitFound = false;
      bool bYetDot = false;

      while (enumer.MoveNext())
      {
        if (Char.IsDigit(enumer.Current))
        {
          // found a digit
          resultString = resultString + enumer.Current;
          bDigitFound = true;
          continue;
        }
        else
        {
          // no digit, check for `digit separator` (. or ,)
          if ((('.' == enumer.Current) || (',' == enumer.Current)) && bDigitFound && (!bYetDot))
          {
            resultString = resultString + '.';
            bYetDot = true;
            continue;
          }
          //  no digit and no digit-separator
          else
          {
            // Non-digits before the first digit are skipped. After the first digit, any other
            // character ends the number. For example, "abc 12.5 kB" gives 12.5.
            if (bDigitFound)
            {
              // and there was yet a digit
              // then cancel the loop at this point.
              // the end is reached.
              break;
            }
          }
        }
      }

      // With no digit the string stays empty and Parse throws FormatException. A trailing
      // separator such as "12." still parses as 12.
      retValue = double.Parse(resultString, CultureInfo.InvariantCulture);

      return retValue;
    }
    #endregion helper functions
  }
}
