// Stand-in for the host program: the check modes of its tree grid control (DataGridTreeView). The real
// control library is not available here; only the values the camera selection control uses exist.
namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// How many nodes of a tree can be checked at once.
    /// </summary>
    public enum DataGridTreeViewCheckMode
    {
        /// <summary>
        /// At most one node is checked: checking a node unchecks the one checked before.
        /// </summary>
        Single
    }

    /// <summary>
    /// How checking a node affects its parent and children.
    /// </summary>
    public enum DataGridTreeViewNodeCustomCheckMode
    {
        /// <summary>
        /// A node is checked on its own; parent and children are left as they are.
        /// </summary>
        Default
    }
}
