using WPFcontrol = torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using torneTec.PlatformObjects.VideoCapturing;


namespace torneTec.PlatformObjects.WPFsliderTextCheckBoxControl
{
  /// <summary>
  /// Class SliderTextCheckBoxControlWrapper provides a C# object to integrate a WPF control 
  /// into a WindowsForm.
  /// </summary>
  public class SliderTextCheckBoxControlWrapper : Control
  {
    PmImageQualitySetting imageQualitySetting = null;

    PmCameraControlSetting cameraControlSetting = null;

    /// <summary>
    /// Constructor for WPF control Wrapper takes a PmCameraControlSetting.
    /// </summary>
    /// <param name="camCtrlSetting">PmCameraControlSetting.</param>
    public SliderTextCheckBoxControlWrapper(PmCameraControlSetting camCtrlSetting)
    {
      // With a null setting the wrapper stays an empty control with no child host, and both
      // handlers have nothing to write to.
      if (camCtrlSetting == null)
        return;
      this.cameraControlSetting = camCtrlSetting;

      ElementHost host = new ElementHost();

      // Dock ElementHost control in host control.
      host.Dock = DockStyle.Fill;

      // Assign SliderTextCheckBoxControlModel to WPF control:
      WPFcontrol.SliderTextCheckBoxControlModel model = new WPFcontrol.SliderTextCheckBoxControlModel();
      model.AutomaticAvailable = this.cameraControlSetting.isAutoAvailable;
      model.ValuesConfigurable = this.cameraControlSetting.isAvailable;
      model.Automatic = this.cameraControlSetting.Automatic;
      model.CurrentValue = this.cameraControlSetting.CurrentValue;
      model.Maximum = this.cameraControlSetting.Maximum;
      model.Minimum = this.cameraControlSetting.Minimum;
      model.Step = this.cameraControlSetting.StepSize;

      // Assgn event handler to change current values of setting object 
      model.CurrentValueChanged += new WPFcontrol.SliderTextCheckBoxControlModel.CurrentValueHandler(CtrlModelCurrentValueChanged);
      model.AutomaticFlagChanged += new WPFcontrol.SliderTextCheckBoxControlModel.AutomaticFlagHandler(CtrlModelAutomaticFlagChanged);

      WPFcontrol.SliderTextCheckBoxControl control = new WPFcontrol.SliderTextCheckBoxControl(model);

      // The 4-pixel margin keeps the WPF control's minimum size from being clipped by the host.
      // For example, a 200 by 30 control gives a MinimumSize of 204 by 34.
      this.MinimumSize = new System.Drawing.Size((int)control.MinWidth + 4, (int)control.MinHeight + 4);

      // Set WPF UserControl as Child of ElementHost control.
      host.Child = control;

      // Add ElementHost control to host control.
      this.Controls.Add(host);
    }

    /// <summary>
    /// Constructor for WPF control Wrapper takes a PmImageQualitySetting.
    /// </summary>
    /// <param name="imgQualSetting">PmImageQualitySetting.</param>
    public SliderTextCheckBoxControlWrapper(PmImageQualitySetting imgQualSetting)
    {
      // With a null setting the wrapper stays an empty control; cameraControlSetting is also null,
      // so the handlers do nothing.
      if (imgQualSetting == null)
        return;
      this.imageQualitySetting = imgQualSetting;

      ElementHost host = new ElementHost();

      // Dock ElementHost control in host control.
      host.Dock = DockStyle.Fill;

      // Assign SliderTextCheckBoxControlModel to WPF control:
      WPFcontrol.SliderTextCheckBoxControlModel model = new WPFcontrol.SliderTextCheckBoxControlModel();
      model.AutomaticAvailable = imgQualSetting.isAutoAvailable;
      model.ValuesConfigurable = imgQualSetting.isAvailable;
      model.Automatic = imgQualSetting.Automatic;
      model.CurrentValue = imgQualSetting.CurrentValue;
      model.Maximum = imgQualSetting.Maximum;
      model.Minimum = imgQualSetting.Minimum;
      model.Step = imgQualSetting.StepSize;

      // Assign event handler to change current values of setting object 
      model.CurrentValueChanged += new WPFcontrol.SliderTextCheckBoxControlModel.CurrentValueHandler(CtrlModelCurrentValueChanged);
      model.AutomaticFlagChanged += new WPFcontrol.SliderTextCheckBoxControlModel.AutomaticFlagHandler(CtrlModelAutomaticFlagChanged);

      WPFcontrol.SliderTextCheckBoxControl control = new WPFcontrol.SliderTextCheckBoxControl(model);

      this.MinimumSize = new System.Drawing.Size((int)control.MinWidth + 4, (int)control.MinHeight + 4);

      // Set WPF UserControl as Child of ElementHost control.
      host.Child = control;

      // Add ElementHost control to host control.
      this.Controls.Add(host);
    }

    /// <summary>
    /// Only one of the two settings is ever assigned, because each constructor sets just its own
    /// field. The camera setting is checked first.
    /// </summary>
    private void CtrlModelAutomaticFlagChanged(object sender, bool automaticFlag)
    {
      if (this.cameraControlSetting != null)
      {
        this.cameraControlSetting.Automatic = automaticFlag;
      }
      else
      {
        if (this.imageQualitySetting != null)
        {
          this.imageQualitySetting.Automatic = automaticFlag;
        }
      }

    }

    /// <summary>
    /// Uses the same dispatch as the automatic flag: the camera setting if present, otherwise the
    /// image-quality setting.
    /// </summary>
    private void CtrlModelCurrentValueChanged(object sender, int currentValue)
    {
      if (this.cameraControlSetting != null)
      {
        this.cameraControlSetting.CurrentValue = currentValue;
      }
      else
      {
        if (this.imageQualitySetting != null)
        {
          this.imageQualitySetting.CurrentValue = currentValue;
        }
      }
    }
  }
}
