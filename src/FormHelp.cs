/*
 * A resizable tool window filled by a web browser that opens the address given to the constructor.
 * Script errors on the page are suppressed, and the layout and texts come from the form's
 * resources.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Norrivex
{
    /// <summary>
    /// Shows the help page at the given address.
    /// </summary>
    public class FormHelp : Form
    {
        private IContainer components;
        private WebBrowser webBrowser;

        public FormHelp(string uri)
        {
            InitializeComponent();
            webBrowser.Navigate(uri);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHelp));
            webBrowser = new WebBrowser();
            SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(webBrowser, "webBrowser");
            webBrowser.Name = "webBrowser";
            webBrowser.ScriptErrorsSuppressed = true;
            // 
            // FormHelp
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(webBrowser);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "FormHelp";
            ResumeLayout(false);
        }
    }
}
