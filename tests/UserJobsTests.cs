/*
 * Drives the user-facing windows end to end: registration with its checks and country lists,
 * licence, login, user data, change of user, the database switch, the language choice and the
 * toolbar toggle. Each test opens a window and answers the windows that follow through Ui.Run,
 * typing and clicking by control name. Results are read back from the Utente table,
 * Settings.Default and Form1's labels.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    /// <summary>Registration, licence, login, user data, change of user, database and language.</summary>
    public class UserJobsTests
    {
        /// <summary>
        /// Runs before every test, since xUnit builds a new instance for each.
        /// </summary>
        public UserJobsTests()
        {
            Env.Reset();
        }

        /// <summary>
        /// Builds an answer that fills the whole registration window and presses register; only the
        /// name, the three mail parts and the licence tick vary. Country is chosen before region,
        /// and region before province, because each choice refills the next list, as the country
        /// test shows.
        /// </summary>
        static Action<Form> Register(string name, string user, string domain, string tld, bool licence)
        {
            return form =>
            {
                Ui.Type(form, "text_name", name);
                Ui.Type(form, "text_surname", "Rossi");
                Ui.Type(form, "mail1", user);
                Ui.Type(form, "mail2", domain);
                Ui.Type(form, "mail3", tld);
                Ui.Type(form, "text_phone", "06 1234567");
                Ui.Choose(form, "comboCountry", Resources.italy);
                Ui.Choose(form, "comboRegion", "Lazio");
                Ui.Choose(form, "comboProvince", "Roma");
                Ui.Find<ComboBox>(form, "combo_business").SelectedIndex = 0;
                Ui.Find<CheckBox>(form, "checkLicense").Checked = licence;
                Ui.Click(form, "register");
            };
        }

        [Fact]
        public void RegistrationStoresTheUserWithTheTypeOfItsMail()
        {
            Form1 form1 = Env.MainWindow();
            // The mail user part agente is what the test expects to make the stored type Agente.
            var seen = Ui.Run(() => new Registrazione(form1).ShowDialog(), Register("Mario", "agente", "example", "it", true), Ui.Ok);

            Assert.Equal(new[] { "Registrazione", Resources.reg_complete }, seen);
            DataRow row = new DataLayer().GetRecords("Utente", "email", "agente@example.it").Rows.Cast<DataRow>().Single();
            Assert.Equal("Roma", row["Provincia"]);
            Assert.Equal(true, row["Paese"]);
            Assert.Equal(UserType.Agente, row["Tipo"]);
            Assert.Equal(Convert.ToInt64(row["ID"]), Settings.Default.ID_user);
            Assert.Equal("Mario", Settings.Default.UserName);
            Assert.Equal(Resources.user + " Mario", form1.user.Text);
            Assert.Equal(Resources.userType + " " + Resources.agente, form1.userType.Text);
            Assert.True(form1.Enabled);
            form1.Dispose();
        }

        [Fact]
        public void RegistrationRefusesEachBadEntry()
        {
            Form1 form1 = Env.MainWindow();
            Registrazione registration = new Registrazione(form1);
            // One answer makes four attempts in the same window; each refusal opens a message box
            // while its click runs, and Ui.Run answers it with the next Ui.Ok from its timer.
            var seen = Ui.Run(() => registration.ShowDialog(), form =>
            {
                Register("", "mario", "example", "it", true)(form);
                Register("Mario", "mario", "example", "i", true)(form);
                Register("Mario", "mario", "example", "it", false)(form);
                // Written with capitals, yet expected to be refused as the address already stored
                // for giulia.bianchi.
                Register("Mario", "Giulia.Bianchi", "example", "it", true)(form);
                form.Close();
            }, Ui.Ok, Ui.Ok, Ui.Ok, Ui.Ok);

            Assert.Equal(new[] { "Registrazione", Resources.empty_fields, Resources.mail_incorrect, Resources.no_licenza, Resources.mail_double }, seen);
            Assert.Empty(new DataLayer().GetRecords("Utente", "email", "mario@example.it").Rows);
            form1.Dispose();
        }

        [Fact]
        public void OtherCountryClearsRegionAndProvince()
        {
            Form1 form1 = Env.MainWindow();
            // Asserts run inside the answer: a failure there is caught by Ui.Run, the window is
            // dismissed and the failure is rethrown once ShowDialog returns.
            Ui.Run(() => new Registrazione(form1).ShowDialog(), form =>
            {
                Ui.Choose(form, "comboCountry", Resources.italy);
                Ui.Choose(form, "comboRegion", "Valle d'Aosta");
                Assert.Equal(new object[] { "Aosta" }, Ui.Find<ComboBox>(form, "comboProvince").Items.Cast<object>());
                // Switching to other countries must disable and clear the region and empty the
                // provinces, while the business list stays filled.
                Ui.Choose(form, "comboCountry", Resources.otherCountries);
                Assert.False(Ui.Find<ComboBox>(form, "comboRegion").Enabled);
                Assert.Null(Ui.Find<ComboBox>(form, "comboRegion").SelectedItem);
                Assert.Empty(Ui.Find<ComboBox>(form, "comboProvince").Items);
                Assert.Contains("Idraulico", Ui.Find<ComboBox>(form, "combo_business").Items.Cast<object>());
                form.Close();
            });
            form1.Dispose();
        }

        [Fact]
        public void AcceptingTheLicenceTicksTheBox()
        {
            Form1 form1 = Env.MainWindow();
            Registrazione registration = new Registrazione(form1);
            // The first answer opens the licence window from the registration; Ui.Run hands that
            // new window to the second answer.
            var seen = Ui.Run(() => registration.ShowDialog(),
                form => Env.Call(form, "linkLicense_LinkClicked", null, null),
                license =>
                {
                    Assert.Equal(Resources.testoLicenza, Ui.Find<TextBox>(license, "text_license").Text);
                    Ui.Click(license, "accept");
                    Assert.True(Env.Field<CheckBox>(registration, "checkLicense").Checked);
                    registration.Close();
                });

            Assert.Equal(new[] { "Registrazione", "License" }, seen);
            form1.Dispose();
        }

        [Fact]
        public void LoginRefusesUnknownAndDisabledMailsAndLogsInAnEnabledOne()
        {
            // Anna, saved with ID 3, is replaced by the login below, which leaves ID 1 and
            // Giulia's data in the settings.
            Env.SavedUser(3, "Anna", "Neri", UserType.Interno);
            Form1 form1 = new Form1();
            Action<Form, string> login = (form, user) =>
            {
                Ui.Type(form, "mail1", user);
                Ui.Type(form, "mail2", "example");
                Ui.Type(form, "mail3", "it");
                Ui.Click(form, "login");
            };
            // The login link opens a Login window. Its three tries give mail_not_present for an
            // unknown mail, userDisabled for luca.verdi and a login for giulia.bianchi. The two
            // Ui.Ok answers close the two refusal boxes.
            var seen = Ui.Run(() => new Registrazione(form1).ShowDialog(),
                form => Env.Call(form, "login_LinkClicked", null, null),
                form =>
                {
                    login(form, "nessuno");
                    login(form, "luca.verdi");
                    login(form, "giulia.bianchi");
                }, Ui.Ok, Ui.Ok);

            Assert.Equal(new[] { "Registrazione", "Login", Resources.mail_not_present, Resources.userDisabled }, seen);
            Assert.Equal(1, Settings.Default.ID_user);
            Assert.Equal("Bianchi", Settings.Default.UserSurname);
            Assert.True(Settings.Default.Registered);
            Assert.Equal(Resources.user + " Giulia", form1.user.Text);
            Assert.Equal(Resources.userType + " " + Resources.generico, form1.userType.Text);
            form1.Dispose();
        }

        [Fact]
        public void UserDataShowsTheOnlineFieldsOnlyOnline()
        {
            Form1 form1 = Env.MainWindow();
            string mail = null, banner = null;
            // The mail and banner state are copied out and checked after Run returns, so the
            // online window can be compared with the offline one opened next.
            Ui.Run(() => Env.Call(form1, "user_Click", null, null), form =>
            {
                mail = Ui.Find<TextBox>(form, "email").Text;
                banner = Ui.Find<Label>(form, "areOffline").Visible.ToString();
                Assert.Equal("Lombardia", Ui.Find<TextBox>(form, "textRegion").Text);
                Assert.Equal(Resources.italy, Ui.Find<TextBox>(form, "textCountry").Text);
                Ui.Click(form, "close");
            });
            Assert.Equal("giulia.bianchi@example.it", mail);
            Assert.Equal("False", banner);

            DataLayer.SetOfflineDB();
            Ui.Run(() => Env.Call(form1, "user_Click", null, null), form =>
            {
                mail = Ui.Find<TextBox>(form, "email").Text;
                banner = Ui.Find<Label>(form, "areOffline").Visible.ToString();
                Assert.Equal("Giulia", Ui.Find<TextBox>(form, "text_name").Text);
                Ui.Click(form, "close");
            });
            // Offline, the mail box is empty and the offline banner shows, while the name is still
            // filled.
            Assert.Equal("", mail);
            Assert.Equal("True", banner);
            Assert.True(form1.Enabled);
            form1.Dispose();
        }

        [Fact]
        public void ChangeUserNeedsTheOnlineDatabase()
        {
            Form1 form1 = Env.MainWindow();
            DataLayer.SetOfflineDB();
            // Offline, change of user only tells the user to connect first; online it opens the
            // registration, which the answer closes.
            Assert.Equal(new[] { Resources.connectToOnlineFirst }, Ui.Run(() => Env.Call(form1, "changeUser_LinkClicked", null, null), Ui.Ok));

            DataLayer.SetOnlineDB();
            Assert.Equal(new[] { "Registrazione" }, Ui.Run(() => Env.Call(form1, "changeUser_LinkClicked", null, null), f => f.Close()));
            form1.Dispose();
        }

        [Fact]
        public void DatabaseSwitchRefusesAnUnreachableServer()
        {
            // Set before the window is built so the database combo starts on offline.
            Settings.Default.DbOnline = false;
            Form1 form1 = Env.MainWindow();
            ComboBox combo = Env.Field<ComboBox>(form1, "comboDB");
            Assert.Equal(Resources.offline, combo.SelectedItem);

            DataLayer.ONLINEConnString = Env.DeadServer;
            // Setting the selection runs the switch at once; with the dead server the error is
            // shown and the combo goes back to offline.
            Assert.Equal(new[] { Resources.errorOnline }, Ui.Run(() => combo.SelectedItem = Resources.online, Ui.Ok));
            Assert.Equal(Resources.offline, combo.SelectedItem);
            Assert.False(Settings.Default.DbOnline);

            DataLayer.ONLINEConnString = Settings.Default.NORRIVEXConnectionString;
            // No answers are given, and the empty result shows that no window opened for a working
            // server.
            Assert.Empty(Ui.Run(() => combo.SelectedItem = Resources.online));
            Assert.True(Settings.Default.DbOnline);
            Assert.Equal(DataLayer.ONLINEConnString, DataLayer.conn);

            combo.SelectedItem = Resources.offline;
            Assert.False(Settings.Default.DbOnline);
            Assert.Equal(Settings.Default.LocalDBConnectionString, DataLayer.conn);
            form1.Dispose();
        }

        [Fact]
        public void ChosenLanguageIsSavedAndShownAtTheNextStart()
        {
            Form1 form1 = Env.MainWindow();
            // English is saved as en-GB, and the only window is a restart notice.
            var seen = Ui.Run(() => Env.Field<ComboBox>(form1, "sel_language").SelectedItem = Resources.lang_eng, Ui.Ok);
            Assert.Equal(new[] { Resources.restart_norrivex }, seen);
            Assert.Equal("en-GB", Settings.Default.lang);
            form1.Dispose();

            // A new Form1 reads the saved language: the expected texts are English literals, and
            // Resources now resolves to English as well.
            form1 = new Form1();
            Assert.Equal("User Giulia", form1.user.Text);
            Assert.Equal("en", Resources.actual_lang);
            string title = null;
            Ui.Run(() => Env.Call(form1, "user_Click", null, null), f => { title = f.Text; f.Close(); });
            Assert.Equal("User data", title);
            form1.Dispose();
        }

        [Fact]
        public void HideButtonHidesAndShowsTheToolbar()
        {
            // The hide button toggles its text between >> and << and the visibility of the toolbar
            // labels, such as the user label.
            Form1 form1 = Env.MainWindow();
            Button hide = Env.Field<Button>(form1, "hide");
            hide.PerformClick();
            Assert.Equal(">>", hide.Text);
            Assert.False(form1.user.Visible);
            hide.PerformClick();
            Assert.Equal("<<", hide.Text);
            Assert.True(form1.user.Visible);
            form1.Dispose();
        }
    }
}
