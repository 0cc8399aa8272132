using torneTec.Common.Wizard;
using torneTec.Common.HelpAccess;
using torneTec.PlatformObjects.Properties;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Wizard Pane to select a camera for video image acquisition.
    /// </summary>
	public class CameraSelectionWizardPage : CameraSelectionControl, IWizardInhibitNextPage, IWizardPane, IHelpIDSupporter
	{
		/// <summary>
		/// The selection object that the tree is built from on entering the pane and that the
		/// selection is written back to.
		/// </summary>
		private PmCameraSelection m_CameraSelection;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="cameraSelection">The PmCameraSelection object whose properties should be configured using this dialog.</param>
        public CameraSelectionWizardPage(PmCameraSelection cameraSelection)
		{
			// Not checked for null. PaneEntered passes it straight to BuildTree.
			m_CameraSelection = cameraSelection;
		}

		/// <summary>
		/// Returns the caption of the wizard pane.
		/// </summary>
		/// <returns>A string containing the caption of the wizard pane.</returns>
		public override string ToString()
		{
			// The wizard uses ToString as the pane caption.
			return Resources.IDS_CAMERA_SELECTION_DIALOG_CAPTION;
		}


		#region IWizardInhibitNextPage Members

		/// <summary>
		/// Property implementation of IWizardInhibitNextPage interface. Checks whether a selection is set.
		/// </summary>
		public bool IsSwitchToNextPageAllowed
		{
			// Writing the selection is itself the check. Each query attempts the write, and a
			// false result keeps the wizard on this page.
			get { return WriteSelection(); }
		}

		#endregion

		#region IWizardPane Members
		/// <summary>
		/// Method implementation of IWizardPane interface. Initializes the pane when activated.
		/// </summary>
		public void PaneEntered()
		{
			// The tree is rebuilt on every entry, so returning to the page reflects the current
			// camera list.
			BuildTree(m_CameraSelection);
		}

		/// <summary>
		/// Method implementation of IWizardPane interface. Method called when the pane is left.
		/// </summary>
		public void PaneLeft()
		{ }

		/// <summary>
		/// Method implementation of IWizardPane interface. Method called when the wizard was cancelled.
		/// </summary>
		public void WizardCanceled()
		{ }

		/// <summary>
		/// Method implementation of IWizardPane interface. Method called when the wizard was finished.
		/// </summary>
		public void WizardFinished()
		{ }
		#endregion

		#region IHelpIDSupporter Members
		
		/// <summary>
		/// Returns the help ID of the camera selection wizard.
		/// </summary>
		public int HelpID
		{
			// Fixed help ID for this wizard page.
			get { return 11177; }
		}
		#endregion
	}
}
