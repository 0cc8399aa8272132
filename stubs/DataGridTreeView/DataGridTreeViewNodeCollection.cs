// Stand-in for the host program: the node list of its tree grid control (DataGridTreeView). The real
// control library is not available here; only the members the camera selection control uses exist.
using System.Collections.Generic;

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// The child nodes of a node, or the root nodes of a tree. Adding or removing nodes updates the
    /// rows the tree shows.
    /// </summary>
    public class DataGridTreeViewNodeCollection
    {
        #region Members

        private readonly DataGridTreeView m_TreeView;
        private readonly DataGridTreeViewNode m_Owner;
        private readonly List<DataGridTreeViewNode> m_Nodes = new List<DataGridTreeViewNode>();

        #endregion

        #region C'tors

        /// <summary>
        /// Creates the node list of <paramref name="owner"/> in <paramref name="treeView"/>; a null
        /// owner makes it the list of root nodes.
        /// </summary>
        internal DataGridTreeViewNodeCollection(DataGridTreeView treeView, DataGridTreeViewNode owner)
        {
            m_TreeView = treeView;
            m_Owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of nodes in the list.
        /// </summary>
        public int Count
        {
            get { return m_Nodes.Count; }
        }

        /// <summary>
        /// The node at <paramref name="index"/>.
        /// </summary>
        public DataGridTreeViewNode this[int index]
        {
            get { return m_Nodes[index]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a node at the end of the list, with one cell value per column, starting with the text
        /// of the tree column. The node starts collapsed; it is shown when its parent is expanded.
        /// </summary>
        public DataGridTreeViewNode Add(params object[] cellValues)
        {
            DataGridTreeViewNode node = new DataGridTreeViewNode(m_TreeView, m_Owner);
            node.CreateCells(m_TreeView, cellValues);
            m_Nodes.Add(node);
            m_TreeView.UpdateRows();
            return node;
        }

        /// <summary>
        /// Removes all nodes of the list, and with them their rows.
        /// </summary>
        public void Clear()
        {
            m_Nodes.Clear();
            m_TreeView.UpdateRows();
        }

        /// <summary>
        /// The nodes of the list, in order.
        /// </summary>
        internal IEnumerable<DataGridTreeViewNode> Items
        {
            get { return m_Nodes; }
        }

        #endregion
    }
}
