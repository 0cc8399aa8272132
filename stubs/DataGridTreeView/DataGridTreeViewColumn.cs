// Stand-in for the host program: the tree column of its tree grid control (DataGridTreeView). The real
// control library is not available here.
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>
    /// The column that shows the tree: each node's text indented by its level, behind its expander,
    /// check box and image.
    /// </summary>
    public class DataGridTreeViewColumn : DataGridViewTextBoxColumn
    {
        #region C'tors

        /// <summary>
        /// Creates a tree column.
        /// </summary>
        public DataGridTreeViewColumn()
        {
            CellTemplate = new DataGridTreeViewCell();
        }

        #endregion
    }

    /// <summary>
    /// A cell of the tree column. It paints the tree part of its node; the tree handles the clicks.
    /// </summary>
    internal class DataGridTreeViewCell : DataGridViewTextBoxCell
    {
        #region Methods

        /// <summary>
        /// Paints background, border and selection as a text cell does, then the node's expander,
        /// check box, image and text.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            DataGridTreeView treeView = DataGridView as DataGridTreeView;
            DataGridTreeViewNode node = treeView == null ? null : treeView.GetNodeForRow(rowIndex);
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
            {
                return;
            }

            if (node.Nodes.Count > 0)
            {
                Rectangle glyph = treeView.GetExpanderBounds(node, cellBounds);
                using (Pen pen = new Pen(treeView.LineColor))
                {
                    graphics.FillRectangle(SystemBrushes.Window, glyph);
                    graphics.DrawRectangle(pen, glyph);
                    int middleY = glyph.Top + glyph.Height / 2;
                    int middleX = glyph.Left + glyph.Width / 2;
                    graphics.DrawLine(SystemPens.ControlText, glyph.Left + 2, middleY, glyph.Right - 2, middleY);
                    if (!node.IsExpanded)
                    {
                        graphics.DrawLine(SystemPens.ControlText, middleX, glyph.Top + 2, middleX, glyph.Bottom - 2);
                    }
                }
            }

            if (treeView.HasCheckBox(node))
            {
                ButtonState state = node.Checked ? ButtonState.Checked : ButtonState.Normal;
                if (!treeView.Enabled)
                {
                    state |= ButtonState.Inactive;
                }
                ControlPaint.DrawCheckBox(graphics, treeView.GetCheckBoxBounds(node, cellBounds), state);
            }

            Rectangle imageBounds = treeView.GetImageBounds(node, cellBounds);
            if (treeView.ImageList != null && node.ImageIndex >= 0 && node.ImageIndex < treeView.ImageList.Images.Count)
            {
                graphics.DrawImage(treeView.ImageList.Images[node.ImageIndex], imageBounds);
            }

            Rectangle textBounds = Rectangle.FromLTRB(imageBounds.Right + 2, cellBounds.Top, cellBounds.Right - 2, cellBounds.Bottom - 1);
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            Color textColor = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
            if (!treeView.Enabled)
            {
                textColor = SystemColors.GrayText;
            }
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, textBounds, textColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }

        #endregion
    }
}
