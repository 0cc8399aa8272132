/*
 * Shows the camera choice as a tree grid with one root per vendor, each holding an
 * offline-configuration node and the vendor's available cameras, plus one group for reserved
 * cameras and a checkbox for automatic assignment. BuildTree fills the tree from a
 * PmCameraSelection and pre-checks the node that matches its current selection. WriteSelection
 * later pushes the user's choice back into that same selection, so BuildTree must run first. While
 * the tree is rebuilt, the check handlers are detached. The AfterCheck handler records the last
 * checked node so that turning automatic assignment off can bring that row back into view.
 */
using System;
using torneTec.Common.Types.DataGridTreeView;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using torneTec.PlatformObjects.Controls;
using torneTec.PlatformObjects.Controls.Resources;
using torneTec.PlatformObjects.Properties;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Provides the UI of the camera selection.
    /// </summary>
    public class CameraSelectionControl : System.Windows.Forms.UserControl
    {
        #region Members

        /// <summary>
        /// These vendor names double as image keys: BuildTree looks up a vendor's icon by
        /// vendor.Name, so a vendor named "IDS" gets the idslogo image and any name not listed here
        /// falls back to NAME_VENDOR_UNKNOWN.
        /// </summary>
        private const string NAME_VENDOR_TORNETEC = "torneTec";
        private const string NAME_VENDOR_IDS = "IDS";
        private const string NAME_VENDOR_DIRECTX = "DirectShow";
        private const string NAME_VENDOR_UNKNOWN = "Unknown";
        /// <summary>
        /// Fallback image key for camera rows when "Camera_Icon" or "Used_Camera_Icon" is not found
        /// in the image list.
        /// </summary>
        private const string NAME_CAMERA_UNKNOWN = "CameraUnknown";



        /// <summary>
        /// Selection given to the last BuildTree call; WriteSelection writes into it and returns
        /// false while it is still null.
        /// </summary>
        PmCameraSelection m_CameraSelection = null;
        private readonly string m_OfflineNodeText;

        /// <summary>
        /// Node whose check state last changed through user interaction; BuildTree clears it, and
        /// the automatic-assignment handler reselects it when manual mode is turned back on.
        /// </summary>
        DataGridTreeViewNode m_PreviousCheckedNode = null;

        private System.ComponentModel.IContainer components;
        private CheckBox m_AutomaticAssignmentCheckbox;
        private ImageList m_ImageList;
        private Button flashButton;
        private DataGridTreeView m_CameraSelectionTree;
        private DataGridTreeViewColumn cameraColumn;
        private DataGridViewTextBoxColumn BustypeColumn;
        private DataGridViewTextBoxColumn serialNumberColumn;

        #endregion

        #region C'tors

        /// <summary>
        /// CameraSelectionControl
        /// </summary>
        public CameraSelectionControl()
        {
            InitializeComponent();

            // InitializeComponent checks the automatic box before its CheckedChanged handler is
            // attached, so the handler has not run yet and the tree starts with the Window
            // background; BuildTree later syncs the appearance explicitly.
            m_CameraSelectionTree.BackgroundColor = SystemColors.Window;

            // Each image is stored under a string key that BuildTree resolves with IndexOfKey, so
            // renaming a key here needs the same change at every lookup.
            m_ImageList.Images.Add(NAME_VENDOR_TORNETEC, ControlResources.NodeIcon_Vendor_dSAPCE);
            m_ImageList.Images.Add(NAME_VENDOR_IDS, Resources.idslogo);
            m_ImageList.Images.Add(NAME_VENDOR_DIRECTX, Resources.DirectX);
            m_ImageList.Images.Add(NAME_VENDOR_UNKNOWN, ControlResources.NodeIcon_Vendor_Unknown);
            m_ImageList.Images.Add("Offline Configuration", ControlResources.NodeIcon_Interface_OfflineConfiguration);
            m_ImageList.Images.Add(NAME_CAMERA_UNKNOWN, ControlResources.NodeIcon_Controller);
            m_ImageList.Images.Add("Camera_Icon", Resources.CamIcon);
            m_ImageList.Images.Add("Used_Camera_Icon", Resources.UsedCamIcon);
            m_OfflineNodeText = Resources.IDS_OFFLINE_CONFIGURATION_NODE_TEXT;
        }

        #endregion

        #region Methods



        /// <summary>
        /// Builds the tree.
        /// </summary>
        public void BuildTree(PmCameraSelection cameraSelection)
        {
            // Detaching the check handlers keeps the Checked assignments made during the rebuild
            // from opening the offline dialog or overwriting m_PreviousCheckedNode. Because they
            // are reattached at the end, repeated calls leave exactly one subscription of each.
            m_CameraSelectionTree.AfterCheck -= CameraSelectionTree_AfterCheck;
            m_CameraSelectionTree.BeforeCheck -= CameraSelectionTree_BeforeCheck;

            m_CameraSelection = cameraSelection;

            m_CameraSelectionTree.Nodes.Clear();

            // The old nodes were just cleared, so a reference kept from the previous tree must not
            // survive into this one.
            m_PreviousCheckedNode = null;

            // Refreshes the vendor and camera collections before they are read into the tree.
            cameraSelection.UpdateCollections();

            PmSelectedCamera selectedCamera = (PmSelectedCamera)cameraSelection.SelectedCamera;

            // When the current selection is an offline configuration, only offline nodes are
            // matched against it and camera nodes are never pre-checked.
            bool addedConfig = false;
            if (selectedCamera.OfflineConfiguration != null)
            {
                addedConfig = true;
            }

            // This starts true under automatic assignment, so the fallback block near the end runs
            // only in manual mode when no node matched the selected camera.
            var alreadyIdentifed = cameraSelection.AutomaticAssignment;

            // Reserved cameras from all vendors are collected here and shown together in one group
            // after the vendor roots.
            List<PmCamera> reservedCameras = new List<PmCamera>();


            foreach (PmCameraVendor vendor in cameraSelection.Vendors)
            {
                // IndexOfKey returns -1 for a missing key; for example, a vendor named "Acme" gets
                // the Unknown vendor icon.
                int imageIndex = m_ImageList.Images.IndexOfKey(vendor.Name);
                if (imageIndex == -1)
                {
                    imageIndex = m_ImageList.Images.IndexOfKey(NAME_VENDOR_UNKNOWN);
                }

                DataGridTreeViewNode parentNode = m_CameraSelectionTree.Nodes.Add(vendor.ToString());
                parentNode.ImageIndex = imageIndex;
                // Vendor roots cannot be checked; their Tag holds the vendor so the fallback
                // search can find the root with Vendor.Equals.
                parentNode.ShowCheckBox = false;
                parentNode.Tag = vendor;

                imageIndex = m_ImageList.Images.IndexOfKey("Offline Configuration");
                // Every vendor's offline-configuration node is added first, ahead of any camera
                // row under that vendor.
                DataGridTreeViewNode offlineNode = parentNode.Nodes.Add(vendor.OfflineConfiguration.ToString());
                offlineNode.ImageIndex = imageIndex;
                offlineNode.ShowCheckBox = true;
                offlineNode.Tag = vendor.OfflineConfiguration;

                if (!cameraSelection.AutomaticAssignment)
                {
                    if (addedConfig)
                    {
                        // Is this node the one we have to check?
                        PmCameraOfflineConfiguration compareNode = (PmCameraOfflineConfiguration)selectedCamera.OfflineConfiguration;
                        // A match needs both the same vendor and equality with this particular
                        // vendor's offline configuration.
                        if (compareNode != null && compareNode.Vendor.Equals(vendor) && compareNode.Equals(vendor.OfflineConfiguration))
                        {
                            offlineNode.Checked = true;
                            parentNode.Expand();
                            alreadyIdentifed = true;
                        }
                    }
                }

                PmCameras cameras = (PmCameras)vendor.AvailableCameras;
                if (cameras != null)
                {
                    // Sorting the camera collection here sets the order in which camera rows are
                    // added.
                    cameras.Sort();
                }
                foreach (PmCamera camera in cameras)
                {
                    imageIndex = m_ImageList.Images.IndexOfKey("Camera_Icon");
                    if (imageIndex == -1)
                    {
                        imageIndex = m_ImageList.Images.IndexOfKey(NAME_CAMERA_UNKNOWN);
                    }

                    // Reserved cameras are neither added here nor compared with the selection;
                    // they appear later under the in-use group without checkboxes.
                    if (camera.IsReserved)
                    {
                        reservedCameras.Add(camera);
                        continue;
                    }

                    // The three values fill the camera, bus type and serial number columns in that
                    // order.
                    DataGridTreeViewNode child = parentNode.Nodes.Add(camera.ToString(), camera.BusTypeName, camera.SerialNumber);
                    child.ImageIndex = imageIndex;
                    child.ShowCheckBox = true;
                    child.Tag = camera;

                    // Camera nodes are compared only in manual mode and only when the selection is
                    // not an offline configuration.
                    if (!cameraSelection.AutomaticAssignment && !addedConfig)
                    {
                        PmCamera compareChild = (PmCamera)selectedCamera.Camera;
                        if (compareChild != null && compareChild.Vendor.Equals(vendor) && compareChild.Equals(camera))
                        {
                            child.Checked = true;
                            parentNode.Expand();
                            alreadyIdentifed = true;
                        }
                    }
                }

            }

            if (reservedCameras.Count > 0)
            {
                // The in-use group node gets no Tag, so WriteSelection and the flash button find
                // nothing to act on when it is the current row.
                DataGridTreeViewNode parentNode = m_CameraSelectionTree.Nodes.Add(Resources.IDS_CAMERAS_IN_USE);
                parentNode.ShowCheckBox = false;

                int imageIndex = m_ImageList.Images.IndexOfKey("Used_Camera_Icon");
                if (imageIndex == -1)
                {
                    imageIndex = m_ImageList.Images.IndexOfKey(NAME_CAMERA_UNKNOWN);
                }
                parentNode.ImageIndex = imageIndex;

                foreach (PmCamera reservedCam in reservedCameras)
                {
                    DataGridTreeViewNode child = parentNode.Nodes.Add(reservedCam.ToString(), reservedCam.BusTypeName, reservedCam.SerialNumber);
                    child.ImageIndex = imageIndex;
                    child.Tag = reservedCam;
                    child.ShowCheckBox = false;
                }
            }

            // The selected camera was not matched among the listed cameras, for example because it
            // is not connected now. The block finds its vendor root and shows the camera there
            // checked, in grey italics.
            if (selectedCamera.OfflineConfiguration == null && selectedCamera.Camera != null && !alreadyIdentifed)
            {
                PmCamera selectedCam = (PmCamera)selectedCamera.Camera;

                if (selectedCam != null)
                {
                    int vendorIndex = -1;
                    for (int i = 0; i < m_CameraSelectionTree.Nodes.Count; i++)
                    {
                        // Root nodes are compared by their tag; the in-use group node added above
                        // has no tag set, which the vendor's Equals takes as unequal.
                        if (selectedCam.Vendor.Equals(m_CameraSelectionTree.Nodes[i].Tag))
                        {
                            vendorIndex = i;
                            break;
                        }
                    }

                    // vendor found
                    if (vendorIndex > -1)
                    {
                        DataGridTreeViewNode vendorNode = m_CameraSelectionTree.Nodes[vendorIndex];

                        // Searches the vendor's children, which start with the offline node, by
                        // comparing each Tag with the selected camera.
                        int index = -1;
                        for (int i = 0; i < vendorNode.Nodes.Count; i++)
                        {
                            if (vendorNode.Nodes[i].Tag.Equals(selectedCam))
                            {
                                index = i;
                                break;
                            }
                        }

                        if (index > -1)
                        {
                            DataGridTreeViewNode childNode = vendorNode.Nodes[index];

                            childNode.ShowCheckBox = true;
                            childNode.Tag = selectedCam;

                            childNode.Checked = true;
                            childNode.ImageIndex = m_ImageList.Images.IndexOfKey("Camera_Icon");
                            MarkAsNotConnected(childNode);
                            childNode.Parent.Expand();
                        }
                        else
                        {
                            // camera not found
                            // tag is cam 
                            DataGridTreeViewNode childNode = vendorNode.Nodes.Add(selectedCam.Name, selectedCam.BusTypeName, selectedCam.SerialNumber);

                            childNode.ShowCheckBox = false;
                            childNode.Tag = selectedCam;

                            int imageIndex = m_ImageList.Images.IndexOfKey("Camera_Icon");
                            if (imageIndex == -1)
                            {
                                imageIndex = m_ImageList.Images.IndexOfKey(NAME_CAMERA_UNKNOWN);
                            }
                            childNode.ImageIndex = imageIndex;
                            MarkAsNotConnected(childNode);

                            childNode.ShowCheckBox = true;
                            childNode.Tag = selectedCam;
                            childNode.Checked = true;
                            MarkAsNotConnected(childNode);
                            childNode.Parent.Expand();
                        }
                    }
                }

            }

            // Setting Checked raises CheckedChanged only when the value actually changes, so the
            // explicit call below makes sure the tree's enabled state and colours always match the
            // checkbox.
            m_AutomaticAssignmentCheckbox.Checked = cameraSelection.AutomaticAssignment;
            AutomaticAssignmentCheckbox_CheckedChanged(null, null);

            // Handlers are reattached only after all programmatic checks are done.
            m_CameraSelectionTree.AfterCheck += new EventHandler<DataGridTreeViewNodeEventArgs>(CameraSelectionTree_AfterCheck);
            m_CameraSelectionTree.BeforeCheck += CameraSelectionTree_BeforeCheck;
        }

        /// <summary>
        /// Writes the selection.
        /// </summary>
        /// <returns></returns>
        public bool WriteSelection()
        {
            // Returns true only after something is written to m_CameraSelection. It returns false
            // before the first BuildTree, when nothing is checked in manual mode (after the error
            // box), or when the checked node's Tag is neither a camera nor an offline
            // configuration.
            bool retVal = false;

            if (m_CameraSelection != null)
            {
                if (m_AutomaticAssignmentCheckbox.Checked)
                {
                    m_CameraSelection.AutomaticAssignment = true;
                    retVal = true;
                }
                else
                {
                    // The tree is set to single-check mode in InitializeComponent, so this yields
                    // the one checked node or null.
                    DataGridTreeViewNode selectedNode = m_CameraSelectionTree.CheckedNode;

                    if (selectedNode != null)
                    {
                        if (selectedNode.Tag is PmCamera)
                        {
                            PmCamera camera = selectedNode.Tag as PmCamera;
                            // The chosen object is selected first, and only then is automatic
                            // assignment turned off on the selection.
                            camera.Select();
                            m_CameraSelection.AutomaticAssignment = false;
                            retVal = true;
                        }
                        else if (selectedNode.Tag is PmCameraOfflineConfiguration)
                        {
                            PmCameraOfflineConfiguration configuration = selectedNode.Tag as PmCameraOfflineConfiguration;
                            // The configuration is selected with the user identifier entered in
                            // the BeforeCheck dialog or the double-click dialog.
                            configuration.Select(configuration.UserIdentifier);
                            m_CameraSelection.AutomaticAssignment = false;
                            retVal = true;
                        }
                    }
                    else
                    {
                        string caption = Resources.IDS_CAMERA_SELECTION_ERROR_CAPTION;

                        string text = Resources.IDS_CAMERA_SELECTION_ERROR_TEXT;

                        // A hand icon is shown and retVal stays false.
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }

            return retVal;
        }

        private void CameraSelectionTree_SelectionChanged(object sender, EventArgs e)
        {
            DeActivateFlashButton();
        }

        /// <summary>
        /// Despite its name, this can also enable the button: only a current row whose Tag is a
        /// PmCamera that supports a user identifier enables it. Vendor, offline and group rows, and
        /// no row at all, disable it.
        /// </summary>
        void DeActivateFlashButton()
        {
            DataGridTreeViewNode activeNode = m_CameraSelectionTree.CurrentNode;
            if (activeNode == null)
            {
                flashButton.Enabled = false;
                return;
            }

            PmCamera cam = activeNode.Tag as PmCamera;

            if (cam == null)
            {
                flashButton.Enabled = false;
                return;
            }

            flashButton.Enabled = cam.UserIdentifierSupported;
        }

        /// <summary>
        /// Marks a row for a camera that is selected but not listed: italic text in the system
        /// grey.
        /// </summary>
        void MarkAsNotConnected(DataGridTreeViewNode Node)
        {
            // The node's own style may have no font, in which case the tree's font is the base.
            Font font = Node.DefaultCellStyle.Font;
            if (font == null)
            {
                font = m_CameraSelectionTree.Font;
            }

            // OR-ing in Italic keeps any existing style such as bold, and applying it twice has no
            // further effect.
            Node.DefaultCellStyle.Font = new Font(font, font.Style | FontStyle.Italic);
            Node.DefaultCellStyle.ForeColor = SystemColors.GrayText;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the m_AutomaticAssignmentCheckbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AutomaticAssignmentCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Automatic mode: the tree is collapsed, disabled and greyed, and the selection is
            // cleared, so no current row remains for the flash button.
            if (m_AutomaticAssignmentCheckbox.Checked)
            {
                m_CameraSelectionTree.CollapseAll();

                m_CameraSelectionTree.BackgroundColor = SystemColors.Control;
                m_CameraSelectionTree.Enabled = false;

                flashButton.Enabled = false;

                m_CameraSelectionTree.ClearSelection();

                // Each row's background is set as well as the grid's, so the rows match the
                // disabled look.
                for (int i = 0; i < m_CameraSelectionTree.RowCount; i++)
                {
                    m_CameraSelectionTree.GetNodeForRow(i).DefaultCellStyle.BackColor = SystemColors.Control;
                }
            }
            else
            {
                // Manual mode: everything is expanded so every camera row is visible and
                // selectable.
                m_CameraSelectionTree.Focus();
                m_CameraSelectionTree.Enabled = true;
                m_CameraSelectionTree.ExpandAll();

                m_CameraSelectionTree.BackgroundColor = SystemColors.Window;

                for (int i = 0; i < m_CameraSelectionTree.RowCount; i++)
                {
                    m_CameraSelectionTree.GetNodeForRow(i).DefaultCellStyle.BackColor = SystemColors.Window;
                }

                if (m_PreviousCheckedNode != null)
                {
                    // The recorded node is always a child row, because vendor and group roots have
                    // no checkbox, so Parent is a root to expand.
                    m_PreviousCheckedNode.Parent.Expand();
                    m_PreviousCheckedNode.Selected = true;
                    m_CameraSelectionTree.CurrentCell = m_PreviousCheckedNode.Cells[0];
                }

                // Syncs the flash button with the row just restored, or disables it when there is
                // none.
                DeActivateFlashButton();
            }
        }

        /// <summary>
        /// Handles the BeforeCheck event of the m_CameraSelectionTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridTreeViewCancelEventArgs"/> instance containing the event data.</param>
        void CameraSelectionTree_BeforeCheck(object sender, DataGridTreeViewCancelEventArgs e)
        {
            // Runs only when an unchecked offline node with an empty user identifier is about to
            // be checked. Cancelling the dialog cancels the check, so such a node can only become
            // checked once it has an identifier. Unchecking, or checking a node that already has
            // one, passes through.
            PmCameraOfflineConfiguration offlineConfiguration = e.Node.Tag as PmCameraOfflineConfiguration;
            if (
                offlineConfiguration != null
                    &&
                    !e.Node.Checked
                    &&
                    string.IsNullOrEmpty(offlineConfiguration.UserIdentifier)
                )
            {
                OfflineConfigurationSettingsDialog dialog = new OfflineConfigurationSettingsDialog(offlineConfiguration.UserIdentifier);

                if (DialogResult.OK == dialog.ShowDialog())
                {
                    offlineConfiguration.UserIdentifier = dialog.UserID;
                    // The row text is refreshed from ToString because the identifier has just
                    // changed.
                    e.Node.Cells[0].Value = offlineConfiguration.ToString();
                }
                else
                {
                    e.Cancel = true;
                }
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Handles the AfterCheck event of the m_CameraSelectionTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridTreeViewNodeEventArgs"/> instance containing the event data.</param>
        void CameraSelectionTree_AfterCheck(object sender, DataGridTreeViewNodeEventArgs e)
        {
            // Records the node whose check state just changed, whether it was checked or
            // unchecked.
            this.m_PreviousCheckedNode = e.Node;
        }


        /// <summary>
        /// Handles the CellContentDoubleClick event of the m_CameraSelectionTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void CameraSelectionTree_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header row in a DataGridView.
            if (e.RowIndex > -1)
            {
                DataGridTreeViewNode node = m_CameraSelectionTree.GetNodeForRow(e.RowIndex);
                // Only an already checked offline node reopens the dialog, and here it opens even
                // when an identifier is set; cancelling leaves the identifier and text unchanged.
                if (node.Checked)
                {
                    PmCameraOfflineConfiguration offlineConfiguration = node.Tag as PmCameraOfflineConfiguration;
                    if (offlineConfiguration != null)
                    {
                        OfflineConfigurationSettingsDialog dialog = new OfflineConfigurationSettingsDialog(offlineConfiguration.UserIdentifier);

                        DialogResult result = dialog.ShowDialog();

                        if (DialogResult.OK == result)
                        {
                            offlineConfiguration.UserIdentifier = dialog.UserID;
                            node.Cells[0].Value = offlineConfiguration.ToString();
                        }
                        dialog.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the flashButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FlashButton_Click(object sender, EventArgs e)
        {
            // Lets the user enter a new user identifier for the current camera; the entry is
            // trimmed and assigned only when it differs, for example "cam1 " becomes "cam1" and is
            // skipped if already "cam1".
            if (m_CameraSelectionTree.CurrentNode != null)
            {
                PmCamera camera = m_CameraSelectionTree.CurrentNode.Tag as PmCamera;

                if (camera != null && camera.UserIdentifierSupported)
                {
                    CameraFlashUserIdentifierDialog dialog = new CameraFlashUserIdentifierDialog(camera.UserIdentifier);

                    DialogResult result = dialog.ShowDialog();

                    if (DialogResult.OK == result)
                    {
                        string newUserIdentifier = dialog.UserID.Trim();

                        if (camera.UserIdentifier != newUserIdentifier)
                        {
                            camera.UserIdentifier = newUserIdentifier;
                            m_CameraSelectionTree.CurrentNode.Cells[0].Value = camera.ToString();
                        }
                    }
                    dialog.Dispose();

                    // Gives focus back to the tree after the modal dialog closes.
                    m_CameraSelectionTree.Select();
                }
            }
        }


        #endregion

        /// <summary>
        /// The components container owns the image list created with it, so disposing the container
        /// disposes the image list too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout code: automatic assignment starts checked, the tree allows one checked node, and
        /// the tree's check event handlers are first attached here before BuildTree detaches and
        /// reattaches them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSelectionControl));
            this.m_AutomaticAssignmentCheckbox = new System.Windows.Forms.CheckBox();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.flashButton = new System.Windows.Forms.Button();
            this.m_CameraSelectionTree = new DataGridTreeView();
            this.cameraColumn = new DataGridTreeViewColumn();
            this.BustypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_CameraSelectionTree)).BeginInit();
            this.SuspendLayout();
            // 
            // m_AutomaticAssignmentCheckbox
            // 
            resources.ApplyResources(this.m_AutomaticAssignmentCheckbox, "m_AutomaticAssignmentCheckbox");
            this.m_AutomaticAssignmentCheckbox.Checked = true;
            this.m_AutomaticAssignmentCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_AutomaticAssignmentCheckbox.Name = "m_AutomaticAssignmentCheckbox";
            this.m_AutomaticAssignmentCheckbox.UseVisualStyleBackColor = true;
            this.m_AutomaticAssignmentCheckbox.CheckedChanged += new System.EventHandler(this.AutomaticAssignmentCheckbox_CheckedChanged);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_ImageList, "m_ImageList");
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // flashButton
            // 
            resources.ApplyResources(this.flashButton, "flashButton");
            this.flashButton.Name = "flashButton";
            this.flashButton.UseVisualStyleBackColor = true;
            this.flashButton.Click += new System.EventHandler(this.FlashButton_Click);
            // 
            // m_CameraSelectionTree
            // 
            resources.ApplyResources(this.m_CameraSelectionTree, "m_CameraSelectionTree");
            this.m_CameraSelectionTree.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_CameraSelectionTree.CheckBoxes = true;
            this.m_CameraSelectionTree.CheckMode = DataGridTreeViewCheckMode.Single;
            this.m_CameraSelectionTree.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_CameraSelectionTree.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cameraColumn,
            this.BustypeColumn,
            this.serialNumberColumn});
            this.m_CameraSelectionTree.ImageList = this.m_ImageList;
            this.m_CameraSelectionTree.LineColor = System.Drawing.SystemColors.ControlDark;
            this.m_CameraSelectionTree.MultiSelect = false;
            this.m_CameraSelectionTree.Name = "m_CameraSelectionTree";
            this.m_CameraSelectionTree.ReadOnly = true;
            this.m_CameraSelectionTree.RootCustomCheckMode = DataGridTreeViewNodeCustomCheckMode.Default;
            this.m_CameraSelectionTree.RowHeadersVisible = false;
            this.m_CameraSelectionTree.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_CameraSelectionTree.StandardTab = true;
            this.m_CameraSelectionTree.AfterCheck += new System.EventHandler<DataGridTreeViewNodeEventArgs>(this.CameraSelectionTree_AfterCheck);
            this.m_CameraSelectionTree.BeforeCheck += new System.EventHandler<DataGridTreeViewCancelEventArgs>(this.CameraSelectionTree_BeforeCheck);
            this.m_CameraSelectionTree.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CameraSelectionTree_CellContentDoubleClick);
            this.m_CameraSelectionTree.SelectionChanged += new System.EventHandler(this.CameraSelectionTree_SelectionChanged);
            // 
            // cameraColumn
            // 
            resources.ApplyResources(this.cameraColumn, "cameraColumn");
            this.cameraColumn.Name = "cameraColumn";
            this.cameraColumn.ReadOnly = true;
            this.cameraColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // BustypeColumn
            // 
            this.BustypeColumn.FillWeight = 30F;
            resources.ApplyResources(this.BustypeColumn, "BustypeColumn");
            this.BustypeColumn.Name = "BustypeColumn";
            this.BustypeColumn.ReadOnly = true;
            this.BustypeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.BustypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // serialNumberColumn
            // 
            this.serialNumberColumn.FillWeight = 50F;
            resources.ApplyResources(this.serialNumberColumn, "serialNumberColumn");
            this.serialNumberColumn.Name = "serialNumberColumn";
            this.serialNumberColumn.ReadOnly = true;
            this.serialNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CameraSelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flashButton);
            this.Controls.Add(this.m_CameraSelectionTree);
            this.Controls.Add(this.m_AutomaticAssignmentCheckbox);
            this.Name = "CameraSelectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_CameraSelectionTree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
