/*
 * Builds a fixed-size dialog at run time with a caption, one text box, an OK button and a Cancel
 * button that is visible only for Buttons.OKCancel. It shows the dialog modally over the owner,
 * returns the dialog result and keeps the typed text in ResultValue.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomTools
{
    /// <summary>
    /// A small modal dialog that asks the user for one line of text.
    /// </summary>
    public static class InputBox
    {
        public enum Icon { Information, Question, Warning, Error }
        public enum Buttons { OK, OKCancel }
        public enum Type { TextBox }

        /// <summary>The text the user entered in the last dialog.</summary>
        public static string ResultValue { get; private set; } = "";

        public static DialogResult ShowDialog(string message, string title, Icon icon, Buttons buttons, Type type, IWin32Window owner)
        {
            // The using block disposes the form and its controls once ShowDialog returns, so the
            // text is read out before leaving it.
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(360, 110);
                Label label = new Label { Text = message, Location = new Point(10, 10), Size = new Size(340, 30) };
                TextBox textBox = new TextBox { Name = "textBox", Location = new Point(10, 42), Width = 340 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 76) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 76), Visible = buttons == Buttons.OKCancel };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                // Enter presses OK through AcceptButton, and the button's DialogResult closes the
                // form.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog(owner);
                // Every result but OK, including closing from the title bar, leaves ResultValue
                // empty, so callers never see text from a cancelled dialog.
                ResultValue = result == DialogResult.OK ? textBox.Text : "";
                return result;
            }
        }
    }
}
