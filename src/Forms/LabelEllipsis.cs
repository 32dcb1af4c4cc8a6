using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal.Forms
{
    /// <summary>
    /// Label that draws its text on one line and ends it with an ellipsis when it does not fit the
    /// client area.
    /// </summary>
    public class LabelEllipsis : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            // A new brush and StringFormat are created on every paint and are not disposed.
            Brush brush = new SolidBrush(ForeColor);
            // Base painting is not called, so the text is drawn only by this override.
            e.Graphics.DrawString(Text, Font, brush, ClientRectangle, sf);
        }
    }
}
