using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Norrivex
{
    partial class Form1
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panelBottomHome = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panelTopHome = new System.Windows.Forms.Panel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panelTab2 = new System.Windows.Forms.Panel();
            this.catalog_sewer = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panelTab4 = new System.Windows.Forms.Panel();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.panelTab5 = new System.Windows.Forms.Panel();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.panelTab6 = new System.Windows.Forms.Panel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panelTab3 = new System.Windows.Forms.Panel();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.imagelist = new System.Windows.Forms.ImageList(this.components);
            this.user = new System.Windows.Forms.Label();
            this.no_module = new System.Windows.Forms.Label();
            this.sel_language = new System.Windows.Forms.ComboBox();
            this.changeUser = new System.Windows.Forms.LinkLabel();
            this.comboDB = new System.Windows.Forms.ComboBox();
            this.dbType = new System.Windows.Forms.Label();
            this.userType = new System.Windows.Forms.Label();
            this.hide = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panelBottomHome.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // tabControl
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tableLayoutPanel1.SetColumnSpan(this.tabControl, 7);
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage4);
            this.tabControl.Controls.Add(this.tabPage5);
            this.tabControl.Controls.Add(this.tabPage6);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabPage7);
            this.tabControl.ImageList = this.imagelist;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            this.tabControl.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Deselected);

            // tabPage1
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.panelBottomHome);
            this.tabPage1.Controls.Add(this.panelTopHome);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Enter += new System.EventHandler(this.tabPage1_Enter);

            // panelBottomHome
            resources.ApplyResources(this.panelBottomHome, "panelBottomHome");
            this.panelBottomHome.BackColor = System.Drawing.Color.Gainsboro;
            this.panelBottomHome.Controls.Add(this.webBrowser1);
            this.panelBottomHome.Name = "panelBottomHome";

            // webBrowser1
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Url = new System.Uri("http://home.vendor.example/en/index.html", System.UriKind.Absolute);

            // panelTopHome
            resources.ApplyResources(this.panelTopHome, "panelTopHome");
            this.panelTopHome.BackColor = System.Drawing.Color.Orange;
            this.panelTopHome.Name = "panelTopHome";

            // tabPage2
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.panelTab2);
            this.tabPage2.Controls.Add(this.catalog_sewer);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Tag = "Fognature";

            // panelTab2
            resources.ApplyResources(this.panelTab2, "panelTab2");
            this.panelTab2.BackColor = System.Drawing.Color.White;
            this.panelTab2.Name = "panelTab2";

            // catalog_sewer
            resources.ApplyResources(this.catalog_sewer, "catalog_sewer");
            this.catalog_sewer.Name = "catalog_sewer";
            this.catalog_sewer.UseVisualStyleBackColor = true;
            this.catalog_sewer.Click += new System.EventHandler(this.catalog_sewer_Click);

            // tabPage4
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.panelTab4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Tag = "Pannelli_radianti";
            this.tabPage4.UseVisualStyleBackColor = true;

            // panelTab4
            resources.ApplyResources(this.panelTab4, "panelTab4");
            this.panelTab4.BackColor = System.Drawing.Color.Transparent;
            this.panelTab4.Name = "panelTab4";

            // tabPage5
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Controls.Add(this.panelTab5);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Tag = "Pannelli_solari";
            this.tabPage5.UseVisualStyleBackColor = true;

            // panelTab5
            resources.ApplyResources(this.panelTab5, "panelTab5");
            this.panelTab5.BackColor = System.Drawing.Color.Transparent;
            this.panelTab5.Name = "panelTab5";

            // tabPage6
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Controls.Add(this.panelTab6);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Tag = "Idrosanitario";
            this.tabPage6.UseVisualStyleBackColor = true;

            // panelTab6
            resources.ApplyResources(this.panelTab6, "panelTab6");
            this.panelTab6.BackColor = System.Drawing.Color.Transparent;
            this.panelTab6.Name = "panelTab6";

            // tabPage3
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.panelTab3);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Tag = "Drenaggio_suolo";
            this.tabPage3.UseVisualStyleBackColor = true;

            // panelTab3
            resources.ApplyResources(this.panelTab3, "panelTab3");
            this.panelTab3.Name = "panelTab3";

            // tabPage7
            resources.ApplyResources(this.tabPage7, "tabPage7");
            this.tabPage7.Controls.Add(this.webBrowser2);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.UseVisualStyleBackColor = true;

            // webBrowser2
            resources.ApplyResources(this.webBrowser2, "webBrowser2");
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Url = new System.Uri("http://203.0.113.10:8090/", System.UriKind.Absolute);

            // imagelist
            this.imagelist.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imagelist, "imagelist");
            this.imagelist.TransparentColor = System.Drawing.Color.Transparent;

            // user
            resources.ApplyResources(this.user, "user");
            this.user.BackColor = System.Drawing.SystemColors.Control;
            this.user.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.user.Cursor = System.Windows.Forms.Cursors.Hand;
            this.user.Name = "user";
            this.user.Click += new System.EventHandler(this.user_Click);

            // no_module
            resources.ApplyResources(this.no_module, "no_module");
            this.no_module.Name = "no_module";

            // sel_language
            resources.ApplyResources(this.sel_language, "sel_language");
            this.sel_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sel_language.FormattingEnabled = true;
            this.sel_language.Name = "sel_language";
            this.sel_language.SelectedIndexChanged += new System.EventHandler(this.sel_language_SelectedIndexChanged);
            this.sel_language.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sel_language_KeyPress);

            // changeUser
            resources.ApplyResources(this.changeUser, "changeUser");
            this.changeUser.BackColor = System.Drawing.SystemColors.Control;
            this.changeUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.changeUser.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.changeUser.LinkColor = System.Drawing.SystemColors.ControlText;
            this.changeUser.Name = "changeUser";
            this.changeUser.TabStop = true;
            this.changeUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.changeUser_LinkClicked);

            // comboDB
            resources.ApplyResources(this.comboDB, "comboDB");
            this.comboDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDB.ForeColor = System.Drawing.Color.DarkRed;
            this.comboDB.FormattingEnabled = true;
            this.comboDB.Name = "comboDB";
            this.comboDB.SelectedIndexChanged += new System.EventHandler(this.comboDB_SelectedIndexChanged);

            // dbType
            resources.ApplyResources(this.dbType, "dbType");
            this.dbType.BackColor = System.Drawing.SystemColors.Control;
            this.dbType.ForeColor = System.Drawing.Color.DarkRed;
            this.dbType.Name = "dbType";

            // userType
            resources.ApplyResources(this.userType, "userType");
            this.userType.BackColor = System.Drawing.SystemColors.Control;
            this.userType.Name = "userType";

            // hide
            resources.ApplyResources(this.hide, "hide");
            this.hide.BackColor = System.Drawing.Color.Blue;
            this.hide.ForeColor = System.Drawing.Color.White;
            this.hide.Name = "hide";
            this.hide.UseVisualStyleBackColor = false;
            this.hide.Click += new System.EventHandler(this.hide_Click);

            // tableLayoutPanel1
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.hide, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.sel_language, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.user, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.dbType, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.userType, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboDB, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.changeUser, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.tabControl, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            // Form1
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panelBottomHome.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void InitializeOther()
        {
            webBrowser1.Url = new System.Uri(Properties.Resources.link_home);
            ImageList imageList = new ImageList
            {
                Images =
                {
                    {"home", Properties.Resources.home_icon_16},
                    {"sewer", Properties.Resources.sewer_icon_16},
                    {"radiant_panels", Properties.Resources.rad_16},
                    {"solar_panels", Properties.Resources.sol_16},
                    {"soil_drain", Properties.Resources.drain_16},
                    {"water", Properties.Resources.water16},
                    {"doc", Properties.Resources.DocIco}
                }
            };
            tabControl.ImageList = imageList;
            tabPage1.ImageKey = "home";
            tabPage2.ImageKey = "sewer";
            tabPage3.ImageKey = "soil_drain";
            tabPage4.ImageKey = "radiant_panels";
            tabPage5.ImageKey = "solar_panels";
            tabPage6.ImageKey = "water";
            tabPage7.ImageKey = "doc";

            comboDB.Items.Add(Properties.Resources.online);
            comboDB.Items.Add(Properties.Resources.offline);
            if (Properties.Settings.Default.DbOnline)
                comboDB.SelectedIndex = 0;
            else
                comboDB.SelectedIndex = 1;

            sel_language.Items.Add(Properties.Resources.lang_eng);
            sel_language.Items.Add(Properties.Resources.lang_ita);
            if (Properties.Settings.Default.lang.Contains("it"))
                sel_language.SelectedIndex = 1;
            else
                sel_language.SelectedIndex = 0;
            is_first_lang = false;
        }

        #region utilities method(s)

        private Panel CreateNoModule(Boolean update)
        {
            if (dll_download == null)
                dll_download = new DLL_Download(tabControl.SelectedTab.Tag.ToString(), update, this);
            return dll_download.panel;
        }

        private void CheckRegistration()
        {
            bool is_online_connected = false;
            if (DataLayer.IsOnlineConnected())
            {
                is_online_connected = true;
                if (!DataLayer.UserStillExists(Properties.Settings.Default.ID_user))
                {
                    Properties.Settings.Default.UserName = String.Empty;
                    Properties.Settings.Default.ID_user = -1;
                    Properties.Settings.Default.Save();
                }

                if (DataLayer.IsUserDisabled(Properties.Settings.Default.ID_user))
                {
                    Properties.Settings.Default.UserName = String.Empty;
                    Properties.Settings.Default.ID_user = -1;
                    Properties.Settings.Default.Save();
                    MessageBox.Show(Properties.Resources.userDisabled, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (Properties.Settings.Default.UserName.Equals(String.Empty))
            {
                //no user is connected
                if (!is_online_connected) {
                    MessageBox.Show(Properties.Resources.no_enter, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    exit = true;
                    return;
                }
                
                DataLayer.SetOnlineDB();
                is_first = true;
                comboDB.SelectedItem = Properties.Resources.online;

                Registrazione r = new Registrazione(this);
                r.ShowDialog();
                if (Properties.Settings.Default.UserName.Equals(String.Empty))
                {
                    MessageBox.Show(Properties.Resources.no_reg_no_enter, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    exit = true;
                    return;
                }
            }
            else if (Properties.Settings.Default.DbOnline && !is_online_connected)
            {
                MessageBox.Show(Properties.Resources.errorOnline, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                DataLayer.SetOfflineDB();
                is_first = true;
                comboDB.SelectedItem = Properties.Resources.offline;
            }
        }

        public static SqlConnection ConnectToDB(string conn_string)
        {
            SqlConnection con;
            try
            {
                con = new SqlConnection(conn_string);
                con.Open();
            }
            catch
            {
                MessageBox.Show(Properties.Resources.no_db, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return con;
        }

        #endregion utilities method(s)

        public System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label no_module;
        private System.Windows.Forms.ComboBox sel_language;
        private System.Windows.Forms.Panel panelTab2;
        private System.Windows.Forms.Button catalog_sewer;
        private System.Windows.Forms.ImageList imagelist;
        private System.Windows.Forms.Panel panelBottomHome;
        private System.Windows.Forms.Panel panelTopHome;
        private System.Windows.Forms.Panel panelTab4;
        private System.Windows.Forms.Panel panelTab5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Panel panelTab6;
        public System.Windows.Forms.Label user;
        private System.Windows.Forms.LinkLabel changeUser;
        private System.Windows.Forms.ComboBox comboDB;
        private System.Windows.Forms.Label dbType;
        
        public System.Windows.Forms.Label userType;
        private System.Windows.Forms.Button hide;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panelTab3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    }
}
