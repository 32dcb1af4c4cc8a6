// A stand-in for the host CAD program's managed API, with only the members that src/ calls.
// The host itself is not rebuilt: help requests are written to standard output.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Runtime
{
    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker
        {
            get { return new DynamicLinker(); }
        }
    }

    public class DynamicLinker
    {
        /// <summary>
        /// The language id that the product runs in: the process's current UI culture.
        /// </summary>
        public int ProductLcid
        {
            get { return CultureInfo.CurrentUICulture.LCID; }
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static void InvokeHelp(string helpFile, string topic)
        {
            Console.WriteLine("InvokeHelp: file {0}, topic {1}", helpFile, topic);
        }

        public static void InvokeContextHelp(IntPtr owner, int id, string prefix, HelpEventArgs e)
        {
            Console.WriteLine("InvokeContextHelp: prefix {0}, id {1}", prefix, id);
        }
    }
}
