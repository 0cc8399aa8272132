/*
 * Lets the user enter a new user identifier for a camera, starting from the current one. The Flash
 * button is enabled only while the trimmed text differs from the stored id. Flash stores that
 * trimmed text and closes with OK. Cancel closes with Cancel and leaves the id unchanged. Callers
 * read the result through UserID.
 */
namespace torneTec.PlatformObjects.VideoCapturing
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Separate camera form for flashing camera devices offline with user identifiers.
    /// </summary>
    public class CameraFlashUserIdentifierDialog : Form
    {
        private IContainer components;
        private TextBox m_UserIDEditBox;
        private Label m_UserIDStaticText;
        private Button m_FlashButton;
        private Button m_CancelButton;
        /// <summary>
        /// Holds the id passed to the constructor until Flash is clicked, then the trimmed edit
        /// text.
        /// </summary>
        private string m_UserID;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraFlashUserIdentifierDialog));
            this.m_UserIDEditBox = new System.Windows.Forms.TextBox();
            this.m_UserIDStaticText = new System.Windows.Forms.Label();
            this.m_FlashButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_UserIDEditBox
            // 
            resources.ApplyResources(this.m_UserIDEditBox, "m_UserIDEditBox");
            this.m_UserIDEditBox.Name = "m_UserIDEditBox";
            this.m_UserIDEditBox.TextChanged += new System.EventHandler(this.UserIDEditBox_TextChanged);
            // 
            // m_UserIDStaticText
            // 
            resources.ApplyResources(this.m_UserIDStaticText, "m_UserIDStaticText");
            this.m_UserIDStaticText.Name = "m_UserIDStaticText";
            // 
            // m_FlashButton
            // 
            resources.ApplyResources(this.m_FlashButton, "m_FlashButton");
            this.m_FlashButton.Name = "m_FlashButton";
            this.m_FlashButton.UseVisualStyleBackColor = true;
            this.m_FlashButton.Click += new System.EventHandler(this.FlashButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.CancelButton_Click);

            this.AcceptButton = this.m_FlashButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.m_UserIDEditBox);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_FlashButton);
            this.Controls.Add(this.m_UserIDStaticText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CameraFlashUserIdentifierDialog";

            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor. Initializes the dialog.
        /// </summary>
        /// <param name="UserID">Current user id</param>
        public CameraFlashUserIdentifierDialog(string UserID)
        {
            InitializeComponent();
            // This must be set before the edit text is filled in, because the TextChanged handler
            // compares against it.
            m_UserID = UserID;
            m_UserIDEditBox.Text = m_UserID;
            this.DeActivateFlashButton();
        }

        /// <summary>
        /// The user id that should be flashed in offline-mode.
        /// </summary>
        public string UserID
        {
            get { return this.m_UserID; }
        }

        private void DeActivateFlashButton()
        {
            string editControlUserId = this.m_UserIDEditBox.Text.Trim();

            // The comparison uses trimmed text, so a stored "Cam1" and a typed "Cam1 " keep Flash
            // disabled.
            if (m_UserID == editControlUserId)
            {
                this.m_FlashButton.Enabled = false;
            }
            else
            {
                this.m_FlashButton.Enabled = true;
            }
        }

        private void UserIDEditBox_TextChanged(object sender, EventArgs e)
        {
            this.DeActivateFlashButton();
        }

        private void FlashButton_Click(object sender, EventArgs e)
        {
            // The text is trimmed the same way as in the comparison, so the stored id never has
            // leading or trailing spaces.
            this.m_UserID = this.m_UserIDEditBox.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
