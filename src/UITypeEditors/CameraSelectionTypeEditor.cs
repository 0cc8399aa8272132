using torneTec.PlatformObjects.VideoCapturing;
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.PlatformObjects.WPFsliderTextCheckBoxControl;
using System.Windows.Forms;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using torneTec.PlatformObjects.WPFComboBoxButtonControl.WPFcontrol;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformObjects.UITypeEditors
{
    public class CameraSelectionTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Device object to provide help messages (for F1 and '?').
        /// </summary>
        private DeviceExtensionBase m_Device;


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // For a multi-selection, the grid passes an object array. The device found here is
            // stored in a field so the help handler can use it after the dialog opens.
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

            // The dialog edits the PmCameraSelection object in place, so the same reference is
            // returned. The help handler is detached after the modal dialog closes so the editor
            // instance is not kept alive by the dialog, and the closed dialog is disposed.
            CameraSelectionDialog dlgWinformsWrapper = new CameraSelectionDialog(value as PmCameraSelection);
            dlgWinformsWrapper.HelpRequested += this.OnHelpRequested;
            dlgWinformsWrapper.ShowDialog();
            dlgWinformsWrapper.HelpRequested -= this.OnHelpRequested;
            dlgWinformsWrapper.Dispose();
            return value;
        }

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Called when F1 or "?" is pressed.
        /// </summary>
        /// <param name="sender">Sender informations.</param>
        /// <param name="e">Event argument (here help ID).</param>
        private void OnHelpRequested(object sender, HelpEventArgs e)
        {
            // Without a device, help requests are left unhandled.
            if (m_Device != null)
            {
                IntPtr hwnd = IntPtr.Zero;

                // use this if window of sender should be used as handle
                Form form = sender as Form;
                if (form != null)
                {
                    // The dialog's own window is used as the owner of the help window, so help
                    // appears in front of the modal dialog.
                    hwnd = form.Handle;
                }

                HelpIdEventArgs hlpIdEvtArgs = e as HelpIdEventArgs;
                if (hlpIdEvtArgs != null)
                {
                    m_Device.DisplayHelpMessage(String.Empty, hlpIdEvtArgs.HelpId, hwnd);
                    // next line to avoid context help (WF&P)
                    hlpIdEvtArgs.Handled = true;
                }
                else
                {
                    // Help events without a help ID pass through to default handling.
                    e.Handled = false;
                }
            }
        }
    }
}
