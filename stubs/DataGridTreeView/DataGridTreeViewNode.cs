// Stand-in for the host program: a node of its tree grid control (DataGridTreeView). The real control
// library is not available here; only the members the camera selection control uses exist.
using System.Windows.Forms;

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// A node of a <see cref="DataGridTreeView"/>: one row of the grid, shown while all its parents are
    /// expanded, with its tree part (expander, check box, image, text) in the tree column.
    /// </summary>
    public class DataGridTreeViewNode : DataGridViewRow
    {
        #region Members

        private readonly DataGridTreeView m_TreeView;
        private readonly DataGridTreeViewNode m_Parent;
        private readonly DataGridTreeViewNodeCollection m_Nodes;
        private int m_ImageIndex = -1;
        private bool m_ShowCheckBox = true;
        private bool m_Checked;
        private bool m_Expanded;

        #endregion

        #region C'tors

        /// <summary>
        /// Creates a node of <paramref name="treeView"/> under <paramref name="parent"/> (null for a
        /// root node).
        /// </summary>
        internal DataGridTreeViewNode(DataGridTreeView treeView, DataGridTreeViewNode parent)
        {
            m_TreeView = treeView;
            m_Parent = parent;
            m_Nodes = new DataGridTreeViewNodeCollection(treeView, this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The child nodes.
        /// </summary>
        public DataGridTreeViewNodeCollection Nodes
        {
            get { return m_Nodes; }
        }

        /// <summary>
        /// The parent node, null for a root node.
        /// </summary>
        public DataGridTreeViewNode Parent
        {
            get { return m_Parent; }
        }

        /// <summary>
        /// Index of the node's image in the tree's ImageList; -1 for none.
        /// </summary>
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set
            {
                m_ImageIndex = value;
                InvalidateNode();
            }
        }

        /// <summary>
        /// Whether the node shows a check box (while the tree's CheckBoxes is on).
        /// </summary>
        public bool ShowCheckBox
        {
            get { return m_ShowCheckBox; }
            set
            {
                m_ShowCheckBox = value;
                InvalidateNode();
            }
        }

        /// <summary>
        /// Whether the node is checked. A change, from the user or from code, raises the tree's
        /// BeforeCheck, which may cancel it, and then AfterCheck; with CheckMode Single, checking the
        /// node unchecks the one checked before.
        /// </summary>
        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked != value)
                {
                    m_TreeView.ChangeCheck(this, value);
                }
            }
        }

        /// <summary>
        /// Depth of the node: 0 for a root node.
        /// </summary>
        internal int Level
        {
            get { return m_Parent == null ? 0 : m_Parent.Level + 1; }
        }

        /// <summary>
        /// Whether the child nodes are shown (while the node itself is).
        /// </summary>
        internal bool IsExpanded
        {
            get { return m_Expanded; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the child nodes.
        /// </summary>
        public void Expand()
        {
            m_Expanded = true;
            m_TreeView.UpdateRows();
        }

        /// <summary>
        /// Hides the child nodes.
        /// </summary>
        internal void Collapse()
        {
            m_Expanded = false;
            m_TreeView.UpdateRows();
        }

        /// <summary>
        /// Sets the expanded state without updating the rows (for ExpandAll and CollapseAll).
        /// </summary>
        internal void SetExpanded(bool expanded)
        {
            m_Expanded = expanded;
        }

        /// <summary>
        /// Sets the checked state without raising events (for the tree, which raises them).
        /// </summary>
        internal void SetChecked(bool isChecked)
        {
            m_Checked = isChecked;
            InvalidateNode();
        }

        /// <summary>
        /// Repaints the node's row while it is shown.
        /// </summary>
        private void InvalidateNode()
        {
            int rowIndex = m_TreeView.RowIndexOf(this);
            if (rowIndex >= 0)
            {
                m_TreeView.InvalidateRow(rowIndex);
            }
        }

        #endregion
    }
}
