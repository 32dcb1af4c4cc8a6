/*
 * Label-edit event data extended with a column index, so a cell edit identifies its row (the base
 * Item) and its column.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal.Forms
{
    public class ListViewCellEditEventArgs : LabelEditEventArgs
    {
        protected int m_colIndex;

        public ListViewCellEditEventArgs(int rowIndex, int colIndex, string sLabel)
            : base(rowIndex, sLabel)
        {
            m_colIndex = colIndex;
        }

        public int RowIndex
        {
            get { return Item; }
        }

        public int ColumnIndex
        {
            get { return m_colIndex; }
        }
    }
}
