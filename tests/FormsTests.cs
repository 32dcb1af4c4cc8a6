/*
 * Drives LabelEllipsis and ExListView through real drawing and real input, and checks what a user
 * would see. The label test draws the control into a bitmap and looks for dark pixels. The list
 * view tests build a two-row list with one editable column beside a button and show it with
 * Desktop.Show. They double-click cells through xdotool, type and press keys, then check the
 * editor, the cell text and the AfterCellEdit arguments collected in edits_. Each test gets a new
 * class instance with its own form, and Dispose closes that form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal.Forms;
using Xunit;

public class LabelEllipsisTests
{
    [Fact]
    public void TextThatDoesNotFitEndsInAnEllipsisOnOneLine()
    {
        LabelEllipsis label = new LabelEllipsis { Size = new Size(120, 60), Text = new string('W', 40) };
        using (Bitmap bitmap = new Bitmap(120, 60))
        {
            label.DrawToBitmap(bitmap, new Rectangle(0, 0, 120, 60));
            int line = label.Font.Height;
            // end is the rightmost x with any dark pixel within the first text line; Last throws
            // if that line has no ink at all.
            int end = Enumerable.Range(0, 120).Last(x => Inked(bitmap, x, 0, line));

            // With no ink below one font height, the 40 W's stayed on a single line instead of
            // wrapping into the 60-pixel height.
            Assert.DoesNotContain(Enumerable.Range(0, 120), x => Inked(bitmap, x, line, 60));
            // The line ends in low dots, not in a letter cut off at the edge.
            Assert.False(Inked(bitmap, end, 0, line / 2));
        }
    }

    private static bool Inked(Bitmap bitmap, int x, int top, int bottom)
    {
        // A pixel counts as ink when its brightness is below one half; Range(top, bottom - top)
        // covers rows top through bottom - 1.
        return Enumerable.Range(top, bottom - top).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5f);
    }
}

public class ExListViewTests : IDisposable
{
    private ExListView list_ = new ExListView { View = View.Details, Bounds = new Rectangle(0, 0, 300, 100) };
    private Button button_ = new Button { Bounds = new Rectangle(0, 110, 100, 30) };
    private List<ListViewCellEditEventArgs> edits_ = new List<ListViewCellEditEventArgs>();
    private Form form_;

    public ExListViewTests()
    {
        list_.Columns.Add(new ExColumnHeader { Text = "Name", Width = 100 });
        list_.Columns.Add(new ExColumnHeader { Text = "Value", Width = 150, AllowCellEdit = true });
        list_.Items.Add(new ListViewItem(new string[] { "a", "1" }));
        list_.Items.Add(new ListViewItem(new string[] { "b", "Straße" }));
        // Every argument is recorded, including a refused one, because this handler runs before
        // any later handler sets CancelEdit.
        list_.AfterCellEdit += (sender, e) => edits_.Add(e);
        form_ = Desktop.Show(list_, button_);
    }

    public void Dispose()
    {
        form_.Dispose();
    }

    private InPlaceEditControl DoubleClick(int row, int column)
    {
        Rectangle cell = list_.Items[row].SubItems[column].Bounds;
        // Sub-item bounds are client coordinates, and xdotool needs screen ones; aiming 10 pixels
        // in and halfway down lands the hit test on that cell.
        Click(list_.PointToScreen(new Point(cell.X + 10, cell.Y + cell.Height / 2)), 2);
        // Null means no editor took focus, and that is how a column without editing is detected.
        return form_.ActiveControl as InPlaceEditControl;
    }

    private static void Click(Point screen, int count)
    {
        // Two clicks 50 ms apart arrive as one mouse down with Clicks equal to 2, which is what
        // ExListView.OnMouseDown treats as a double-click.
        Desktop.Input("mousemove " + screen.X + " " + screen.Y + " click --repeat " + count + " --delay 50 1");
    }

    private static bool ShowsSelectedText(Control control)
    {
        using (Bitmap screen = new Bitmap(control.Width, control.Height))
        {
            using (Graphics graphics = Graphics.FromImage(screen))
                graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, screen.Size);
            // Scans the middle row of on-screen pixels for the highlight colour, so the selection
            // must actually be painted, not just set.
            return Enumerable.Range(0, screen.Width).Any(x => screen.GetPixel(x, screen.Height / 2).ToArgb() == SystemColors.Highlight.ToArgb());
        }
    }

    private string Cell(int row, int column)
    {
        return list_.Items[row].SubItems[column].Text;
    }

    [Fact]
    public void EnterOrAClickOutsideCommitsChangedTextAndRaisesTheEvent()
    {
        InPlaceEditControl editor = DoubleClick(1, 1);
        // The editor opens with the whole cell text selected, so typing replaces it.
        Assert.Equal("Straße", editor.SelectedText);
        Assert.True(ShowsSelectedText(editor));
        Desktop.Input("type Strasse");
        Desktop.Input("key Return");

        Assert.False(editor.Visible);
        Assert.True(list_.Focused);
        Assert.Equal("Strasse", Cell(1, 1));
        ListViewCellEditEventArgs e = Assert.Single(edits_);
        Assert.Equal(new object[] { 1, 1, "Strasse" }, new object[] { e.RowIndex, e.ColumnIndex, e.Label });

        DoubleClick(0, 1);
        Desktop.Input("type 2");
        // Clicking the button takes focus from the editor, and that commits the text just as Enter
        // does.
        Click(button_.PointToScreen(new Point(5, 5)), 1);
        Assert.False(editor.Visible);
        Assert.Equal("2", Cell(0, 1));
        Assert.Equal(2, edits_.Count);
    }

    [Fact]
    public void AColumnWithoutAllowCellEditOpensNoEditor()
    {
        Assert.Null(DoubleClick(1, 0));
    }

    [Fact]
    public void ACancellingHandlerRefusesTheTextAndKeepsTheEditorOpen()
    {
        list_.AfterCellEdit += (sender, e) => e.CancelEdit = true;
        InPlaceEditControl editor = DoubleClick(0, 1);
        Desktop.Input("type 2");
        Desktop.Input("key Return");

        // The refused text stays in the open editor, selected, and the cell keeps its old value.
        Assert.True(editor.Visible);
        Assert.Equal("2", editor.SelectedText);
        Assert.Equal("1", Cell(0, 1));
        Assert.Single(edits_);
    }

    [Fact]
    public void EscapeLostFocusOrUnchangedTextRaiseNoEvent()
    {
        InPlaceEditControl editor = DoubleClick(0, 1);
        Desktop.Input("type 2");
        Desktop.Input("key Escape");
        Assert.False(editor.Visible);

        DoubleClick(0, 1);
        Desktop.Input("type 2");
        button_.Focus();
        Desktop.Pump();
        Assert.False(editor.Visible);

        DoubleClick(0, 1);
        // Return on unchanged text closes the editor without raising AfterCellEdit.
        Desktop.Input("key Return");
        Assert.False(editor.Visible);
        Assert.Equal("1", Cell(0, 1));
        Assert.Empty(edits_);
    }

    [Fact]
    public void WhileEditingTheWheelIsSwallowedAndLineBreaksAreDropped()
    {
        InPlaceEditControl editor = DoubleClick(0, 1);
        // 0x020A is WM_MOUSEWHEEL; a true result from PreFilterMessage means the message is not
        // dispatched, so the list cannot scroll under the open editor.
        Message wheel = Message.Create(editor.Handle, 0x020A, IntPtr.Zero, IntPtr.Zero);
        Assert.True(editor.PreFilterMessage(ref wheel));

        // Setting Text strips the line breaks, so the cell stays on one line.
        editor.Text = "x\r\ny";
        Assert.Equal("xy", editor.Text);
    }
}
