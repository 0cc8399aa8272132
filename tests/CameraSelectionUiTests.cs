/*
 * Tests the camera selection UI against a simulated camera device. Each test creates a platform
 * with TestPlatform and puts a control, wizard page or dialog over its camera selection. It finds
 * check boxes, buttons and the tree by control name and acts on them as a user would. It then
 * checks the tree's shape or the properties written back to the device. Any code that opens a
 * modal window is preceded by an expectation registered on ModalAnswers and followed by
 * AssertAllAnswered. Outline flattens the tree into indented text lines, so a whole tree can be
 * compared in one assertion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// The camera selection UI: the tree the control builds, writing the checked selection, the wizard
    /// page, the dialog the grid's editor opens, and the two user ID dialogs. Modal windows are answered
    /// by <see cref="ModalAnswers"/>, so no test waits for a person.
    /// </summary>
    public class CameraSelectionUiTests
    {
        /// <summary>
        /// Expected texts come from the resources of the assembly that holds
        /// VideoCapturingPlatform, so the assertions follow the resource strings and do not copy
        /// them as literals.
        /// </summary>
        private static readonly ResourceManager s_Resources =
            new ResourceManager("torneTec.PlatformObjects.Properties.Resources", typeof(VideoCapturingPlatform).Assembly);

        /// <summary>
        /// Text of the offline configuration node under each vendor; once a user ID is entered it
        /// becomes the prefix of the node text, as in the text followed by " (Cam1)".
        /// </summary>
        private static readonly string s_Offline = s_Resources.GetString("IDS_OFFLINE_CONFIGURATION_NODE_TEXT");

        #region BuildTree

        /// <summary>
        /// A fourth camera is added with an empty user ID and a stored manual selection of DS-0815
        /// turns automatic assignment off. Cameras under a vendor follow the offline node in text
        /// order, so "AA Vision 640" comes before "Left (TT Vision 1280)". The reserved 40112234
        /// appears only under the in-use root, without a check box.
        /// </summary>
        [Fact]
        public void BuildTree_ShowsVendorsWithOfflineNodeAndSortedCameras_ReservedInUse_StoredCameraChecked()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            device.Cameras.Add(new SimulatedCamera("TT-GIGE-0003", "40112235", "torneTec", "GigE", "AA Vision 640", "", true, false));
            StoreManualCamera(device, "DS-0815");

            DataGridTreeView tree = Tree(BuiltControl(platform));

            Assert.Equal(new[]
            {
                "torneTec",
                "  [ ] " + s_Offline,
                "  [ ] AA Vision 640 | GigE | 40112235",
                "  [ ] Left (TT Vision 1280) | GigE | 40112233",
                "DirectShow",
                "  [ ] " + s_Offline,
                "  [x] Generic USB Camera | USB | DS-0815",
                s_Resources.GetString("IDS_CAMERAS_IN_USE"),
                "  TT Vision 1280 | GigE | 40112234",
            }, Outline(tree.Nodes, ""));
            // The tree is enabled because the stored selection is manual; nine rows equal the nine
            // outline lines, so every root is expanded.
            Assert.True(tree.Enabled);
            Assert.Equal(9, tree.RowCount);
        }

        /// <summary>
        /// 40112234 is reserved in the sample device, yet as the stored choice it stays checkable
        /// under its vendor and is marked by an italic font.
        /// </summary>
        [Fact]
        public void BuildTree_StoredCameraNowReserved_IsStillShownCheckedUnderItsVendorInItalics()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            StoreManualCamera(TestPlatform.DeviceOf(platform), "40112234");

            DataGridTreeView tree = Tree(BuiltControl(platform));

            // CheckedNode is the one checked node in the tree; its third cell holds the serial
            // number, as in the outline.
            DataGridTreeViewNode node = tree.CheckedNode;
            Assert.Equal("torneTec", node.Parent.Cells[0].Value);
            Assert.Equal("40112234", node.Cells[2].Value);
            Assert.True(node.DefaultCellStyle.Font.Italic);
        }

        /// <summary>
        /// With the default stored automatic assignment the tree is disabled and collapsed: three
        /// rows are the two vendor roots and the in-use root, and nothing is checked.
        /// </summary>
        [Fact]
        public void BuildTree_UnderAutomaticAssignment_DisablesAndCollapsesTheTree()
        {
            CameraSelectionControl control = BuiltControl(TestPlatform.Create());
            DataGridTreeView tree = Tree(control);

            Assert.True(Find<CheckBox>(control, "m_AutomaticAssignmentCheckbox").Checked);
            Assert.False(tree.Enabled);
            Assert.Equal(3, tree.RowCount);
            Assert.Null(tree.CheckedNode);
        }

        #endregion

        #region Checking and WriteSelection

        [Fact]
        public void WriteSelection_CheckedCamera_IsStoredAsManualSelection()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            CameraSelectionControl control = ManualControl(platform);

            // Checking the node is all the user does; WriteSelection then turns it into device
            // properties.
            Node(Tree(control), "DirectShow", "Generic USB Camera").Checked = true;

            // DS-0815 supports no user ID, so an empty user ID is stored with vendor and serial
            // number.
            Assert.True(control.WriteSelection());
            AssertStored(platform, automatic: 0, offline: 0, vendor: "DirectShow", serial: "DS-0815", userId: "");
        }

        [Fact]
        public void WriteSelection_CheckedOfflineConfiguration_IsStoredWithTheUserIdAskedFor()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            CameraSelectionControl control = ManualControl(platform);
            DataGridTreeViewNode node = Node(Tree(control), "torneTec", s_Offline);

            // The expectation is registered before the check, because setting Checked opens the
            // user ID dialog modally and does not return until the dialog is answered.
            using (ModalAnswers answers = new ModalAnswers())
            {
                answers.Expect<OfflineConfigurationSettingsDialog>(dialog =>
                {
                    Find<TextBox>(dialog, "m_UserIDEditBox").Text = " Cam1 ";
                    Find<Button>(dialog, "m_OKButton").PerformClick();
                });
                node.Checked = true;
                answers.AssertAllAnswered();
            }

            Assert.True(node.Checked);
            // The entered " Cam1 " is trimmed before it is appended to the node text.
            Assert.Equal(s_Offline + " (Cam1)", node.Cells[0].Value);
            Assert.True(control.WriteSelection());
            // An offline configuration is stored with the offline flag 1, the vendor, an empty
            // serial number and the user ID taken from the dialog.
            AssertStored(platform, automatic: 0, offline: 1, vendor: "torneTec", serial: "", userId: "Cam1");
        }

        [Fact]
        public void WriteSelection_AutomaticBox_StoresAutomaticAssignment()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            StoreManualCamera(TestPlatform.DeviceOf(platform), "DS-0815");
            CameraSelectionControl control = BuiltControl(platform);

            // Only the automatic flag changes to 1; vendor and serial number from the earlier
            // manual selection stay stored.
            Find<CheckBox>(control, "m_AutomaticAssignmentCheckbox").Checked = true;

            Assert.True(control.WriteSelection());
            AssertStored(platform, automatic: 1, offline: 0, vendor: "DirectShow", serial: "DS-0815", userId: "");
        }

        [Fact]
        public void CancellingTheUserIdPrompt_LeavesTheOfflineConfigurationUnchecked()
        {
            CameraSelectionControl control = ManualControl(TestPlatform.Create(connect: false));
            DataGridTreeView tree = Tree(control);
            DataGridTreeViewNode node = Node(tree, "torneTec", s_Offline);

            using (ModalAnswers answers = new ModalAnswers())
            {
                // Cancel leaves the check undone and the node text without a user ID suffix.
                answers.Expect<OfflineConfigurationSettingsDialog>(dialog => Find<Button>(dialog, "m_CancelButton").PerformClick());
                node.Checked = true;
                answers.AssertAllAnswered();
            }

            Assert.Null(tree.CheckedNode);
            Assert.Equal(s_Offline, node.Cells[0].Value);
        }

        [Fact]
        public void CheckModeSingle_CheckingASecondCameraLeavesOnlyThatOneCheckedAndWritten()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            CameraSelectionControl control = ManualControl(platform);
            DataGridTreeView tree = Tree(control);

            // With single check mode, checking the DirectShow camera clears the check on the
            // torneTec camera.
            Node(tree, "torneTec", "Left (TT Vision 1280)").Checked = true;
            Node(tree, "DirectShow", "Generic USB Camera").Checked = true;

            // Outline shows "[x]" for each checked node, so exactly one such line proves that one
            // camera is checked.
            Assert.Single(Outline(tree.Nodes, ""), line => line.Contains("[x]"));
            Assert.True(control.WriteSelection());
            AssertStored(platform, automatic: 0, offline: 0, vendor: "DirectShow", serial: "DS-0815", userId: "");
        }

        #endregion

        #region Wizard page

        [Fact]
        public void WizardPage_AllowsTheNextPageOnlyOnceACameraIsChecked_ThenStoresIt()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            // The first page offered when the platform is added to an experiment is the camera
            // selection page; PaneEntered fills its tree.
            CameraSelectionWizardPage page = (CameraSelectionWizardPage)platform.ProvideWizardPages(WizardPurpose.AddPlatformToExperiment, 0)[0];
            page.PaneEntered();
            Find<CheckBox>(page, "m_AutomaticAssignmentCheckbox").Checked = false;

            using (ModalAnswers answers = new ModalAnswers())
            {
                string caption = null;
                // Asking for the next page with nothing checked shows an error message box and
                // returns false; the answer records its caption before closing it.
                answers.ExpectMessageBox(box => { caption = box.Text; box.Close(); });
                Assert.False(page.IsSwitchToNextPageAllowed);
                answers.AssertAllAnswered();
                Assert.Equal(s_Resources.GetString("IDS_CAMERA_SELECTION_ERROR_CAPTION"), caption);
            }

            Node(Tree(page), "torneTec", "Left (TT Vision 1280)").Checked = true;
            // Once a camera is checked, the same question returns true and also stores the camera
            // as the selected camera.
            Assert.True(page.IsSwitchToNextPageAllowed);
            Assert.Equal("40112233", platform.CameraSelectionInternal.SelectedCamera.Camera.SerialNumber);
        }

        #endregion

        #region Flash button

        /// <summary>
        /// On the default device the torneTec child 1 is "Left (TT Vision 1280)", which supports a
        /// user ID. The DirectShow child 1 is the USB camera, which supports none. Child 0 is an
        /// offline configuration node, so the last two cases give a disabled button.
        /// </summary>
        [Theory]
        [InlineData("torneTec", 1, true)]
        [InlineData("DirectShow", 1, false)]
        [InlineData("torneTec", 0, false)]
        public void FlashButton_IsEnabledOnlyOnACameraThatSupportsAUserId(string vendor, int child, bool expected)
        {
            CameraSelectionControl control = ManualControl(TestPlatform.Create(connect: false));
            DataGridTreeView tree = Tree(control);

            // Moving the current cell onto the node's row is what updates the flash button.
            tree.CurrentCell = Root(tree, vendor).Nodes[child].Cells[0];

            Assert.Equal(expected, Find<Button>(control, "flashButton").Enabled);
        }

        [Fact]
        public void FlashButton_FlashesTheEnteredUserIdToTheCurrentCamera()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            CameraSelectionControl control = ManualControl(platform);
            DataGridTreeView tree = Tree(control);
            DataGridTreeViewNode node = Node(tree, "torneTec", "Left (TT Vision 1280)");
            tree.CurrentCell = node.Cells[0];

            using (ModalAnswers answers = new ModalAnswers())
            {
                // The flash dialog gets "Right " and its flash button; the camera then keeps the
                // trimmed "Right", and the node text shows it before the model name.
                answers.Expect<CameraFlashUserIdentifierDialog>(dialog =>
                {
                    Find<TextBox>(dialog, "m_UserIDEditBox").Text = "Right ";
                    Find<Button>(dialog, "m_FlashButton").PerformClick();
                });
                Find<Button>(control, "flashButton").PerformClick();
                answers.AssertAllAnswered();
            }

            Assert.Equal("Right (TT Vision 1280)", node.Cells[0].Value);
            Assert.Equal("Right", TestPlatform.DeviceOf(platform).Cameras.Single(c => c.SerialNumber == "40112233").UserID);
        }

        #endregion

        #region Dialogs

        [Fact]
        public void CameraSelectionDialog_OpensFromTheEditorWithItsCaption_AndOkStoresTheCheckedCamera()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            PmCameraSelection selection = platform.CameraSelectionInternal;
            // The editor is the one declared for the CameraSelectionInternal property, obtained as
            // a property grid would obtain it.
            UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(platform)["CameraSelectionInternal"].GetEditor(typeof(UITypeEditor));
            string caption = null;

            object result;
            using (ModalAnswers answers = new ModalAnswers())
            {
                answers.Expect<CameraSelectionDialog>(dialog =>
                {
                    caption = dialog.Text;
                    Find<CheckBox>(dialog, "m_AutomaticAssignmentCheckbox").Checked = false;
                    Node(Tree(dialog), "DirectShow", "Generic USB Camera").Checked = true;
                    Find<Button>(dialog, "m_OKButton").PerformClick();
                });
                // EditValue blocks while the modal dialog is open; the timer of ModalAnswers
                // answers it meanwhile on the same thread's message loop.
                result = editor.EditValue(new GridContext(platform), null, selection);
                answers.AssertAllAnswered();
            }

            Assert.Equal(s_Resources.GetString("IDS_CAMERA_SELECTION_DIALOG_CAPTION"), caption);
            // The editor hands back the same selection object and writes the checked camera to the
            // device.
            Assert.Same(selection, result);
            AssertStored(platform, automatic: 0, offline: 0, vendor: "DirectShow", serial: "DS-0815", userId: "");
        }

        /// <summary>
        /// OK depends on the trimmed text. An initial empty ID gives false, an initial "Cam1" gives
        /// true, typing "   " gives false, and typing " Cam2 " gives true.
        /// </summary>
        [Theory]
        [InlineData("", null, false)]
        [InlineData("Cam1", null, true)]
        [InlineData("Cam1", "   ", false)]
        [InlineData("", " Cam2 ", true)]
        public void OfflineUserIdDialog_OkIsEnabledOnlyForNonBlankText(string userId, string typed, bool expected)
        {
            using (OfflineConfigurationSettingsDialog dialog = new OfflineConfigurationSettingsDialog(userId))
            {
                if (typed != null)
                {
                    Find<TextBox>(dialog, "m_UserIDEditBox").Text = typed;
                }

                Assert.Equal(expected, Find<Button>(dialog, "m_OKButton").Enabled);
            }
        }

        [Fact]
        public void OfflineUserIdDialog_OkGivesTheTrimmedText()
        {
            using (OfflineConfigurationSettingsDialog dialog = new OfflineConfigurationSettingsDialog(""))
            using (ModalAnswers answers = new ModalAnswers())
            {
                answers.Expect<OfflineConfigurationSettingsDialog>(d =>
                {
                    Find<TextBox>(d, "m_UserIDEditBox").Text = "  Cam1 ";
                    Find<Button>(d, "m_OKButton").PerformClick();
                });

                // Showing the dialog itself runs the message loop, so the registered answer runs
                // while ShowDialog waits; UserID gives "  Cam1 " trimmed to "Cam1".
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("Cam1", dialog.UserID);
            }
        }

        /// <summary>
        /// The flash button is enabled only when the trimmed text differs from the current ID
        /// "Left". " Left " trims to "Left" and gives false, while "Right" gives true.
        /// </summary>
        [Theory]
        [InlineData("Left", false)]
        [InlineData(" Left ", false)]
        [InlineData("Right", true)]
        public void FlashUserIdDialog_FlashIsEnabledOnlyForANewId_AndCancelKeepsTheOldOne(string typed, bool expected)
        {
            using (CameraFlashUserIdentifierDialog dialog = new CameraFlashUserIdentifierDialog("Left"))
            using (ModalAnswers answers = new ModalAnswers())
            {
                // The answer records the real state; starting from the opposite of the expected
                // value makes an answer that never ran fail the test.
                bool enabled = !expected;
                answers.Expect<CameraFlashUserIdentifierDialog>(d =>
                {
                    Find<TextBox>(d, "m_UserIDEditBox").Text = typed;
                    enabled = Find<Button>(d, "m_FlashButton").Enabled;
                    Find<Button>(d, "m_CancelButton").PerformClick();
                });

                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Equal(expected, enabled);
                // Cancel keeps the ID the dialog was opened with.
                Assert.Equal("Left", dialog.UserID);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Stores a manual selection of the sample camera with <paramref name="serial"/> in the device.
        /// </summary>
        private static void StoreManualCamera(SimulatedCameraDevice device, string serial)
        {
            // Single requires the serial number to match exactly one camera of the device.
            SimulatedCamera camera = device.Cameras.Single(c => c.SerialNumber == serial);
            // Automatic assignment 0 marks the stored selection as manual; the other properties
            // describe the chosen camera.
            device.SetPropertyValue("Camera_AutomaticAssignment", 0);
            device.SetPropertyValue("Camera_VendorName", camera.VendorName);
            device.SetPropertyValue("Camera_BusTypeName", camera.BusTypeName);
            device.SetPropertyValue("Camera_ModelName", camera.ModelName);
            device.SetPropertyValue("Camera_SerialNumber", camera.SerialNumber);
            device.SetPropertyValue("Camera_DeviceID", camera.DeviceID);
        }

        private static void AssertStored(VideoCapturingPlatform platform, int automatic, int offline, string vendor, string serial, string userId)
        {
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            // GetPropertyValue delivers through an out parameter; the wrapper makes it usable in
            // Select.
            Func<string, object> value = name => { object v; device.GetPropertyValue(name, out v); return v; };
            // The five stored values are compared in this fixed order; both flags are compared as
            // ints.
            Assert.Equal(new object[] { automatic, offline, vendor, serial, userId },
                new[] { "Camera_AutomaticAssignment", "Camera_OfflineConfiguration", "Camera_VendorName", "Camera_SerialNumber", "Camera_UserID" }.Select(value));
        }

        private static CameraSelectionControl BuiltControl(VideoCapturingPlatform platform)
        {
            CameraSelectionControl control = new CameraSelectionControl();
            // BuildTree fills the control from the platform's camera selection and the selection
            // stored in the device.
            control.BuildTree(platform.CameraSelectionInternal);
            return control;
        }

        /// <summary>
        /// A control built on the platform, switched to manual selection as the user does.
        /// </summary>
        private static CameraSelectionControl ManualControl(VideoCapturingPlatform platform)
        {
            CameraSelectionControl control = BuiltControl(platform);
            // Unchecking the box enables and expands the tree, as the tests that check nodes need.
            Find<CheckBox>(control, "m_AutomaticAssignmentCheckbox").Checked = false;
            return control;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all nested controls; Single fails when the name is absent or
            // occurs more than once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static DataGridTreeView Tree(Control parent)
        {
            return Find<DataGridTreeView>(parent, "m_CameraSelectionTree");
        }

        private static DataGridTreeViewNode Root(DataGridTreeView tree, string text)
        {
            // A root is matched by the text of its first cell, which must be unique among roots.
            return Enumerable.Range(0, tree.Nodes.Count).Select(i => tree.Nodes[i]).Single(n => (string)n.Cells[0].Value == text);
        }

        private static DataGridTreeViewNode Node(DataGridTreeView tree, string vendor, string text)
        {
            DataGridTreeViewNode root = Root(tree, vendor);
            // Children of the vendor root are matched by the text of their first cell, such as a
            // camera's display text or the offline node text.
            return Enumerable.Range(0, root.Nodes.Count).Select(i => root.Nodes[i]).Single(n => (string)n.Cells[0].Value == text);
        }

        /// <summary>
        /// One line per node: indentation by level, check box state where shown, and the cell texts.
        /// </summary>
        private static List<string> Outline(DataGridTreeViewNodeCollection nodes, string indent)
        {
            List<string> lines = new List<string>();
            for (int i = 0; i < nodes.Count; i++)
            {
                DataGridTreeViewNode node = nodes[i];
                // Roots and in-use cameras show no check box and get no marker.
                string box = node.ShowCheckBox ? (node.Checked ? "[x] " : "[ ] ") : "";
                // Null cell values are skipped, so a root with only its text in the first cell
                // yields just that text.
                lines.Add(indent + box + string.Join(" | ", node.Cells.Cast<DataGridViewCell>().Select(c => c.Value).Where(v => v != null)));
                // Children follow their parent, indented two more spaces per level, in the order
                // of the node collections.
                lines.AddRange(Outline(node.Nodes, indent + "  "));
            }
            return lines;
        }

        /// <summary>
        /// The context a property grid hands to an editor: the selected objects.
        /// </summary>
        private sealed class GridContext : ITypeDescriptorContext
        {
            private readonly object[] m_Instance;

            public GridContext(object selected)
            {
                m_Instance = new[] { selected };
            }

            /// <summary>
            /// Instance gives an array that holds the single selected object, not the object
            /// itself.
            /// </summary>
            public object Instance { get { return m_Instance; } }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            /// <summary>
            /// Returning true lets the editor go on with the change.
            /// </summary>
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return null; }
        }

        /// <summary>
        /// Answers the modal windows that code under test opens: each expected window, once shown, is
        /// handed to its answer (posted, so that a window the answer opens in turn is answered too). A
        /// window still open after some seconds without an answer is closed, so that no test hangs.
        /// </summary>
        private sealed class ModalAnswers : IDisposable
        {
            /// <summary>
            /// At a 50 ms interval, 200 ticks are ten seconds counted from construction, after
            /// which an unexpected modal window is closed.
            /// </summary>
            private const int GIVE_UP_TICKS = 200;

            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
            /// keeps dispatching its ticks while ShowDialog blocks.
            /// </summary>
            private readonly Timer m_Timer = new Timer { Interval = 50 };
            /// <summary>
            /// Pairs of a window test and its answer, in the order registered; each pair is used
            /// once and then removed.
            /// </summary>
            private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> m_Expected = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
            /// <summary>
            /// Forms already handed to an answer; they stay visible until the posted answer runs,
            /// and this set keeps them from being matched again.
            /// </summary>
            private readonly HashSet<Form> m_Answered = new HashSet<Form>();
            /// <summary>
            /// Type name and caption of each modal window closed for want of an answer.
            /// </summary>
            private readonly List<string> m_Unexpected = new List<string>();
            private int m_Ticks;

            public ModalAnswers()
            {
                m_Timer.Tick += Timer_Tick;
                m_Timer.Start();
            }

            public void Expect<T>(Action<T> answer) where T : Form
            {
                // The test "f is T" also matches forms derived from T.
                m_Expected.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => answer((T)f)));
            }

            /// <summary>
            /// Expects a message box; Mono's Windows Forms shows it as a form of its own.
            /// </summary>
            public void ExpectMessageBox(Action<Form> answer)
            {
                // The message box is matched by the name of that form type, since no type of its
                // own can be named here.
                m_Expected.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", answer));
            }

            public void AssertAllAnswered()
            {
                // Unexpected windows are reported first; an empty expectation list then proves
                // every answer was handed out.
                Assert.Empty(m_Unexpected);
                Assert.Empty(m_Expected);
            }

            private void Timer_Tick(object sender, EventArgs e)
            {
                m_Ticks++;
                // Only visible forms not yet answered are looked at; the list is copied because
                // closing or answering changes the open forms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !m_Answered.Contains(f)).ToList())
                {
                    // The first registered expectation that matches wins, so two expectations for
                    // one type are consumed in order.
                    int index = m_Expected.FindIndex(expected => expected.Key(form));
                    if (index >= 0)
                    {
                        Action<Form> answer = m_Expected[index].Value;
                        m_Expected.RemoveAt(index);
                        m_Answered.Add(form);
                        // The answer is posted instead of called, so this tick returns first and
                        // the timer keeps ticking for any window the answer opens.
                        form.BeginInvoke(answer, form);
                    }
                    else if (m_Ticks > GIVE_UP_TICKS && form.Modal)
                    {
                        m_Unexpected.Add(form.GetType().Name + ": " + form.Text);
                        form.Close();
                    }
                }
            }

            public void Dispose()
            {
                // Disposing only stops the timer; unanswered expectations are reported by
                // AssertAllAnswered, not here.
                m_Timer.Dispose();
            }
        }

        #endregion
    }
}
