/*
 * Shows a camera selection tree in a resizable tool window and returns OK only after the embedded
 * control accepts the edited selection. The constructor fills the control from the given
 * PmCameraSelection. OK asks the control to write the selection back and closes only when that
 * succeeds, while Cancel always closes. F1 requests that arrive as plain HelpEventArgs are
 * rewrapped in HelpIdEventArgs carrying the dialog's own help id, and ones already of that type
 * pass through unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using torneTec.PlatformObjects;

namespace torneTec.PlatformObjects.VideoCapturing
{
    public class CameraSelectionDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Button m_CancelButton;
        private Button m_OKButton;
        private CameraSelectionControl m_CameraSelectionControl;

        public CameraSelectionDialog(PmCameraSelection cameraSelection)
        {
            InitializeComponent();
            // Assigned after InitializeComponent so it replaces any Text that ApplyResources set
            // on the form.
            this.Text = Properties.Resources.IDS_CAMERA_SELECTION_DIALOG_CAPTION;
            // Must follow InitializeComponent, which creates the control.
            m_CameraSelectionControl.BuildTree(cameraSelection);
        }


        /// <summary>
        /// If WriteSelection returns false, the dialog stays open with DialogResult untouched, so
        /// the user can correct the input.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // check input and write selection, if OK
            if (m_CameraSelectionControl.WriteSelection())
            {
                // OK clicked and data is OK
                DialogResult = DialogResult.OK;
                Close();
            }
        }


        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel clicked
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            HelpEventArgs hArg = null;
            if (!(hevent is HelpIdEventArgs))
            {
                // not called by another control -> take own help id
                hArg = new HelpIdEventArgs(hevent.MousePos, 7137);
            }
            else
            {
                // called within this dialog -> take the data from the called control
                hArg = hevent;
            }
            // Marks the incoming event handled; base then raises HelpRequested with hArg, which
            // may be a different object.
            hevent.Handled = true;
            base.OnHelpRequested(hArg);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSelectionDialog));
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CameraSelectionControl = new torneTec.PlatformObjects.VideoCapturing.CameraSelectionControl();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // m_OKButton
            // 
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // m_CameraSelectionControl
            // 
            this.m_CameraSelectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CameraSelectionControl.Location = new System.Drawing.Point(12, 12);
            this.m_CameraSelectionControl.Name = "m_CameraSelectionControl";
            this.m_CameraSelectionControl.Size = new System.Drawing.Size(341, 294);
            this.m_CameraSelectionControl.TabIndex = 2;
            // 
            // CameraSelectionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_CameraSelectionControl);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CameraSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// internal class necessary to show help for the control of this dialog (by pressing F1)
    /// </summary>
    internal class HelpIdEventArgs : System.Windows.Forms.HelpEventArgs
    {
        private int m_HelpId;

        public HelpIdEventArgs(System.Drawing.Point mousePos, int helpId)
            : base(mousePos)
        {
            m_HelpId = helpId;
        }

        public int HelpId
        {
            get { return m_HelpId; }
            set { m_HelpId = value; }
        }
    }
}
