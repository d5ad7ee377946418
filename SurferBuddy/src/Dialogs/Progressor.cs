using System;
using System.Drawing;
using System.Windows.Forms;

namespace SurferBuddy.Dialogs
{
    /// <summary>
    /// A modal progress window. Description and Value may be set from a worker thread, and Close
    /// may come before ShowDialog has shown the window: it then closes as soon as it is shown.
    /// </summary>
    public class Progressor : Form
    {
        private readonly Label labelDescription = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private bool closeRequested;

        public Progressor()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(460, 70);
            labelDescription.SetBounds(10, 8, 440, 20);
            progressBar.SetBounds(10, 34, 440, 22);
            Controls.Add(labelDescription);
            Controls.Add(progressBar);
        }

        public void Initialize(string title, int max)
        {
            Text = title;
            // A title gives the window a caption bar, which takes its height from the client area.
            ClientSize = new Size(460, 70);
            progressBar.Maximum = Math.Max(max, 1);
        }

        public string Description
        {
            get { return labelDescription.Text; }
            set { OnUIThread(() => labelDescription.Text = value); }
        }

        public int Value
        {
            get { return progressBar.Value; }
            set { OnUIThread(() => progressBar.Value = Math.Max(0, Math.Min(value, progressBar.Maximum))); }
        }

        public new void Close()
        {
            OnUIThread(() =>
            {
                closeRequested = true;
                if (Visible) base.Close();
            });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (closeRequested) base.Close();
        }

        private void OnUIThread(MethodInvoker action)
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke(action);
            else action();
        }
    }
}
