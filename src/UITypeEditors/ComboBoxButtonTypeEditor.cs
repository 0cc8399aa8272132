using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows;
using System.Windows.Controls;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.WPFListBoxButtonControl;
using System.Windows.Forms;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.UITypeEditors
{
    /// <summary>
    /// A simple editor to select configuration dialogs.
    /// </summary>
    public class ComboBoxButtonTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Editor service used to display the modal dialog.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        private DeviceExtensionBase m_Device;

        /// <summary>
        /// Opens the modal dialog to select a compression.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that can be 
        /// used to gain additional context information.</param>
        /// <param name="provider">Service provider object.</param>
        /// <param name="value">Value the editor should edit.</param>
        /// <returns>The edited value.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With a multi-object selection the first DeviceExtensionBase found is kept. m_Device
            // survives between calls and is not reset when no device is found.
            object[] objects = context.Instance as object[];
            if (objects != null)
            {
                foreach (object obj in objects)
                {
                    if (obj is DeviceExtensionBase)
                    {
                        m_Device = (DeviceExtensionBase)obj;
                        break;
                    }
                }
            }

            if ( provider != null )
            {
                // The service is cached in a field, so a null provider reuses the one from an
                // earlier call.
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if ( editorService != null )
            {
                ComboBoxButtonControlWrapper wrapper = null;

                // For anything other than PmVideoCodecs, wrapper stays null and null is passed to
                // DropDownControl.
                if (value is PmVideoCodecs)
                {
                    wrapper = new ComboBoxButtonControlWrapper(value as PmVideoCodecs);
                }

                editorService.DropDownControl(wrapper);
            }
            // The same instance is always returned; the selection is changed in place through
            // PmVideoCodec.Select.
            return value;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="EditValue"/> method.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that can be 
        /// used to gain additional context information.</param>
        /// <returns>The dropdown editor.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return (UITypeEditorEditStyle.DropDown);
        }
    }
}
