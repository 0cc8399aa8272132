// Stand-in for the host program: the event data of its tree grid control (DataGridTreeView). The real
// control library is not available here.
using System;
using System.ComponentModel;

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// Data of an event that concerns one node (AfterCheck).
    /// </summary>
    public class DataGridTreeViewNodeEventArgs : EventArgs
    {
        #region Members

        private readonly DataGridTreeViewNode m_Node;

        #endregion

        #region C'tors

        /// <summary>
        /// Creates the event data for <paramref name="node"/>.
        /// </summary>
        public DataGridTreeViewNodeEventArgs(DataGridTreeViewNode node)
        {
            m_Node = node;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The node the event concerns.
        /// </summary>
        public DataGridTreeViewNode Node
        {
            get { return m_Node; }
        }

        #endregion
    }

    /// <summary>
    /// Data of a cancelable event that concerns one node (BeforeCheck).
    /// </summary>
    public class DataGridTreeViewCancelEventArgs : CancelEventArgs
    {
        #region Members

        private readonly DataGridTreeViewNode m_Node;

        #endregion

        #region C'tors

        /// <summary>
        /// Creates the event data for <paramref name="node"/>, not cancelled.
        /// </summary>
        public DataGridTreeViewCancelEventArgs(DataGridTreeViewNode node)
        {
            m_Node = node;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The node the event concerns.
        /// </summary>
        public DataGridTreeViewNode Node
        {
            get { return m_Node; }
        }

        #endregion
    }
}
