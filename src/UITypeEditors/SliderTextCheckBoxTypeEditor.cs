/*
 * Shows a drop-down slider, text and check-box editor in a property grid for image-quality or
 * camera-control settings. EditValue first scans the grid's selected objects, when
 * context.Instance is an array, for a DeviceExtensionBase and keeps the first one found. It then
 * asks the provider for the Windows Forms editor service and, when one is available, wraps the
 * value in a new control and shows it as a drop-down. The same value reference is always returned.
 */
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.WPFsliderTextCheckBoxControl;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torneTec.PlatformObjects.UITypeEditors
{
    public class SliderTextCheckBoxTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        /// <summary>
        /// Device object to provide help messages (for F1 and '?').
        /// </summary>
        private DeviceExtensionBase m_Device;



        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object[] objects = context.Instance as object[];
            if (objects != null)
            {
                foreach (object o in objects)
                {
                    if (o is DeviceExtensionBase)
                    {
                        m_Device = (DeviceExtensionBase)o;
                        break;
                    }
                }
            }

            // When provider is null, the field keeps the service from an earlier call, because it
            // is not reset here.
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (null != editorService)
            {
                //allways creat new control
                SliderTextCheckBoxControlWrapper userControl = null;

                // Each call builds a new wrapper around the edited object, matching only these two
                // setting types.
                if (value is PmImageQualitySetting)
                {
                    userControl = new SliderTextCheckBoxControlWrapper(value as PmImageQualitySetting);
                }
                else if (value is PmCameraControlSetting)
                {
                    userControl = new SliderTextCheckBoxControlWrapper(value as PmCameraControlSetting);
                }
                editorService.DropDownControl(userControl);
            }

            return value;
        }

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown makes the grid show an arrow button and host the control from EditValue in
            // a drop-down below the row.
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
