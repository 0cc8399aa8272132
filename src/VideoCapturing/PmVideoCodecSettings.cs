/*
 * Exposes a camera's video codec choice to the property grid and to COM callers, reading all state
 * live from the device extension passed to the constructor. The codec collection is built once and
 * refreshed on every read, and its grid entry is bound to a flag that is true only while
 * measurement is stopped in separate capture mode. Property updates reach the grid through the
 * PropertyChanged event.
 */
using torneTec.PlatformManagement.Automation;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.UITypeEditors;
using System.ComponentModel;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.Visualization;
using System.Drawing.Design;
using torneTec.PlatformObjects.Common.Resources;
using System.Runtime.InteropServices;


namespace torneTec.PlatformObjects.VideoCapturing
{
  /// <summary>
  /// Video codec settings configuration.
  /// </summary>

  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch),
  ComDefaultInterface(typeof(IPmVideoCodecSettings))]
  public class PmVideoCodecSettings : IPmVideoCodecSettings, INotifyPropertyChanged
  {
    #region member variables
    PmVideoCodecs m_videoCodecs;

    MeasurementState m_MeasurementState;

    DeviceExtensionBase m_basePlatform;
    #endregion member variables

    #region INotifyPropertyChanged
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged for the given name so the grid re-reads that property; does nothing
    /// when no handler is attached.
    /// </summary>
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
    public PmVideoCodecSettings(DeviceExtensionBase basePlatform)
    {
      this.m_basePlatform = basePlatform;
      // Built once per settings object and given the same platform, so later refreshes work on
      // this one instance.
      this.m_videoCodecs = new PmVideoCodecs(basePlatform);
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
        // The cached field is overwritten on every read, so the platform's current state is always
        // what gets returned.
        this.m_MeasurementState = this.m_basePlatform.MeasurementState;
        return this.m_MeasurementState;
      }
    }

   /// <summary>
   /// Indicates if MesurementState is STOPPED and CaptureMode is SEPARATE.
   /// </summary>
    [Browsable(false)]
    public bool MeasurementStoppedAndSeparateMode
    {
      get
      {
        // When the platform is not a VideoCapturingPlatform, the flag is always false.
        VideoCapturingPlatform platform = this.m_basePlatform as VideoCapturingPlatform;
        if (null != platform)
        {
          PmCaptureModeSettings.CaptureModus modus = platform.CaptureModeSettings.CaptureMode;
          if (modus == PmCaptureModeSettings.CaptureModus.SEPARATE && (this.MeasurementState == MeasurementState.Stopped))
          {
            return true;
          }
          else
          {
            return false;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// The binding names MeasurementStoppedAndSeparateMode, so a change to the mode or the state
    /// affects whether the codec entry can be edited.
    /// </summary>
    [LocalizableDescriptionAttribute("IDS_DESCRIPTION_VIDEO_CODECS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"), LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_VIDEO_CODEC", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.VideoCapturingDeviceExtension"),
     Editor(typeof(ComboBoxButtonTypeEditor), typeof(UITypeEditor)), DependencyInvokeBinding("MeasurementStoppedAndSeparateMode", true), HelpID(50475045), SortOrder(-100)]
    public PmVideoCodecs VideoCodecsInternal
    {
      get
      {
        // Refreshes the collection before returning it, so each read reflects the device's current
        // codec list.
        m_videoCodecs.UpdateCollection();
        return this.m_videoCodecs;
      }
    }

    /// <summary>
    /// Gets the video codecs collection.
    /// </summary>
    [Browsable(false)]
    public IPmVideoCodecs VideoCodecs
    {
      get
      {
        // Goes through VideoCodecsInternal so COM callers get the same refresh as the grid.
        return this.VideoCodecsInternal;
      }
    }
    #endregion properties
  }

}
