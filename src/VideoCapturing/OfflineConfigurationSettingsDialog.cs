/*
 * Shows a user ID in a text box and keeps OK disabled while the trimmed text is empty. OK stores
 * the trimmed text and closes with DialogResult.OK, so the caller reads UserID after the dialog
 * closes. Cancel closes with DialogResult.Cancel and leaves UserID as the constructor received it.
 */
namespace torneTec.PlatformObjects.VideoCapturing
{
	public class OfflineConfigurationSettingsDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox m_UserIDEditBox;
		private System.Windows.Forms.Label m_UserIDStaticText;
		private System.Windows.Forms.Button m_OKButton;
		private System.Windows.Forms.Button m_CancelButton;
		private string m_UserID;


		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineConfigurationSettingsDialog));
			this.m_UserIDEditBox = new System.Windows.Forms.TextBox();
			this.m_UserIDStaticText = new System.Windows.Forms.Label();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			resources.ApplyResources(this.m_UserIDEditBox, "m_UserIDEditBox");
			this.m_UserIDEditBox.Name = "m_UserIDEditBox";
			this.m_UserIDEditBox.TextChanged += new System.EventHandler(this.UserIDEditBox_TextChanged);

			resources.ApplyResources(this.m_UserIDStaticText, "m_UserIDStaticText");
			this.m_UserIDStaticText.Name = "m_UserIDStaticText";

			resources.ApplyResources(this.m_OKButton, "m_OKButton");
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.OKButton_Click);

			// m_CancelButton

			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler(this.CancelButton_Click);

			// OfflineConfigurationSettingsDialog
			this.AcceptButton = this.m_OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_CancelButton;
			this.Controls.Add(m_UserIDEditBox);
            this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_UserIDStaticText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OfflineConfigurationSettingsDialog";

			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Creates a new OfflineConfigurationSettingsDialog instance
		/// </summary>
		public OfflineConfigurationSettingsDialog(string UserID)
		{
			this.InitializeComponent();
			this.m_UserID = UserID;
			this.m_UserIDEditBox.Text = this.m_UserID;
			// If the given ID is empty, assigning Text raises no TextChanged, so this explicit
			// call sets OK's initial enabled state.
			this.DeActivateOKButton();
		}

		/// <summary>
		/// UserID property
		/// </summary>
		public string UserID
		{
			get{ return m_UserID; }
		}

		private void DeActivateOKButton()
		{
			// Whitespace-only text counts as empty, so "   " keeps OK disabled.
			if (this.m_UserIDEditBox.Text.Trim() == "")
			{
				this.m_OKButton.Enabled = false;
			}
			else
			{
				this.m_OKButton.Enabled = true;
			}

		}

		private void UserIDEditBox_TextChanged(object sender, System.EventArgs e)
		{
			this.DeActivateOKButton();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// m_UserID changes only here, so UserID returns the constructor argument unless OK was
			// pressed.
			this.m_UserID = this.m_UserIDEditBox.Text.Trim();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

	}
}
