/*
 * Registers a new user through a WinForms form. The constructor fills the business, region and
 * country lists from the database and from resources, and the country and region handlers enable
 * or fill the region and province lists. Pressing register validates the fields, rejects a
 * duplicate address, picks the user type from a lookup table, inserts the user row and reads it
 * back to store its ID and name in application settings and on the owning Form1.
 * Settings.Default.UserName then decides, on closing, whether the user is asked to confirm leaving
 * without registering.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    public class Registrazione : Form
    {
        /// <summary>
        /// Used only to open the connection for the insert; the lookups and the read-back go
        /// through DataLayer instances.
        /// </summary>
        private readonly string ConnectionString = DataLayer.ONLINEConnString;

        /// <summary>
        /// Owning main form; register_Click writes the new user's name and type into it, and
        /// Registration_FormClosing sets its exit flag.
        /// </summary>
        private Form1 form1;
        private IContainer components;
        private Label msg_reg;
        private Label name;
        private Label surname;
        private Label mail;
        private TextBox text_name;
        private TextBox text_surname;
        private Button register;
        private Button no_register;
        private Label telephone;
        private TextBox text_phone;
        private Label region;
        private Label province;
        private ComboBox combo_business;
        private Label business;
        private ComboBox comboRegion;
        private ComboBox comboProvince;
        private TextBox mail1;
        private Label label1;
        private TextBox mail2;
        private Label label2;
        private TextBox mail3;
        private LinkLabel login;
        private ComboBox comboCountry;
        private Label country;
        private CheckBox checkLicense;
        private LinkLabel linkLicense;

        public Registrazione(Form1 form1)
        {
            this.form1 = form1;
            InitializeComponent();
            Icon = Resources.norrivex_ico;

            // recupero dati dal DB per popolare i combobox
            DataLayer dataLayer = new DataLayer();

            // Business activities come from a stored procedure keyed on the current language
            // resource, so the list follows the interface language.
            DataTable dtResult = dataLayer.ExStoreProcedure("GetBusiness", "@param1", Resources.actual_lang);
            foreach (DataRow r in dtResult.Rows)
            {
                combo_business.Items.Add(r["value"]);
            }

            // The query removes duplicate regions; provinces are loaded later, one region at a
            // time, by comboRegion_SelectedIndexChanged.
            dtResult = dataLayer.GetTableFromCmd("select distinct regione from province");
            foreach(DataRow r in dtResult.Rows)
            {
                comboRegion.Items.Add(r["Regione"]);
            }

            // Only two countries are offered; the selection is compared with Resources.italy to
            // decide whether region and province apply.
            comboCountry.Items.Add(Resources.italy);
            comboCountry.Items.Add(Resources.otherCountries);        
        }

        private void no_register_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void register_Click(object sender, EventArgs e)
        {
            // Region and province count as required only while enabled, that is when the country
            // is Italy; the business list is checked by index because it is a drop-down list with
            // no free text.
            if (text_name.Text.Equals(String.Empty) || text_surname.Text.Equals(String.Empty) || mail1.Text.Equals(String.Empty) || mail2.Text.Equals(String.Empty) || mail3.Text.Equals(String.Empty) || text_phone.Text.Equals(String.Empty) || (comboRegion.Enabled && comboRegion.SelectedItem == null) || (comboProvince.Enabled && comboProvince.SelectedItem == null) || combo_business.SelectedIndex < 0 || (comboCountry.SelectedItem == null))
            {
                MessageBox.Show(Resources.empty_fields,"",MessageBoxButtons.OK,MessageBoxIcon.Warning);               
                return;
            }

            // Values are trimmed and written back to the boxes, so the mail check and the insert
            // use the trimmed text.
            text_name.Text = text_name.Text.Trim();
            text_surname.Text = text_surname.Text.Trim();
            mail1.Text = mail1.Text.Trim();
            mail2.Text = mail2.Text.Trim();
            mail3.Text = mail3.Text.Trim();
            text_phone.Text = text_phone.Text.Trim();

            if (!Utility.IsMail(mail1.Text, mail2.Text, mail3.Text))
            {
                MessageBox.Show(Resources.mail_incorrect,"",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            string mail = mail1.Text + "@" + mail2.Text + "." + mail3.Text;

            if(!checkLicense.Checked)
            {
                MessageBox.Show(Resources.no_licenza, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
 
            // The checks run in this order (fields, mail format, license), so no database call is
            // made until the form is otherwise valid.
            DataLayer dl = new DataLayer();

            // An existing Utente row with the same email stops registration before the insert
            // connection is opened.
            DataTable dtResult = dl.GetRecords("Utente", "email", mail);
            if (dtResult.Rows.Count > 0)
            {
                MessageBox.Show(Resources.mail_double, "", MessageBoxButtons.OK, MessageBoxIcon.Error);               
                return;
            }

            // A null connection ends the attempt by disposing the form without inserting anything.
            SqlConnection sc = Form1.ConnectToDB(ConnectionString);
            if (sc == null)
            {
                Dispose();
                return;
            }

            String Region = "";
            String Province = "";
            String userType = "";

            // When the country is not Italy both selections were cleared, so empty strings are
            // stored for region and province.
            if (comboRegion.SelectedItem != null)
                Region = comboRegion.SelectedItem.ToString();
            if (comboProvince.SelectedItem != null)
                Province = comboProvince.SelectedItem.ToString();

            bool italy;

            if (comboCountry.SelectedItem.ToString().Equals(Resources.italy))
                italy = true;
            else
                italy = false;

            // Single quotes are doubled so the address can sit inside a quoted literal in the two
            // hand-built queries below.
            string safeMail = mail.Replace("'", "''");

            dtResult = dl.GetTableFromCmd("select tipo_utente from TipiUtente where email = '" + safeMail + "'");

            // No row in TipiUtente gives a generic user; a tipo_utente equal to UserType.Agente
            // gives an agent, and any other value gives an internal user.
            if (dtResult.Rows.Count == 0)
                userType = UserType.Generico;
            else
            {
                DataRow dataRow = dtResult.Rows[0]; //prendo la prima riga
                
                if (dataRow["tipo_utente"].ToString().Equals(UserType.Agente))
                    userType = UserType.Agente;
                else
                    userType = UserType.Interno;
            }           

            SqlCommand cmd = sc.CreateCommand();
            // The booleans are sent as text, "True" or "False", for paese and Disabilitato; paese
            // is "True" only when Italy was chosen.
            cmd.CommandText = "insert into utente (nome,cognome,email,telefono,regione,provincia,attivita,paese,tipo, Disabilitato) values (@nome,@cognome,@email,@telefono,@regione,@provincia,@attivita,@paese,@tipo,@disabilitato)";
            cmd.Parameters.AddWithValue("@nome", text_name.Text);
            cmd.Parameters.AddWithValue("@cognome", text_surname.Text);
            cmd.Parameters.AddWithValue("@email", mail);
            cmd.Parameters.AddWithValue("@telefono", text_phone.Text);
            cmd.Parameters.AddWithValue("@regione", Region);
            cmd.Parameters.AddWithValue("@provincia", Province);
            cmd.Parameters.AddWithValue("@attivita", combo_business.SelectedItem.ToString());
            cmd.Parameters.AddWithValue("@paese", italy.ToString());
            cmd.Parameters.AddWithValue("@tipo", userType);
            cmd.Parameters.AddWithValue("@disabilitato", false.ToString());
            try
            {
                cmd.ExecuteNonQuery();                       
            }
            catch
            {
                // On failure the connection is closed and the form disposed, so no settings are
                // written and Registered is left as it was.
                MessageBox.Show(Resources.reg_failed, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sc.Close();
                Dispose();
                return;
            }
            sc.Close();

            try
            {               
                // The row is read back by email to learn the ID the insert produced; if it can't
                // be read the user is told, but registration still completes below.
                dtResult = dl.GetTableFromCmd("select * from Utente where email = '" + safeMail + "'");

                DataRow dataRow = dtResult.Rows[0]; //prendo la prima riga
                Settings.Default.ID_user = Convert.ToInt64(dataRow["ID"]);
                Settings.Default.Save();

                form1.UserName = dataRow["Nome"].ToString();
                form1.UserSurname = dataRow["COGNOME"].ToString();
                Settings.Default.UserName = form1.UserName;
                Settings.Default.UserSurname = form1.UserSurname;
                Settings.Default.UserType = userType;
                Settings.Default.Save();
                // Updates the owning form's labels so the new user shows without a restart.
                form1.user.Text = Resources.user + " " + form1.UserName;
                form1.userType.Text = Resources.userType + " " + Modules.GetUserTypeActualLang(Settings.Default.UserType);    
            }
            catch
            {            
                MessageBox.Show(Resources.no_store_id, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            MessageBox.Show(Resources.reg_complete, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Close runs Registration_FormClosing; once a non-empty UserName has been saved, its
            // leave-without-registering prompt is skipped.
            Close();

            // Registered is set only after Close returns, and RefreshTabPage(true) then updates
            // the main form.
            Settings.Default.Registered = true;
            Settings.Default.Save();
            form1.RefreshTabPage(true);
        }

        private void comboRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the previous region's provinces out of the list, and leaves the
            // list empty when comboCountry_SelectedIndexChanged clears the region.
            comboProvince.Items.Clear();

            if (comboRegion.SelectedItem == null)
                return;

            // recupero dati dal DB per popolare il combobox
            DataLayer dataLayer = new DataLayer();

            DataTable dtResult = dataLayer.GetTableFromCmd("select provincia from province where regione = '" + comboRegion.SelectedItem.ToString().Replace("'", "''") + "'");
            foreach (DataRow r in dtResult.Rows)
            {
                comboProvince.Items.Add(r["Provincia"]);
            }
        }

        private void login_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The login dialog gets both the main form and this form and is shown modally, so
            // registration waits until it closes.
            Login login = new Login(form1, this);

            login.ShowDialog();
        }

        private void Registration_FormClosing(object sender, FormClosingEventArgs e)
        {       
            // An empty saved user name means no registration has been stored; Yes marks the main
            // form to exit and disposes this form, and any other answer cancels the close.
            if (Settings.Default.UserName.Equals(string.Empty))
            {
                DialogResult result = MessageBox.Show(Resources.close_registration, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }

                form1.exit = true;
                Dispose();
            }       
   
        }

        private void comboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboCountry.SelectedItem.ToString().Equals(Resources.italy))
            {
                comboRegion.Enabled = true;
                comboProvince.Enabled = true;
            }
            else
            {
                // Disabling and clearing region and province makes register_Click skip them in its
                // required-field check.
                comboRegion.Enabled = false;
                comboProvince.Enabled = false;
                comboRegion.SelectedItem = null;
                comboProvince.SelectedItem = null;
            }
        }

        private void linkLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {           
            // The license window receives the check box itself rather than returning a result, and
            // it is shown without blocking this form.
            License license = new License(checkLicense);
            license.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts, sizes and positions come from the form's resource file, and the
        /// event handlers above are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Registrazione));
            msg_reg = new Label();
            name = new Label();
            surname = new Label();
            mail = new Label();
            text_name = new TextBox();
            text_surname = new TextBox();
            register = new Button();
            no_register = new Button();
            telephone = new Label();
            text_phone = new TextBox();
            region = new Label();
            province = new Label();
            combo_business = new ComboBox();
            business = new Label();
            comboRegion = new ComboBox();
            comboProvince = new ComboBox();
            mail1 = new TextBox();
            label1 = new Label();
            mail2 = new TextBox();
            label2 = new Label();
            mail3 = new TextBox();
            login = new LinkLabel();
            comboCountry = new ComboBox();
            country = new Label();
            checkLicense = new CheckBox();
            linkLicense = new LinkLabel();
            SuspendLayout();
            // 
            // msg_reg
            // 
            resources.ApplyResources(msg_reg, "msg_reg");
            msg_reg.Name = "msg_reg";
            // 
            // name
            // 
            resources.ApplyResources(name, "name");
            name.Name = "name";
            // 
            // surname
            // 
            resources.ApplyResources(surname, "surname");
            surname.Name = "surname";
            // 
            // mail
            // 
            resources.ApplyResources(mail, "mail");
            mail.Name = "mail";
            // 
            // text_name
            // 
            resources.ApplyResources(text_name, "text_name");
            text_name.BorderStyle = BorderStyle.FixedSingle;
            text_name.Name = "text_name";
            // 
            // text_surname
            // 
            resources.ApplyResources(text_surname, "text_surname");
            text_surname.BorderStyle = BorderStyle.FixedSingle;
            text_surname.Name = "text_surname";
            // 
            // register
            // 
            resources.ApplyResources(register, "register");
            register.Name = "register";
            register.UseVisualStyleBackColor = true;
            register.Click += new EventHandler(register_Click);
            // 
            // no_register
            // 
            resources.ApplyResources(no_register, "no_register");
            no_register.Name = "no_register";
            no_register.UseVisualStyleBackColor = true;
            no_register.Click += new EventHandler(no_register_Click);
            // 
            // telephone
            // 
            resources.ApplyResources(telephone, "telephone");
            telephone.Name = "telephone";
            // 
            // text_phone
            // 
            resources.ApplyResources(text_phone, "text_phone");
            text_phone.BorderStyle = BorderStyle.FixedSingle;
            text_phone.Name = "text_phone";
            // 
            // region
            // 
            resources.ApplyResources(region, "region");
            region.Name = "region";
            // 
            // province
            // 
            resources.ApplyResources(province, "province");
            province.Name = "province";
            // 
            // combo_business
            // 
            resources.ApplyResources(combo_business, "combo_business");
            combo_business.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_business.FormattingEnabled = true;
            combo_business.Name = "combo_business";
            // 
            // business
            // 
            resources.ApplyResources(business, "business");
            business.Name = "business";
            // 
            // comboRegion
            // 
            resources.ApplyResources(comboRegion, "comboRegion");
            comboRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            comboRegion.FormattingEnabled = true;
            comboRegion.Name = "comboRegion";
            comboRegion.SelectedIndexChanged += new EventHandler(comboRegion_SelectedIndexChanged);
            // 
            // comboProvince
            // 
            resources.ApplyResources(comboProvince, "comboProvince");
            comboProvince.DropDownStyle = ComboBoxStyle.DropDownList;
            comboProvince.FormattingEnabled = true;
            comboProvince.Name = "comboProvince";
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
            login.TabStop = true;
            login.LinkClicked += new LinkLabelLinkClickedEventHandler(login_LinkClicked);
            // 
            // comboCountry
            // 
            resources.ApplyResources(comboCountry, "comboCountry");
            comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCountry.FormattingEnabled = true;
            comboCountry.Name = "comboCountry";
            comboCountry.SelectedIndexChanged += new EventHandler(comboCountry_SelectedIndexChanged);
            // 
            // country
            // 
            resources.ApplyResources(country, "country");
            country.Name = "country";
            // 
            // checkLicense
            // 
            resources.ApplyResources(checkLicense, "checkLicense");
            checkLicense.Name = "checkLicense";
            checkLicense.UseVisualStyleBackColor = true;
            // 
            // linkLicense
            // 
            resources.ApplyResources(linkLicense, "linkLicense");
            linkLicense.Name = "linkLicense";
            linkLicense.TabStop = true;
            linkLicense.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLicense_LinkClicked);
            // 
            // Registrazione
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            Controls.Add(linkLicense);
            Controls.Add(checkLicense);
            Controls.Add(comboCountry);
            Controls.Add(country);
            Controls.Add(login);
            Controls.Add(mail3);
            Controls.Add(label2);
            Controls.Add(mail2);
            Controls.Add(label1);
            Controls.Add(mail1);
            Controls.Add(comboProvince);
            Controls.Add(comboRegion);
            Controls.Add(business);
            Controls.Add(combo_business);
            Controls.Add(province);
            Controls.Add(region);
            Controls.Add(text_phone);
            Controls.Add(telephone);
            Controls.Add(no_register);
            Controls.Add(register);
            Controls.Add(text_surname);
            Controls.Add(text_name);
            Controls.Add(mail);
            Controls.Add(surname);
            Controls.Add(name);
            Controls.Add(msg_reg);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "Registrazione";
            FormClosing += new FormClosingEventHandler(Registration_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
