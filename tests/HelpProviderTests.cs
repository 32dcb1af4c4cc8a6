/*
 * Checks HelpProvider by focusing a registered TextBox, pressing F1 or raising a help request, and
 * capturing what the host's InvokeHelp and InvokeContextHelp print. The provider is set up with a
 * file, a topic and a four-character prefix. The tests cover removal, the mouse-down context case,
 * an object that is not a control, and prefix checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using HelpProvider = Autodesk.AutoCAD.Internal.Forms.HelpProvider;

public class HelpProviderTests : IDisposable
{
    private TextBox box_ = new TextBox();
    private Form form_;
    private HelpProvider provider_ = new HelpProvider { HelpFileName = "f.chm", HelpTopic = "t", HelpPrefix = "ABCD" };

    public HelpProviderTests()
    {
        form_ = Desktop.Show(box_);
        box_.Focus();
        Desktop.Pump();
    }

    public void Dispose()
    {
        form_.Dispose();
    }

    [Fact]
    public void F1OnARegisteredControlShowsTheTopicUntilItIsRemoved()
    {
        provider_.Add(box_, 7);
        Assert.Equal("InvokeHelp: file f.chm, topic t\n", Desktop.Output(() => Desktop.Input("key F1")));
        // An explicit topic takes the place of the HelpTopic property.
        Assert.Equal("InvokeHelp: file f.chm, topic other\n", Desktop.Output(() => provider_.InvokeHelp("other")));

        provider_.Remove(box_);
        // After Remove, F1 prints nothing.
        Assert.Equal("", Desktop.Output(() => Desktop.Input("key F1")));
    }

    [Fact]
    public void HelpWithAMouseButtonDownShowsWhatsThisHelpForTheControlsId()
    {
        provider_.Add(box_, 7);
        Point p = box_.PointToScreen(new Point(5, 5));
        // With the mouse button held down, F1 becomes context help keyed by the prefix and the
        // control's id.
        Desktop.Input("mousemove " + p.X + " " + p.Y + " mousedown 1");
        string shown = Desktop.Output(() => Desktop.Input("key F1"));
        Desktop.Input("mouseup 1");

        Assert.Equal("InvokeContextHelp: prefix ABCD, id 7\n", shown);
    }

    [Fact]
    public void AnyObjectWithAHelpRequestedEventIsHeardWhileAFormIsActive()
    {
        Widget widget = new Widget();
        provider_.Add(widget, 3);
        Assert.Equal("InvokeHelp: file f.chm, topic t\n", Desktop.Output(widget.RequestHelp));

        // Once the form is disposed, no form is active, and the widget's request prints nothing.
        form_.Dispose();
        Desktop.Pump();
        Assert.Equal("", Desktop.Output(widget.RequestHelp));
    }

    [Fact]
    public void AHelpPrefixMustHaveFourCharacters()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => provider_.HelpPrefix = "ABC");
        // The refused set leaves the previous prefix in place.
        Assert.Equal("ABCD", provider_.HelpPrefix);
    }

    public class Widget
    {
        public event HelpEventHandler HelpRequested;

        public void RequestHelp()
        {
            HelpRequested(this, new HelpEventArgs(Point.Empty));
        }
    }
}
