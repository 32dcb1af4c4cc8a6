using System.Diagnostics;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal
{
	public class DebugUtil
    {
        /// <summary>
        /// Verify returns the boolean result and if false, assert.
        /// </summary>
        /// <param name="b">The boolean condition</param>
        /// <returns>The boolean condition</returns>
        public static bool Verify(bool b)
        {
            // Returns the condition so a check can be made inline, for example inside an if
            // statement.
            Assert(b);
            return b;
        }

        /// <summary>
        /// Overloaded Verify with string message.
        /// </summary>
        /// <param name="b">The boolean condition</param>
        /// <param name="t">Message for assertion fail</param>
        /// <returns>The boolean condition</returns>
        public static bool Verify(bool b, string t)
        {
            Assert(b, t);
            return b;
        }

        /// <summary>
        /// Assert the boolean condition.
        /// </summary>
        /// <param name="condition">The boolean condition</param>
        public static void Assert(bool condition)
        {
            if(!condition)
            {
                // A failed condition only captures the caller's stack frame; nothing is reported
                // and execution continues.
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
            }
        }

        /// <summary>
        /// Overloaded Assert with string message.
        /// </summary>
        /// <param name="condition">The boolean condition</param>
        /// <param name="message">Message for assertion fail</param>
        public static void Assert(bool condition, string message)
        {
            if(!condition)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
            }
        }

        /// <summary>
        /// Overloaded Assert with string message and detail message.
        /// </summary>
        /// <param name="condition">The boolean condition</param>
        /// <param name="message">Message for assertion fail</param>
        /// <param name="detailMessage">A more detailed message</param>
        public static void Assert(bool condition, string message, string detailMessage)
        {
        }
    }
}
