/*
 * A login dialog for a user already in the Utente table. The three mail boxes are trimmed and
 * checked, the address is looked up, and a found, enabled user becomes the program's current user.
 * That user is written into the saved settings and into the main form's labels. The dialog then
 * closes itself and the registration form and refreshes the main form's tabs. Each failed check
 * shows a message and returns, leaving the dialog open for another try.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    /// <summary>
    /// Login of a user already registered: the mail is entered as on the registration form and,
    /// when it belongs to an enabled user, that user is stored as a registration stores one.
    /// </summary>
    public class Login : Form
    {
        private Form1 form1;
        private Registrazione registrazione;
        private IContainer components;
        private Label msg_login;
        private Label mail;
        private TextBox mail1;
        private Label label1;
        private TextBox mail2;
        private Label label2;
        private TextBox mail3;
        private Button login;
        private Button cancel;

        public Login(Form1 form1, Registrazione registrazione)
        {
            this.form1 = form1;
            this.registrazione = registrazione;
            InitializeComponent();
            Icon = Resources.norrivex_ico;
        }

        private void login_Click(object sender, EventArgs e)
        {
            // Trimming writes back into the boxes, so the user sees exactly what was checked, and
            // spaces around a part cannot fail the check.
            mail1.Text = mail1.Text.Trim();
            mail2.Text = mail2.Text.Trim();
            mail3.Text = mail3.Text.Trim();

            if (!Utility.IsMail(mail1.Text, mail2.Text, mail3.Text))
            {
                MessageBox.Show(Resources.mail_incorrect, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string mail = mail1.Text + "@" + mail2.Text + "." + mail3.Text;

            DataLayer dl = new DataLayer();
            DataTable dtResult = dl.GetRecords("Utente", "email", mail);
            if (dtResult.Rows.Count == 0)
            {
                MessageBox.Show(Resources.mail_not_present, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If the same mail appears on more than one row, only the first row is used.
            DataRow dataRow = dtResult.Rows[0];
            long id = Convert.ToInt64(dataRow["ID"]);
            if (DataLayer.IsUserDisabled(id))
            {
                MessageBox.Show(Resources.userDisabled, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Settings.Default.ID_user = id;
            form1.UserName = dataRow["Nome"].ToString();
            form1.UserSurname = dataRow["Cognome"].ToString();
            Settings.Default.UserName = form1.UserName;
            Settings.Default.UserSurname = form1.UserSurname;
            Settings.Default.UserType = dataRow["Tipo"].ToString();
            Settings.Default.Registered = true;
            Settings.Default.Save();
            form1.user.Text = Resources.user + " " + form1.UserName;
            form1.userType.Text = Resources.userType + " " + Modules.GetUserTypeActualLang(Settings.Default.UserType);

            // This dialog closes before the registration form, and the tabs are refreshed last,
            // once the new user is in the settings.
            Close();
            registrazione.Close();
            form1.RefreshTabPage(true);
        }

        private void cancel_Click(object sender, EventArgs e)
        {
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Login));
            msg_login = new Label();
            mail = new Label();
            mail1 = new TextBox();
            label1 = new Label();
            mail2 = new TextBox();
            label2 = new Label();
            mail3 = new TextBox();
            login = new Button();
            cancel = new Button();
            SuspendLayout();
            // 
            // msg_login
            // 
            resources.ApplyResources(msg_login, "msg_login");
            msg_login.Name = "msg_login";
            // 
            // mail
            // 
            resources.ApplyResources(mail, "mail");
            mail.Name = "mail";
            // 
            // mail1
            // 
            resources.ApplyResources(mail1, "mail1");
            mail1.BorderStyle = BorderStyle.FixedSingle;
            mail1.Name = "mail1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // mail2
            // 
            resources.ApplyResources(mail2, "mail2");
            mail2.BorderStyle = BorderStyle.FixedSingle;
            mail2.Name = "mail2";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // mail3
            // 
            resources.ApplyResources(mail3, "mail3");
            mail3.BorderStyle = BorderStyle.FixedSingle;
            mail3.Name = "mail3";
            // 
            // login
            // 
            resources.ApplyResources(login, "login");
            login.Name = "login";
            login.UseVisualStyleBackColor = true;
            login.Click += new EventHandler(login_Click);
            // 
            // cancel
            // 
            resources.ApplyResources(cancel, "cancel");
            cancel.Name = "cancel";
            cancel.UseVisualStyleBackColor = true;
            cancel.Click += new EventHandler(cancel_Click);
            // 
            // Login
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            Controls.Add(cancel);
            Controls.Add(login);
            Controls.Add(mail3);
            Controls.Add(label2);
            Controls.Add(mail2);
            Controls.Add(label1);
            Controls.Add(mail1);
            Controls.Add(mail);
            Controls.Add(msg_login);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "Login";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
