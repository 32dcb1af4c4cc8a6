using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal.Forms
{
    /// <summary>
    /// List view whose sub-item cells can be edited in place, in the columns that are
    /// ExColumnHeaders with AllowCellEdit set.
    /// </summary>
    public class ExListView : ListView, IInPlaceEditUpdater
    {
        private InPlaceEditControl editControl_;
        private int editRow_;
        private int editColumn_;

        /// <summary>
        /// Raised when edited cell text is committed; setting CancelEdit refuses the text.
        /// </summary>
        public event EventHandler<ListViewCellEditEventArgs> AfterCellEdit;

        public ExListView()
        {
            editControl_ = new InPlaceEditControl(this);
            Control host = this;
            // Mono draws the items in an inner control that lies above the list view's own
            // children, so there the editor goes into that control, and the list view takes the
            // focus back when the editor hides.
            FieldInfo items = typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic);
            if (items != null)
            {
                host = (Control)items.GetValue(this);
                editControl_.VisibleChanged += delegate
                {
                    if (!editControl_.Visible)
                        Focus();
                };
            }
            host.Controls.Add(editControl_);
        }

        /// <summary>
        /// Opens the editor over a cell, if its column allows cell editing.
        /// </summary>
        public void BeginCellEdit(int row, int column)
        {
            ExColumnHeader header = Columns[column] as ExColumnHeader;
            if (header == null || !header.AllowCellEdit)
                return;

            editRow_ = row;
            editColumn_ = column;
            ListViewItem.ListViewSubItem cell = Items[row].SubItems[column];
            // The first sub-item's bounds may span the whole row, so the column's width is used.
            Rectangle rect = cell.Bounds;
            rect.Width = header.Width;
            editControl_.BeginEdit(rect, cell.Text);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A double-click reaches a list view as a mouse down with two clicks.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                ListViewHitTestInfo hit = HitTest(e.Location);
                if (hit.Item != null && hit.SubItem != null)
                    BeginCellEdit(hit.Item.Index, hit.Item.SubItems.IndexOf(hit.SubItem));
            }
        }

        public bool IpeIsValidText(InPlaceEditControl edit, string text)
        {
            ListViewCellEditEventArgs e = new ListViewCellEditEventArgs(editRow_, editColumn_, text);
            if (AfterCellEdit != null)
                AfterCellEdit(this, e);
            return !e.CancelEdit;
        }

        public void IpeUpdateText(InPlaceEditControl edit, string text)
        {
            Items[editRow_].SubItems[editColumn_].Text = text;
        }
    }
}
