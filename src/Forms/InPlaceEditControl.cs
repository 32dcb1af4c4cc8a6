/*
 * A one-line text editor laid over a cell. BeginEdit places, shows and focuses it. While it is
 * visible it filters messages for the whole application, so that a mouse press outside its bounds
 * commits the edit. Enter commits, while Escape or losing focus cancels. StopEdit asks the
 * IInPlaceEditUpdater to validate and apply changed text; when the text is rejected, the editor
 * stays open with the text selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Internal.Forms
{
    /// <summary>
    /// Implemented by the owner of the editor; StopEdit calls IpeIsValidText first and calls
    /// IpeUpdateText only when that returns true.
    /// </summary>
    public interface IInPlaceEditUpdater
    {
        bool IpeIsValidText(InPlaceEditControl edit, string text);
        void IpeUpdateText(InPlaceEditControl edit, string text);
    }

    public class InPlaceEditControl : TextBox, IMessageFilter
    {
        private IInPlaceEditUpdater updater_;
        private string originalText_;
        /// <summary>
        /// Records whether this instance is registered as a message filter, so it is added and
        /// removed only once however often visibility toggles.
        /// </summary>
        private bool messageFilterActive_;

        public InPlaceEditControl(IInPlaceEditUpdater updater)
        {
            updater_ = updater;
            // With Multiline and AcceptsReturn, Enter reaches OnKeyDown instead of triggering a
            // form's accept button.
            AcceptsReturn = true;
            Multiline = true;
            messageFilterActive_ = false;

            Hide();
        }

        public string OriginalText
        {
            get
            {
                return originalText_;
            }
            set
            {
                originalText_ = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                if (!messageFilterActive_)
                {
                    // The filter is registered only while the editor is shown and is removed when
                    // it hides.
                    System.Windows.Forms.Application.AddMessageFilter(this);
                    messageFilterActive_ = true;
                }
            }
            else
            {
                if (messageFilterActive_)
                {
                    System.Windows.Forms.Application.RemoveMessageFilter(this);
                    messageFilterActive_ = false;
                }
            }

            base.OnVisibleChanged(e);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Returning true consumes the wheel message application-wide, so nothing scrolls while
            // an edit is open.
            if (m.Msg == 0x020A)
            {
                // WM_MOUSEWHEEL
                return true;
            }

            else if ((m.Msg == 0x0201) ||    // WM_LBUTTONDOWN
                     (m.Msg == 0x0204) ||    // WM_RBUTTONDOWN
                     (m.Msg == 0x0207) ||    // WM_MBUTTONDOWN
                     (m.Msg == 0x020B) ||    // WM_XBUTTONDOWN
                     (m.Msg == 0x00A1) ||    // WM_NCLBUTTONDOWN
                     (m.Msg == 0x00A4) ||    // WM_NCRBUTTONDOWN
                     (m.Msg == 0x00A7) ||    // WM_NCMBUTTONDOWN
                     (m.Msg == 0x00AB))      // WM_NCXBUTTONDOWN
            {
                // MousePosition is in screen coordinates; converting it lets the press be tested
                // against 0..Width and 0..Height, e.g. a 100x20 editor treats client point (120,
                // 5) as outside because X >= 100.
                Point mousepos = PointToClient(Control.MousePosition);

                if ((mousepos.X < 0) || (mousepos.Y < 0) ||
                    (mousepos.X >= Bounds.Width) || (mousepos.Y >= Bounds.Height))
                {
                    // A rejected commit swallows the press, so the editor keeps focus with its
                    // text selected.
                    if (!StopEdit(true))
                        return true;
                }
            }

            return false;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                StopEdit(false);
                e.Handled = true;
                return;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Swallowing the carriage-return character keeps Enter from inserting a line break into
        /// the multiline box.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                return;
            }

            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                StopEdit(false);
                e.Handled = true;
                return;
            }
            else if (e.KeyCode == Keys.Return)
            {
                StopEdit(true);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Strips line breaks that arrive without typing, such as pasted text, so the value stays
        /// on one line.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            Text = Text.Replace("\r", "");
            Text = Text.Replace("\n", "");

            base.OnTextChanged(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // StopEdit hides the box before focusing the parent, so the focus loss this causes
            // finds it invisible and does not stop again.
            if (Visible)
            {
                StopEdit(false);
            }

            base.OnLostFocus(e);
        }

        public void BeginEdit(Rectangle rect, string text)
        {
            Location = new Point(rect.X, rect.Y);
            // Four extra pixels of height are added to the cell rectangle.
            Size = new Size(rect.Width, rect.Height+4);
            Text = text;
            // Kept so StopEdit can tell whether anything changed; SelectAll lets typing replace
            // the whole value.
            OriginalText = text;
            SelectAll();

            Show();
            Focus();
        }

        public bool StopEdit(bool bUpdate)
        {
            bool isValid = true;

            // Cancelling, or committing unchanged text (ordinal compare), skips the updater and
            // leaves isValid true, so the editor simply closes.
            if (bUpdate && String.CompareOrdinal(OriginalText, Text) != 0)
            {
                // Update the text and end edit.
                // This is only done if the text changed.

                isValid = updater_.IpeIsValidText(this, Text);

                if (isValid) {
                    updater_.IpeUpdateText(this, Text);
                } else {
                    // Set the selection so user can retype
                    SelectAll();
                }
            }

            if (isValid)
            {
                Hide();
                Parent.Focus();
            }

            // False means the editor is still open; PreFilterMessage uses this to swallow the
            // click.
            return isValid;
        }
    }
}
