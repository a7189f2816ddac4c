/*
 * Runs the main window, which hosts separately shipped module assemblies inside tab pages and
 * switches between an online and an offline database. The constructor applies the saved culture,
 * builds the controls, and checks the stored user, possibly setting exit so that Form1_Load
 * disposes the window. Selecting a module tab loads its assembly through reflection, checks the
 * version against the online InfoDLL table, and calls ExportDLL.Start with the tab's panel.
 * Deselecting a tab or closing the form calls Delete on that module object. Modules.class_dll
 * holds only the type of the module on the selected tab, so Deselected must always run before the
 * next Selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Globalization;
using System.Threading;

namespace Norrivex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Copied from settings at construction; CheckUserValidity clears them when the stored user
        /// is rejected.
        /// </summary>
        public string UserName;
        public string UserSurname;
        /// <summary>
        /// Set by CheckRegistration when no user can be established; Form1_Load then disposes the
        /// window and CheckModuleToDownload skips its dialog.
        /// </summary>
        public bool exit;
        /// <summary>
        /// Panel holder shown when a tab's module is missing, unsuitable or outdated;
        /// CreateNoModule reuses it and tabControl_Deselected disposes and nulls it, so each tab
        /// visit gets a fresh one built from that tab's Tag.
        /// </summary>
        private DLL_Download dll_download;

        public Form1()
        {
            // The culture must be set before InitializeComponent, because ApplyResources reads
            // localized resources for the current UI culture; a language change therefore takes
            // effect only after a restart.
            CultureInfo ci = new CultureInfo(Properties.Settings.Default.lang);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            UserName = Properties.Settings.Default.UserName;
            UserSurname = Properties.Settings.Default.UserSurname;
            InitializeComponent();
            // Setting comboDB.SelectedIndex in here raises comboDB_SelectedIndexChanged, which the
            // field initializer is_first = true turns into a no-op that clears the flag.
            InitializeOther();
            user.Text = Properties.Resources.user + " " + UserName;
            userType.Text = Properties.Resources.userType + " " + Modules.GetUserTypeActualLang(Properties.Settings.Default.UserType);
            // CheckRegistration may set is_first again and change comboDB, and the handler again
            // swallows that change.
            CheckRegistration();
            // Covers the case where CheckRegistration set is_first but the combo selection did not
            // actually change, so no handler ran to clear it; without this the user's first real
            // switch would be ignored.
            is_first = false;
        }

        private void tabPage1_Enter(object sender, EventArgs e)
        {
        }

        // SEWER

        private void catalog_sewer_Click(object sender, EventArgs e)
        {
            // The catalogue form is only offered against the online database.
            if (!Properties.Settings.Default.DbOnline)
            {
                MessageBox.Show(Properties.Resources.connectToOnlineFirst, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The wait cursor covers only the construction of the Products form and is restored
            // before the modal dialog opens.
            Cursor = Cursors.WaitCursor;
            Products p_form = new Products();
            Cursor = Cursors.Default;
            p_form.ShowDialog();
        }

        // TABS

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Each module tab follows the same pattern: show the no-module panel if the DLL file
            // is absent or the user's setting disallows it, otherwise load and start the module
            // once, keeping the instance in a Modules field.
            if (e.TabPage == tabPage6)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab6_name) || !Properties.Settings.Default.WwsSuitable)
                {
                    // update=false makes the panel offer a first download rather than an update.
                    panelTab6.Controls.Add(CreateNoModule(false));
                    return;
                }
                // loads dll at the first access
                if (Modules.tab6_object == null)
                {
                    Cursor = Cursors.WaitCursor;
                    // Modules.tabN_object being null is the "not started" marker, and
                    // tabControl_Deselected resets it, so the module is restarted on every visit
                    // to the tab.
                    Assembly assembly = Assembly.LoadFrom(Modules.tab6_name);
                    if (!IsDLLVersionOk(assembly))
                    {
                        // update=true: the installed assembly is older than the version recorded
                        // online.
                        panelTab6.Controls.Add(CreateNoModule(true));
                        Cursor = Cursors.Default;
                        return;
                    }
                    // Stored in the shared class_dll so that Deselected and FormClosing can find
                    // Delete on the same type.
                    Modules.class_dll = assembly.GetType("WasteWaterSystems.ExportDLL");
                    MethodInfo method = Modules.class_dll.GetMethod("Start");
                    Modules.tab6_object = Activator.CreateInstance(Modules.class_dll);
                    // Invoke matches arguments by position, so each module's array must follow its
                    // own Start signature: here panel, DbOnline flag, culture name.
                    method.Invoke(Modules.tab6_object, new Object[] { panelTab6, Properties.Settings.Default.DbOnline, Properties.Settings.Default.lang });
                    Cursor = Cursors.Default;
                }
            }
            if (e.TabPage == tabPage5)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab5_name) || !Properties.Settings.Default.SolarPanelsSuitable)
                {
                    panelTab5.Controls.Add(CreateNoModule(false));
                    return;
                }
                // loads dll at the first access
                if (Modules.tab5_object == null)
                {
                    Cursor = Cursors.WaitCursor;
                    Assembly assembly = Assembly.LoadFrom(Modules.tab5_name);
                    if (!IsDLLVersionOk(assembly))
                    {
                        panelTab5.Controls.Add(CreateNoModule(true));
                        Cursor = Cursors.Default;
                        return;
                    }

                    Modules.class_dll = assembly.GetType("SolarPanels.ExportDLL");
                    MethodInfo method = Modules.class_dll.GetMethod("Start");
                    Modules.tab5_object = Activator.CreateInstance(Modules.class_dll);
                    // Argument order for this module: panel, culture name, user id, full name,
                    // user type.
                    method.Invoke(Modules.tab5_object, new Object[]{panelTab5, Properties.Settings.Default.lang,
                        Properties.Settings.Default.ID_user, Properties.Settings.Default.UserName + " " + Properties.Settings.Default.UserSurname,
                        Properties.Settings.Default.UserType});
                    Cursor = Cursors.Default;
                }
            }
            if (e.TabPage == tabPage4)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab4_name) || !Properties.Settings.Default.RadiantPanelsSuitable)
                {
                    panelTab4.Controls.Add(CreateNoModule(false));
                    return;
                }
                // loads dll at the first access
                if (Modules.tab4_object == null)
                {
                    Cursor = Cursors.WaitCursor;
                    Assembly assembly = Assembly.LoadFrom(Modules.tab4_name);
                    if (!IsDLLVersionOk(assembly))
                    {
                        panelTab4.Controls.Add(CreateNoModule(true));
                        Cursor = Cursors.Default;
                        return;
                    }

                    //add for radiant panels for dll modification.
                    Modules.class_dll = assembly.GetType("RadiantPanels.ExportDLL");
                    MethodInfo method = Modules.class_dll.GetMethod("Start");
                    Modules.tab4_object = Activator.CreateInstance(Modules.class_dll);
                    // Argument order for this module: panel, DbOnline flag, full name, user id,
                    // user type, culture name.
                    int userid = Convert.ToInt32(Properties.Settings.Default.ID_user);
                    method.Invoke(Modules.tab4_object, new Object[] { panelTab4, Properties.Settings.Default.DbOnline,
                        Properties.Settings.Default.UserName + " " + 
                        Properties.Settings.Default.UserSurname, userid,
                            Properties.Settings.Default.UserType, Properties.Settings.Default.lang});
                    Cursor = Cursors.Default;
                }
            }
            // SEWER
            if (e.TabPage == tabPage2)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab2_name) || !Properties.Settings.Default.SewerSuitable)
                {
                    panelTab2.Controls.Add(CreateNoModule(false));
                    return;
                }
                // loads dll at the first access
                if (Modules.tab2_object == null)
                {
                    Cursor = Cursors.WaitCursor;
                    Assembly assembly = Assembly.LoadFrom(Modules.tab2_name);
                    if (!IsDLLVersionOk(assembly))
                    {
                        panelTab2.Controls.Add(CreateNoModule(true));
                        Cursor = Cursors.Default;
                        return;
                    }

                    //add for sewer for dll modification.
                    Modules.class_dll = assembly.GetType("Norrivex.ExportDLL");
                    MethodInfo method = Modules.class_dll.GetMethod("Start");
                    Modules.tab2_object = Activator.CreateInstance(Modules.class_dll);
                    string lang_prod_table;
                    // Only the exact culture "en-GB" selects the English product table; any other
                    // value, including "en-US", falls back to "ITA".
                    if (Properties.Settings.Default.lang.Equals("en-GB"))
                        lang_prod_table = "ENG";
                    else
                        lang_prod_table = "ITA";
                    // Argument order for this module: panel, table language code, DbOnline flag,
                    // user id.
                    method.Invoke(Modules.tab2_object, new Object[] { panelTab2, lang_prod_table, Properties.Settings.Default.DbOnline, Properties.Settings.Default.ID_user });
                    // The catalogue comes from the running sewer module.
                    catalog_sewer.Visible = true;
                    Cursor = Cursors.Default;
                }
            }
            // This tab only checks presence and version; it never sets class_dll or a module
            // object, so Deselected and FormClosing have nothing to call for it.
            if (e.TabPage == tabPage3)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab3_name) || !Properties.Settings.Default.SoilDrainageSuitable)
                {
                    panelTab3.Controls.Add(CreateNoModule(false));
                    return;
                }
                // loads dll at the first access
                if (Modules.tab3_object == null)
                {
                    Cursor = Cursors.WaitCursor;
                    Assembly assembly = Assembly.LoadFrom(Modules.tab3_name);
                    if (!IsDLLVersionOk(assembly))
                    {
                        panelTab3.Controls.Add(CreateNoModule(true));
                        Cursor = Cursors.Default;
                        return;
                    }
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Tears down whatever the leaving tab showed; WinForms raises Deselected for the old tab
        /// before Selected for the new one, which keeps class_dll pointing at one module at a time.
        /// </summary>
        private void tabControl_Deselected(object sender, TabControlEventArgs e)
        {
            // pulisci pannello no module
            if (dll_download != null)
            {
                // The panel is detached before disposal so the tab's panel does not keep a
                // disposed child.
                if (dll_download.panel.Parent != null)
                    dll_download.panel.Parent.Controls.Remove(dll_download.panel);
                dll_download.Dispose();
                dll_download = null;
            }

            // destroy objects

            if (e.TabPage == tabPage6)
            {
                // check whether module exists
                if (!Modules.Exists(Modules.tab6_name))
                {
                    panelTab6.Controls.Clear();
                    return;
                }
                // class_dll is null when the module was never started on this visit, for example
                // after an unsuitable setting or a failed version check.
                if (Modules.class_dll != null)
                {
                    MethodInfo method = Modules.class_dll.GetMethod("Delete");
                    method.Invoke(Modules.tab6_object, null);
                }
                // Nulling the object makes the next tabControl_Selected load and start the module
                // again.
                Modules.tab6_object = null;
            }
            if (e.TabPage == tabPage5)
            {
                if (!Modules.Exists(Modules.tab5_name))
                {
                    panelTab5.Controls.Clear();
                    return;
                }
                if (Modules.class_dll != null)
                {
                    MethodInfo method = Modules.class_dll.GetMethod("Delete");
                    method.Invoke(Modules.tab5_object, null);
                }
                Modules.tab5_object = null;
            }
            if (e.TabPage == tabPage4)
            {
                if (!Modules.Exists(Modules.tab4_name))
                {
                    panelTab4.Controls.Clear();
                    return;
                }
                if (Modules.class_dll != null)
                {
                    MethodInfo method = Modules.class_dll.GetMethod("Delete");
                    method.Invoke(Modules.tab4_object, null);
                }
                Modules.tab4_object = null;
            }
            // SEWER
            if (e.TabPage == tabPage2)
            {
                if (!Modules.Exists(Modules.tab2_name))
                {
                    panelTab2.Controls.Clear();
                    return;
                }
                if (Modules.class_dll != null)
                {
                    // The sewer module gets a DoYouSave call before Delete; the other modules only
                    // get Delete.
                    MethodInfo method = Modules.class_dll.GetMethod("DoYouSave");
                    method.Invoke(Modules.tab2_object, null);
                    method = Modules.class_dll.GetMethod("Delete");
                    method.Invoke(Modules.tab2_object, null);
                }
                Modules.tab2_object = null;
                catalog_sewer.Visible = false;
            }

            // Always cleared, even for Home or documentation tabs, so no stale type reaches the
            // next tab's teardown.
            Modules.class_dll = null;
        }

        /// <summary>
        /// Only the module on the selected tab can be running, so at most one teardown branch
        /// applies and each returns after it.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // class_dll is null when the selected tab's module was never started, for example when
            // the version check failed: there is nothing to tear down.
            if (Modules.class_dll == null)
                return;
            // SEWER
            if (tabControl.SelectedTab == tabPage2 && Modules.Exists(Modules.tab2_name)
                && Properties.Settings.Default.SewerSuitable)
            {
                MethodInfo method = Modules.class_dll.GetMethod("DoYouSave");
                method.Invoke(Modules.tab2_object, null);
                method = Modules.class_dll.GetMethod("Delete");
                method.Invoke(Modules.tab2_object, null);
                Modules.tab2_object = null;
                return;
            }
            if (tabControl.SelectedTab == tabPage4 && Modules.Exists(Modules.tab4_name)
                && Properties.Settings.Default.RadiantPanelsSuitable)
            {
                MethodInfo method = Modules.class_dll.GetMethod("Delete");
                method.Invoke(Modules.tab4_object, null);
                Modules.tab4_object = null;
                return;
            }
            if (tabControl.SelectedTab == tabPage6 && Modules.Exists(Modules.tab6_name)
                && Properties.Settings.Default.WwsSuitable)
            {
                MethodInfo method = Modules.class_dll.GetMethod("Delete");
                method.Invoke(Modules.tab6_object, null);
                Modules.tab6_object = null;
                return;
            }
            if (tabControl.SelectedTab == tabPage5 && Modules.Exists(Modules.tab5_name)
                && Properties.Settings.Default.SolarPanelsSuitable)
            {
                MethodInfo method = Modules.class_dll.GetMethod("Delete");
                method.Invoke(Modules.tab5_object, null);
                Modules.tab5_object = null;
                return;
            }
        }

        /// <summary>
        /// True until InitializeOther has filled and preselected the language list, so that initial
        /// selection does not save settings or show the restart message.
        /// </summary>
        bool is_first_lang = true;
        private void sel_language_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_first_lang)
                return;

            bool need_to_save = true;
            // Any item other than the English resource string counts as Italian; settings are
            // saved only when the culture name really changes, e.g. choosing English while lang is
            // already "en-GB" does nothing.
            if (sel_language.SelectedItem.ToString().Equals(Properties.Resources.lang_eng))
            {
                if (Properties.Settings.Default.lang.Equals("en-GB"))
                    need_to_save = false;
                else
                    Properties.Settings.Default.lang = "en-GB";
            }
            else
            {
                if (Properties.Settings.Default.lang.Equals("it-IT"))
                    need_to_save = false;
                else
                    Properties.Settings.Default.lang = "it-IT";
            }

            if (need_to_save)
            {
                Properties.Settings.Default.Save();
                // The new culture is read only in the constructor, hence the restart message.
                MessageBox.Show(Properties.Resources.restart_norrivex, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void sel_language_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is marked handled, so the list is changed only through the
            // drop-down.
            e.Handled = true;
        }

        private void changeUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Registration and user switching require the online database.
            if (!Properties.Settings.Default.DbOnline)
            {
                MessageBox.Show(Properties.Resources.connectToOnlineFirst, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Registrazione f = new Registrazione(this);
            f.ShowDialog();
            f.Dispose();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // exit is decided in the constructor, before the window is shown, so disposing here
            // ends the window without showing it.
            if (exit)
                Dispose();
        }

        private void CheckModuleToDownload()
        {
            // A value of length 0 or 1, such as the "-" written below, means no pending download.
            if (Properties.Settings.Default.DllToDownload.Length <= 1)
                return;
            String moduleName = Properties.Settings.Default.DllToDownload;
            // The pending entry is cleared and saved before any check, so the request is consumed
            // once even if the user is offline or the app is exiting.
            Properties.Settings.Default.DllToDownload = "-";
            Properties.Settings.Default.Save();
            if (exit)
                return;
            if (Properties.Settings.Default.DbOnline == false)
            {
                MessageBox.Show(Properties.Resources.no_update, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if(!DataLayer.IsOnlineConnected())
            {
                MessageBox.Show(Properties.Resources.no_update, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Called from Form1_Shown, so the download dialog opens over the already visible main
            // window.
            MaskDownload md = new MaskDownload(moduleName);
            md.ShowDialog();
        }

        /// <summary>
        /// Called after switching to the online database: a disabled or deleted user loses every
        /// stored identity field and both labels fall back to their bare prefixes.
        /// </summary>
        private void CheckUserValidity()
        {
            if (DataLayer.IsUserDisabled(Properties.Settings.Default.ID_user) ||
                !DataLayer.UserStillExists(Properties.Settings.Default.ID_user))
            {
                Properties.Settings.Default.UserName = String.Empty;
                Properties.Settings.Default.ID_user = -1;
                UserName = string.Empty;
                UserSurname = string.Empty;
                Properties.Settings.Default.UserSurname = string.Empty;
                Properties.Settings.Default.UserType = string.Empty;
                Properties.Settings.Default.Save();
                user.Text = Properties.Resources.user;
                userType.Text = Properties.Resources.userType;

                Properties.Settings.Default.Save();
                MessageBox.Show(Properties.Resources.userDisabled, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Registrazione r = new Registrazione(this);
                r.ShowDialog();
                // Registrazione stores the new user in settings; an empty name afterwards means
                // the dialog ended without a user, and the main window closes.
                if (Properties.Settings.Default.UserName.Equals(String.Empty))
                {
                    MessageBox.Show(Properties.Resources.no_reg_no_enter, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
            }
        }

        /// <summary>
        /// Guard shared with the constructor and CheckRegistration: whoever changes comboDB in code
        /// sets it first, so the resulting event is ignored once.
        /// </summary>
        bool is_first = true;
        private void comboDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_first)
            {
                is_first = false;
                return;
            }

            Cursor = Cursors.WaitCursor;
            // Selected item is compared with the resource strings that InitializeOther added,
            // index 0 online and index 1 offline.
            if (comboDB.SelectedItem.ToString().Equals(Properties.Resources.online))
            {
                //se mi voglio connettere al db online
                if (Properties.Settings.Default.DbOnline)
                {
                    Cursor = Cursors.Default;
                    return;
                }

                // On failure the combo is put back to offline with is_first set, so the revert
                // does not re-enter this logic.
                if (!DataLayer.IsOnlineConnected())
                {
                    MessageBox.Show(Properties.Resources.errorOnline, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    is_first = true;
                    comboDB.SelectedItem = Properties.Resources.offline;
                    Cursor = Cursors.Default;
                    return;
                }
                DataLayer.SetOnlineDB();
                CheckUserValidity();
                // false keeps the solar panels tab untouched, since RefreshTabPage skips it for a
                // database switch.
                RefreshTabPage(false);
            }
            else
            {
                //se sono online mi voglio connettere a db offline
                if (!Properties.Settings.Default.DbOnline)
                {
                    Cursor = Cursors.Default;
                    return;
                }
                DataLayer.SetOfflineDB();
                RefreshTabPage(false);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reloads the current module with the current settings by selecting Home and then the
        /// original tab again, which runs Deselected (teardown) and Selected (restart).
        /// </summary>
        public void RefreshTabPage(bool userChanged = true)
        {
            // Home and the documentation tab host no module, so there is nothing to reload.
            if (tabControl.SelectedTab == tabPage1 || tabControl.SelectedTab == tabPage7)
                return;

            // solar panels in home page doesn't need to be refreshed
            if (userChanged==false && tabControl.SelectedTab == tabPage5)
                return;
            

            // SelectedIndex is -1 when no tab is selected; then there is nothing to re-select.
            if (tabControl.SelectedIndex >= 0)
            {
                TabPage selectedTab = tabControl.SelectedTab;
                Cursor = Cursors.WaitCursor;
                // Example: on the sewer tab this runs DoYouSave and Delete for the sewer module,
                // then Start again with the new DbOnline value.
                tabControl.SelectTab(tabPage1);
                tabControl.SelectTab(selectedTab);
                Cursor = Cursors.Default;
            }
        }

        private void user_Click(object sender, EventArgs e)
        {
            DataUser du = new DataUser();
            du.ShowDialog();
            du.Dispose();
        }

        private void hide_Click(object sender, EventArgs e)
        {
            Boolean is_visible;
            // The button text is the toggle state: "<<" hides the header controls and shows ">>",
            // any other text shows them and restores "<<".
            if (hide.Text.Equals("<<"))
            {
                hide.Text = ">>";
                is_visible = false;
            }
            else
            {
                hide.Text = "<<";
                is_visible = true;
            }
            sel_language.Visible = is_visible;
            dbType.Visible = is_visible;
            comboDB.Visible = is_visible;
            changeUser.Visible = is_visible;
            userType.Visible = is_visible;
            user.Visible = is_visible;
        }

        private void website_redi_Click(object sender, EventArgs e)
        {
        }

        #region private utilities method(s)

        /// <summary>
        /// Returns false only when the online InfoDLL table records a newer version than the loaded
        /// assembly; offline mode, an unreachable server or a missing row all accept the installed
        /// module.
        /// </summary>
        private bool IsDLLVersionOk(Assembly assembly)
        {
            if (!Properties.Settings.Default.DbOnline)
            {
                return true;
            }
            if (!DataLayer.IsOnlineConnected())
            {
                return true;
            }
            // The selected tab's Tag names the module row; single quotes are doubled so the value
            // stays inside the SQL string literal.
            String query_dll = "select Versione from InfoDLL where NomeDll = '" + tabControl.SelectedTab.Tag.ToString().Replace("'", "''") + "'";
            DataLayer dl = new DataLayer();
            DataTable dt = dl.GetTableFromCmd(query_dll);
            if (dt.Rows.Count == 0)
            {
                // No version recorded online means there is nothing to compare against, so the
                // installed assembly is accepted.
                return true;
            }

            // Compared part by part, major first, as versions are.
            if (new Version(dt.Rows[0]["Versione"].ToString()) > assembly.GetName().Version)
                return false;
            return true;
        }

        #endregion private utilities method(s)

        private void Form1_Shown(object sender, EventArgs e)
        {
            // Runs after the first display, so a pending module download is offered once per start
            // over the visible main window.
            CheckModuleToDownload();
        }

    }
}
