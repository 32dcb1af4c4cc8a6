using System.Windows.Forms;

using Autodesk.AutoCAD.Internal;

namespace Autodesk.AutoCAD.Internal.Forms
{
    /// <summary>
    /// Column header that carries a per-column flag saying whether its sub-item cells may be edited
    /// in place.
    /// </summary>
    public class ExColumnHeader : ColumnHeader
    {
        protected object m_tag;
        protected bool  m_allowCellEdit;

        ///
        /// <summary>
        /// If true, the sub-items in the column can be edited.
        /// </summary>
        ///
        public bool AllowCellEdit
        {
            get
            {
                return m_allowCellEdit;
            }
            set
            {
                m_allowCellEdit = value;
            }
        }

        ///
        /// <summary>
        /// Gets the list view to which the ExColumnHeader belongs. The list view must be an ExListView.
        /// </summary>
        ///
        public virtual ExListView ListView
        {
            get
            {
                DebugUtil.Assert(base.ListView is ExListView);
                // Returns null when the owning list view is not an ExListView, since the assert
                // above has no effect at runtime.
                return base.ListView as ExListView;
            }
        }
    }
}
