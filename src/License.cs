/*
 * A fixed tool window that shows the licence text from the resources in a read-only, scrolling box
 * and writes the user's answer into the check box passed in. Accept checks it and decline clears
 * it, and either button closes the window. Closing the window any other way leaves the box as it
 * was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    /// <summary>
    /// Shows the licence text. Accepting ticks the registration's licence box, declining clears it.
    /// </summary>
    public class License : Form
    {
        private CheckBox checkLicense;
        private IContainer components;
        private TextBox text_license;
        private Button accept;
        private Button decline;

        public License(CheckBox checkLicense)
        {
            // The caller's check box is kept so the buttons can set it directly; the form returns
            // nothing else.
            this.checkLicense = checkLicense;
            InitializeComponent();
            text_license.Text = Resources.testoLicenza;
        }

        private void accept_Click(object sender, EventArgs e)
        {
            checkLicense.Checked = true;
            Close();
        }

        private void decline_Click(object sender, EventArgs e)
        {
            checkLicense.Checked = false;
            Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(License));
            text_license = new TextBox();
            accept = new Button();
            decline = new Button();
            SuspendLayout();
            // 
            // text_license
            // 
            resources.ApplyResources(text_license, "text_license");
            text_license.BackColor = SystemColors.Window;
            text_license.Multiline = true;
            text_license.Name = "text_license";
            text_license.ReadOnly = true;
            text_license.ScrollBars = ScrollBars.Vertical;
            // 
            // accept
            // 
            resources.ApplyResources(accept, "accept");
            accept.Name = "accept";
            accept.UseVisualStyleBackColor = true;
            accept.Click += new EventHandler(accept_Click);
            // 
            // decline
            // 
            resources.ApplyResources(decline, "decline");
            decline.Name = "decline";
            decline.UseVisualStyleBackColor = true;
            decline.Click += new EventHandler(decline_Click);
            // 
            // License
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            Controls.Add(decline);
            Controls.Add(accept);
            Controls.Add(text_license);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "License";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
