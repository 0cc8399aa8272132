// Stand-in for the host program: the tree grid control of its control library (DataGridTreeView). The
// real control library is not available here; this working control has only the members the camera
// selection control uses. Each shown node is a row of the grid; the rows of collapsed nodes' children
// are taken out of the grid, so row indexes and RowCount count the shown rows only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// A grid whose rows are the nodes of a tree, with the tree drawn in the first column
    /// (a <see cref="DataGridTreeViewColumn"/>) and optional check boxes.
    /// </summary>
    public class DataGridTreeView : DataGridView
    {
        #region Members

        /// <summary>
        /// Width of one indentation level and of the expander's place.
        /// </summary>
        private const int INDENT = 16;

        private readonly DataGridTreeViewNodeCollection m_Nodes;
        private bool m_CheckBoxes;
        private DataGridTreeViewCheckMode m_CheckMode = DataGridTreeViewCheckMode.Single;
        private DataGridTreeViewNodeCustomCheckMode m_RootCustomCheckMode = DataGridTreeViewNodeCustomCheckMode.Default;
        private ImageList m_ImageList;
        private Color m_LineColor = SystemColors.ControlDark;

        #endregion

        #region Events

        /// <summary>
        /// Raised before a node's check state changes; setting Cancel keeps the state.
        /// </summary>
        public event EventHandler<DataGridTreeViewCancelEventArgs> BeforeCheck;

        /// <summary>
        /// Raised after a node's check state has changed.
        /// </summary>
        public event EventHandler<DataGridTreeViewNodeEventArgs> AfterCheck;

        #endregion

        #region C'tors

        /// <summary>
        /// Creates an empty tree. Rows come from nodes only, so the user can neither add nor delete rows.
        /// </summary>
        public DataGridTreeView()
        {
            m_Nodes = new DataGridTreeViewNodeCollection(this, null);
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The root nodes.
        /// </summary>
        public DataGridTreeViewNodeCollection Nodes
        {
            get { return m_Nodes; }
        }

        /// <summary>
        /// The first checked node in tree order, or null.
        /// </summary>
        public DataGridTreeViewNode CheckedNode
        {
            get
            {
                foreach (DataGridTreeViewNode node in AllNodes(m_Nodes))
                {
                    if (node.Checked)
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The node of the current row, or null.
        /// </summary>
        public DataGridTreeViewNode CurrentNode
        {
            get
            {
                DataGridViewCell cell = CurrentCell;
                return cell == null || cell.RowIndex < 0 ? null : GetNodeForRow(cell.RowIndex);
            }
        }

        /// <summary>
        /// Whether nodes whose ShowCheckBox is on show a check box.
        /// </summary>
        public bool CheckBoxes
        {
            get { return m_CheckBoxes; }
            set
            {
                m_CheckBoxes = value;
                Invalidate();
            }
        }

        /// <summary>
        /// How many nodes can be checked at once.
        /// </summary>
        public DataGridTreeViewCheckMode CheckMode
        {
            get { return m_CheckMode; }
            set { m_CheckMode = value; }
        }

        /// <summary>
        /// How checking a root node affects its children.
        /// </summary>
        public DataGridTreeViewNodeCustomCheckMode RootCustomCheckMode
        {
            get { return m_RootCustomCheckMode; }
            set { m_RootCustomCheckMode = value; }
        }

        /// <summary>
        /// The images the nodes' ImageIndex refers to.
        /// </summary>
        public ImageList ImageList
        {
            get { return m_ImageList; }
            set
            {
                m_ImageList = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Colour of the expander boxes.
        /// </summary>
        public Color LineColor
        {
            get { return m_LineColor; }
            set
            {
                m_LineColor = value;
                Invalidate();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The node shown in row <paramref name="rowIndex"/>.
        /// </summary>
        public DataGridTreeViewNode GetNodeForRow(int rowIndex)
        {
            return Rows[rowIndex] as DataGridTreeViewNode;
        }

        /// <summary>
        /// Collapses every node, so that only the root nodes are shown.
        /// </summary>
        public void CollapseAll()
        {
            SetAllExpanded(false);
        }

        /// <summary>
        /// Expands every node, so that all nodes are shown.
        /// </summary>
        public void ExpandAll()
        {
            SetAllExpanded(true);
        }

        private void SetAllExpanded(bool expanded)
        {
            foreach (DataGridTreeViewNode node in AllNodes(m_Nodes))
            {
                node.SetExpanded(expanded);
            }
            UpdateRows();
        }

        /// <summary>
        /// Raises BeforeCheck.
        /// </summary>
        protected virtual void OnBeforeCheck(DataGridTreeViewCancelEventArgs e)
        {
            EventHandler<DataGridTreeViewCancelEventArgs> handler = BeforeCheck;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises AfterCheck.
        /// </summary>
        protected virtual void OnAfterCheck(DataGridTreeViewNodeEventArgs e)
        {
            EventHandler<DataGridTreeViewNodeEventArgs> handler = AfterCheck;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Changes the check state of <paramref name="node"/> unless BeforeCheck cancels it. With
        /// CheckMode Single, checking a node first unchecks every other node (without events: the
        /// change the user made is the one node's). AfterCheck follows.
        /// </summary>
        internal void ChangeCheck(DataGridTreeViewNode node, bool isChecked)
        {
            DataGridTreeViewCancelEventArgs before = new DataGridTreeViewCancelEventArgs(node);
            OnBeforeCheck(before);
            if (before.Cancel)
            {
                return;
            }

            if (isChecked && m_CheckMode == DataGridTreeViewCheckMode.Single)
            {
                foreach (DataGridTreeViewNode other in AllNodes(m_Nodes))
                {
                    if (other != node && other.Checked)
                    {
                        other.SetChecked(false);
                    }
                }
            }
            node.SetChecked(isChecked);
            OnAfterCheck(new DataGridTreeViewNodeEventArgs(node));
        }

        /// <summary>
        /// Makes the grid's rows the shown nodes in tree order: the root nodes and the children of
        /// expanded shown nodes. Rows of nodes no longer shown are taken out; rows kept keep their
        /// order, so the missing ones are put in at their places.
        /// </summary>
        internal void UpdateRows()
        {
            List<DataGridTreeViewNode> shown = new List<DataGridTreeViewNode>();
            AddShownNodes(m_Nodes, shown);
            HashSet<DataGridViewRow> shownSet = new HashSet<DataGridViewRow>(shown);

            for (int i = Rows.Count - 1; i >= 0; i--)
            {
                if (!shownSet.Contains(Rows[i]))
                {
                    Rows.RemoveAt(i);
                }
            }
            for (int i = 0; i < shown.Count; i++)
            {
                if (i >= Rows.Count || Rows[i] != shown[i])
                {
                    Rows.Insert(i, shown[i]);
                }
            }
        }

        private static void AddShownNodes(DataGridTreeViewNodeCollection nodes, List<DataGridTreeViewNode> shown)
        {
            foreach (DataGridTreeViewNode node in nodes.Items)
            {
                shown.Add(node);
                if (node.IsExpanded)
                {
                    AddShownNodes(node.Nodes, shown);
                }
            }
        }

        /// <summary>
        /// All nodes of <paramref name="nodes"/> and below, in tree order.
        /// </summary>
        private static IEnumerable<DataGridTreeViewNode> AllNodes(DataGridTreeViewNodeCollection nodes)
        {
            foreach (DataGridTreeViewNode node in nodes.Items)
            {
                yield return node;
                foreach (DataGridTreeViewNode child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Index of the row that shows <paramref name="node"/>, or -1 while it is not shown.
        /// </summary>
        internal int RowIndexOf(DataGridTreeViewNode node)
        {
            return Rows.IndexOf(node);
        }

        /// <summary>
        /// Whether <paramref name="node"/> shows a check box.
        /// </summary>
        internal bool HasCheckBox(DataGridTreeViewNode node)
        {
            return m_CheckBoxes && node.ShowCheckBox;
        }

        /// <summary>
        /// Bounds of the expander of <paramref name="node"/> in a tree cell with <paramref name="cellBounds"/>.
        /// </summary>
        internal Rectangle GetExpanderBounds(DataGridTreeViewNode node, Rectangle cellBounds)
        {
            int left = cellBounds.Left + 2 + node.Level * INDENT;
            return new Rectangle(left + 3, cellBounds.Top + (cellBounds.Height - 9) / 2, 8, 8);
        }

        /// <summary>
        /// Bounds of the check box of <paramref name="node"/>; empty, just behind the expander, when it
        /// shows none.
        /// </summary>
        internal Rectangle GetCheckBoxBounds(DataGridTreeViewNode node, Rectangle cellBounds)
        {
            int left = cellBounds.Left + 2 + (node.Level + 1) * INDENT;
            int width = HasCheckBox(node) ? 13 : 0;
            return new Rectangle(left, cellBounds.Top + (cellBounds.Height - 13) / 2, width, width == 0 ? 0 : 13);
        }

        /// <summary>
        /// Bounds of the image of <paramref name="node"/>, behind its check box.
        /// </summary>
        internal Rectangle GetImageBounds(DataGridTreeViewNode node, Rectangle cellBounds)
        {
            Rectangle checkBox = GetCheckBoxBounds(node, cellBounds);
            int left = checkBox.Right + (checkBox.Width == 0 ? 0 : 3);
            Size size = m_ImageList == null ? Size.Empty : m_ImageList.ImageSize;
            return new Rectangle(left, cellBounds.Top + (cellBounds.Height - size.Height) / 2, size.Width, size.Height);
        }

        /// <summary>
        /// A press on a node's expander expands or collapses it; a press on its check box checks or
        /// unchecks it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex >= 0 &&
                Columns[hit.ColumnIndex] is DataGridTreeViewColumn)
            {
                DataGridTreeViewNode node = GetNodeForRow(hit.RowIndex);
                Rectangle cellBounds = GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false);
                Rectangle expander = GetExpanderBounds(node, cellBounds);
                expander.Inflate(3, 3);
                if (node.Nodes.Count > 0 && expander.Contains(e.Location))
                {
                    if (node.IsExpanded)
                    {
                        node.Collapse();
                    }
                    else
                    {
                        node.Expand();
                    }
                    return;
                }
                base.OnMouseDown(e);
                if (HasCheckBox(node) && GetCheckBoxBounds(node, cellBounds).Contains(e.Location))
                {
                    node.Checked = !node.Checked;
                }
                return;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Space checks or unchecks the current node.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            DataGridTreeViewNode node = CurrentNode;
            if (e.KeyCode == Keys.Space && node != null && HasCheckBox(node))
            {
                node.Checked = !node.Checked;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        #endregion
    }
}
