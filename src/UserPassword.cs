/*
 * Asks for a password in a small dialog and reports success through a shared FormReturnValue,
 * whose value is set to true only when the typed text equals the expected password. The message
 * panel is shown or hidden by resizing the form between two heights, and any edit to the text
 * hides it again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    public class UserPassword : Form
    {
        /// <summary>
        /// height_show leaves room for the message panel below the text box; height_hide cuts the
        /// panel off.
        /// </summary>
        private const int width = 374;
        private const int height_show = 183;
        private const int height_hide = 118;

        private bool messageShown;

        private string password;

        /// <summary>
        /// Shared with the caller, which reads value after the dialog closes; this form never sets
        /// it to false.
        /// </summary>
        private FormReturnValue returnValue;

        private IContainer components;
        private Label label1;
        private TextBox txtPassword;
        private PictureBox pictureMsg;
        private Panel panel;
        private Label lblMessage;
        private Button2State btnConfirm;
        private ToolTip toolTip1;

        public UserPassword(FormReturnValue returnValue, string password)
        {
            InitializeComponent();
            this.password = password;
            this.returnValue = returnValue;
            InitializeOther();
        }
        private void InitializeOther()
        {
            btnConfirm.SetImages(Resources.confirm, Resources.confirm_SEL);
            HideMessage();
        }

        private void ShowErrorMessage(string text)
        {
            pictureMsg.Image = Resources.error_icon;
            lblMessage.Text = text;
            Size = new Size(width, height_show);
            messageShown = true;
        }

        private void ShowWarningMessage(string text)
        {
            pictureMsg.Image = Resources.warning48;
            lblMessage.Text = text;
            Size = new Size(width, height_show);
            messageShown = true;
        }

        private void HideMessage()
        {
            Size = new Size(width, height_hide);
            messageShown = false;
        }

        /// <summary>
        /// Typing hides a shown error or warning so the message never refers to old input.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if(messageShown)
            {
                HideMessage();
            }
            
        }

        /// <summary>
        /// Empty input gives a warning and a mismatch gives an error; the text box lower-cases
        /// whatever is typed, so the comparison is always made with lower-case input.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text.Equals(string.Empty))
            {
                ShowWarningMessage(Resources.psw_empty);
                return;
            }

            if(!txtPassword.Text.Equals(password))
            {
                ShowErrorMessage(Resources.psw_error);
                return;
            }


            returnValue.value = true;
            Close();
             
        }

        /// <summary>
        /// The form is disposed on closing, so an instance can't be shown a second time.
        /// </summary>
        private void UserPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Enter confirms by calling the click handler directly; it ignores its arguments, so nulls
        /// are passed.
        /// </summary>
        private void txtPassword_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnConfirm_Click(null, null);
            }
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
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserPassword));
            label1 = new Label();
            txtPassword = new TextBox();
            pictureMsg = new PictureBox();
            panel = new Panel();
            lblMessage = new Label();
            toolTip1 = new ToolTip(components);
            btnConfirm = new Button2State();
            ((ISupportInitialize)pictureMsg).BeginInit();
            panel.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // txtPassword
            // 
            txtPassword.BorderStyle = BorderStyle.FixedSingle;
            txtPassword.CharacterCasing = CharacterCasing.Lower;
            resources.ApplyResources(txtPassword, "txtPassword");
            txtPassword.Name = "txtPassword";
            txtPassword.TextChanged += new EventHandler(txtPassword_TextChanged);
            txtPassword.PreviewKeyDown += new PreviewKeyDownEventHandler(txtPassword_PreviewKeyDown);
            // 
            // pictureMsg
            // 
            pictureMsg.Image = Resources.error_icon;
            resources.ApplyResources(pictureMsg, "pictureMsg");
            pictureMsg.Name = "pictureMsg";
            pictureMsg.TabStop = false;
            // 
            // panel
            // 
            panel.Controls.Add(lblMessage);
            panel.Controls.Add(pictureMsg);
            resources.ApplyResources(panel, "panel");
            panel.Name = "panel";
            // 
            // lblMessage
            // 
            resources.ApplyResources(lblMessage, "lblMessage");
            lblMessage.ForeColor = Color.Red;
            lblMessage.Name = "lblMessage";
            // 
            // btnConfirm
            // 
            btnConfirm.Cursor = Cursors.Hand;
            btnConfirm.FlatAppearance.BorderSize = 0;
            btnConfirm.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnConfirm.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.Image = Resources.confirm;
            btnConfirm.Name = "btnConfirm";
            toolTip1.SetToolTip(btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            btnConfirm.UseVisualStyleBackColor = true;
            btnConfirm.Click += new EventHandler(btnConfirm_Click);
            // 
            // UserPassword
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            Controls.Add(btnConfirm);
            Controls.Add(panel);
            Controls.Add(txtPassword);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "UserPassword";
            FormClosing += new FormClosingEventHandler(UserPassword_FormClosing);
            ((ISupportInitialize)pictureMsg).EndInit();
            panel.ResumeLayout(false);
            panel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
