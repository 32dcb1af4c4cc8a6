using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal.Forms
{
/// <summary>
/// A help provider for controls.
///
/// Currently the features are :
///
/// 1. F1 on a registered control shows the help topic.
/// 2. WHATSTHIS id resolution is based on a 4-character PREFIX and the control's help id.
/// 3. The mouse button state is checked: when no mouse button is pressed, the help topic
///    is shown; otherwise the WHATSTHIS help is shown.
///
/// </summary>
///
    public class HelpProvider
    {
        // the following three buttons should be provided by the wrapper into the AutoCAD application
        public const int HIDOK = 65537;
        public const int HIDCANCEL = 65538;
        public const int HIDHELP = 65539;

        /// <summary>
        /// Map of a control to its help topic id for the current assigned prefix.
        /// </summary>
        private Dictionary<object, int> mControlHelpMap = new Dictionary<object, int>();

        private string topic = "";
        private string prefix;
        private string helpFileName;

        /// <summary>
        /// This method attached an event handler to the control, if necessary.
        /// Currently, help events include F1-Help and ContextSensitiveHelp
        /// (controls by the WhatsThis AutoCAD command)
        /// </summary>
        /// <param name="comp"></param>
        public void Add(object comp, int id)
        {
            // Windows Forms controls are hooked directly; any other object is hooked through
            // reflection only if it exposes a HelpRequested event.
            System.Windows.Forms.Control c = comp as System.Windows.Forms.Control;
            if (c != null)
            {
                // Managed types
                c.HelpRequested += new HelpEventHandler(this.ctrl_HelpRequested);
            }
            else
            {
                // Unmanaged types
                System.Reflection.EventInfo e = comp.GetType().GetEvent("HelpRequested");
                if (e != null)
                {
                    e.AddEventHandler(comp, new HelpEventHandler(ctrl_HelpRequested));
                }
            }

            // Dictionary.Add throws if the same object is added twice, so call Remove before
            // registering a control again.
            mControlHelpMap.Add(comp, id);
        }

        /// <summary>
        /// Removes the control from the help map.
        /// </summary>
        /// <param name="comp"></param>
        public void Remove(object comp)
        {
            // The HelpRequested handler is detached as well, so adding the control again does not
            // attach a second one.
            System.Windows.Forms.Control c = comp as System.Windows.Forms.Control;
            if (c != null)
            {
                c.HelpRequested -= new HelpEventHandler(this.ctrl_HelpRequested);
            }
            else
            {
                System.Reflection.EventInfo e = comp.GetType().GetEvent("HelpRequested");
                if (e != null)
                {
                    e.RemoveEventHandler(comp, new HelpEventHandler(ctrl_HelpRequested));
                }
            }
            mControlHelpMap.Remove(comp);
        }

        /// <summary>
        /// The help event is raised by control.
        /// </summary>
        /// <param name="sender">The standard sender object.</param>
        /// <param name="hlpevent"></param>
        private void ctrl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Events from objects that are not registered are ignored.
            if (mControlHelpMap.ContainsKey(sender))
            {
                // Help is shown only while a form is active, because the context help call needs
                // its window handle.
                if (Form.ActiveForm != null)
                {
                    // If mouse button state is zero, then F1 was pressed.
                    if (Control.MouseButtons == MouseButtons.None)
                    {
                        // We should not get to here unless we've got a valid HelpTopic.
                        DebugUtil.Assert(HelpTopic.Length != 0);

                        // F1 shows the single topic set for this provider, not a per-control
                        // topic.
                        InvokeHelp();
                    }
                    // Otherwise, show WhatsThisHelp
                    else
                    {
                        // What's-this help is resolved from the control's registered id together
                        // with the 4-character prefix.
                        Autodesk.AutoCAD.ApplicationServices.Application.InvokeContextHelp(Form.ActiveForm.Handle, mControlHelpMap[sender],
                                             HelpPrefix, hlpevent);
                        // Marking the event handled here stops the default help processing; the F1
                        // path leaves it unhandled.
                        hlpevent.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Displays the Help file specific to the HTML tag this class was initialized
        /// to represent.
        /// </summary>
        public void InvokeHelp()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(HelpFileName,topic);
        }

		/// <summary>
        /// Displays the Help file with the topic specified.
        /// </summary>
        /// <param name="topicToDisplay">The topic to display</param>
        public void InvokeHelp(string topicToDisplay)
        {
            Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(HelpFileName, topicToDisplay);
        }

/// <summary>
/// The help topic that is shown.
/// </summary>
        public string HelpTopic
        {
            get
            {
                return topic;
            }

            set
            {
                topic = value;
            }
        }

        /// <summary>
        /// The prefix of the help topic id as appeared in the .h file.
        /// </summary>
        public string HelpPrefix
        {
            get
            {
                return prefix;
            }

            set
            {
                // Throws on a prefix that is not exactly 4 characters, and throws
                // NullReferenceException on null.
                if (value.Length != 4)
                {
                    throw new ArgumentOutOfRangeException();
                }
                prefix = value;
            }
        }

        /// <summary>
        /// The name of the compiled help file in chm format.
        /// </summary>
        public string HelpFileName
        {
            get
            {
                return helpFileName;
            }

            set
            {
                helpFileName = value;
            }
        }
    }
}
