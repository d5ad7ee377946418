/*
 * Web browser control that shows a file by navigating to the path passed to Preview, which must
 * form an absolute Uri.
 */
using System;
using System.Windows.Forms;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    public class HtmlPreview :WebBrowser , IPreview
    {
        public HtmlPreview() : base()
        {
        }

        #region IPreview Members

        public void Preview(string path)
        {
            Url = new Uri(path);
        }

        #endregion
    }
}
