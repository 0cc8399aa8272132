/*
 * Hosts the WPF ComboBoxButtonControl inside a Windows Forms control through an ElementHost, so a
 * UITypeEditor drop-down can show it. Events from the control model route codec changes to
 * PmVideoCodec.Select and the configuration button to the selected codec's dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.PlatformObjects.WPFComboBoxButtonControl.WPFcontrol;

namespace torneTec.PlatformObjects.WPFListBoxButtonControl
{
    /// <summary>
    /// Wrapper class for the WPF ComboBoxButtonControl, sits between 
    /// ComboBoxButtonTypeEditor and the WPFcontrol
    /// </summary>
    public class ComboBoxButtonControlWrapper : System.Windows.Forms.Control
    {
        private PmVideoCodecs videoCodecs;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vidCodecs"></param>
        public ComboBoxButtonControlWrapper(PmVideoCodecs vidCodecs)
        {
            // With null codecs the control stays empty, and videoCodecs stays null.
            if (vidCodecs == null)
                return;

            videoCodecs = vidCodecs;

            ElementHost elementHost = new ElementHost();
            elementHost.Dock = DockStyle.Fill;

            ComboBoxButtonControlModel controlModel = new ComboBoxButtonControlModel(vidCodecs);
            // Subscribing before the control is built means events raised while the WPF control is
            // set up are already handled.
            controlModel.CurrentCodecChanged += OnCurrentCodecChanged;
            controlModel.ConfigButtonClicked += OnConfigButtonClicked;

            ComboBoxButtonControl comboBoxButtonControl = new ComboBoxButtonControl(controlModel);
            // Takes the WPF control's minimum size and adds 4 to each side; for example, MinWidth
            // 200 gives a width of 204.
            this.MinimumSize = new System.Drawing.Size((int)comboBoxButtonControl.MinWidth + 4, (int)comboBoxButtonControl.MinHeight + 4);

            elementHost.Child = comboBoxButtonControl;
            Controls.Add(elementHost);
        }

        private void OnCurrentCodecChanged(object sender, string codecName, object codec)
        {
            // Payloads that are not a PmVideoCodec are ignored.
            PmVideoCodec pmVideoCodec = codec as PmVideoCodec;
            if (pmVideoCodec != null)
                pmVideoCodec.Select();
        }

        private void OnConfigButtonClicked(object sender, EventArgs e)
        {
            // SelectedVideoCodec scans the whole collection on each call, and it is read up to
            // three times here.
            if ((videoCodecs.SelectedVideoCodec != null) && (videoCodecs.SelectedVideoCodec.IsConfigDialogAvailable == true))
                videoCodecs.SelectedVideoCodec.OpenConfigDialog();
        }
    }
}
