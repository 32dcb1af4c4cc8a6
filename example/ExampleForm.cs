/*
 * Builds one window that uses the library's controls and helpers together: an ExListView whose
 * second column can be edited in place, a LabelEllipsis given text too long for it, a button
 * registered with a HelpProvider, and a label filled from the type's resources. The constructor
 * creates each control and places it with fixed bounds inside a 420 by 300 client area, then adds
 * them all to the form at the end. Main runs the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Internal.Forms;
using HelpProvider = Autodesk.AutoCAD.Internal.Forms.HelpProvider;

namespace Example
{
    /// <summary>
    /// One form that uses each helper of the library as a caller would.
    /// </summary>
    public class ExampleForm : Form
    {
        private HelpProvider helpProvider_ = new HelpProvider();

        public ExampleForm()
        {
            Text = "Program example";
            ClientSize = new Size(420, 300);

            ExListView list = new ExListView();
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Bounds = new Rectangle(10, 10, 400, 130);
            list.Columns.Add(new ExColumnHeader { Text = "Layer", Width = 120 });
            // Only this column sets AllowCellEdit, so a double-click on a Layer cell opens no
            // editor, because BeginCellEdit returns early for a header that does not allow
            // editing.
            list.Columns.Add(new ExColumnHeader { Text = "Description (double-click to edit)", Width = 260, AllowCellEdit = true });
            list.Items.Add(new ListViewItem(new string[] { "Walls", "Outer walls" }));
            list.Items.Add(new ListViewItem(new string[] { "Doors", "Doors and frames" }));
            list.Items.Add(new ListViewItem(new string[] { "Notes", "Text notes" }));
            // IpeIsValidText runs this handler when the editor commits, and setting CancelEdit
            // makes it return false, so IpeUpdateText is not reached and the cell keeps its old
            // text.
            list.AfterCellEdit += delegate(object sender, ListViewCellEditEventArgs e)
            {
                // An empty description is refused, and the editor stays open.
                e.CancelEdit = e.Label.Length == 0;
            };

            LabelEllipsis ellipsis = new LabelEllipsis();
            ellipsis.Bounds = new Rectangle(10, 150, 200, 20);
            ellipsis.Text = "A long path that does not fit: C:/Projects/Building/Drawings/Ground floor plan";

            Button help = new Button();
            help.Text = "Help (F1)";
            help.Bounds = new Rectangle(10, 180, 120, 26);
            helpProvider_.HelpFileName = "example.chm";
            helpProvider_.HelpTopic = "example_topic";
            // The tests show that the prefix must have exactly four characters; a shorter one
            // throws ArgumentOutOfRangeException and the old prefix stays.
            helpProvider_.HelpPrefix = "EXMP";
            helpProvider_.Add(help, 101);

            Label locale = new Label();
            locale.Bounds = new Rectangle(10, 220, 400, 40);
            // GetString gives null for a missing key, which the concatenation turns into nothing,
            // but FormatByLocale throws ArgumentNullException when its format key is missing; the
            // number follows the product culture, so under de-DE 1.5 comes out as 1,5.
            locale.Text = ResourceUtil.GetString(typeof(ExampleForm), "Greeting") + Environment.NewLine +
                          ResourceUtil.FormatByLocale(typeof(ExampleForm), "Length", 1234.5);

            Controls.AddRange(new Control[] { list, ellipsis, help, locale });
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for features such as the clipboard and
        /// drag and drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }
}
