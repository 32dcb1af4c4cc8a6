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
            sf.Trimming = StringTrimming.EllipsisCharacter;
            // The text is laid out in a box one line tall, which keeps it on one line; a NoWrap
            // layout would lose the ellipsis under Mono's GDI+.
            Rectangle line = new Rectangle(0, 0, ClientSize.Width, Font.Height);

            Brush brush = new SolidBrush(ForeColor);
            // Base painting is not called, so the text is drawn only by this override.
            e.Graphics.DrawString(Text, Font, brush, line, sf);
            brush.Dispose();
            sf.Dispose();
        }
    }
}
