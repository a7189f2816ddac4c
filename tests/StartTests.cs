/*
 * Starts Form1 under different saved users and database states and checks which windows it shows,
 * and in what order. It also checks what it leaves behind in the settings, the connection and the
 * labels. Ui.Run answers each window as it appears and returns the message box texts and form type
 * names it saw, so each expected array is the exact sequence of windows.
 */
using System.Windows.Forms;
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    public class StartTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so Env.Reset runs before each one.
        /// </summary>
        public StartTests()
        {
            Env.Reset();
        }

        [Fact]
        public void NoUserAndNoServerSaysNoEnterAndDoesNotOpen()
        {
            DataLayer.ONLINEConnString = Env.DeadServer;
            Form1 form1 = null;
            // With no saved user and the server unreachable, the only window is the no_enter box,
            // and the form is left with exit set.
            var seen = Ui.Run(() => form1 = new Form1(), Ui.Ok);

            Assert.Equal(new[] { Resources.no_enter }, seen);
            Assert.True(form1.exit);
            form1.Dispose();
        }

        [Fact]
        public void SavedUserAndNoServerSaysErrorOnlineAndSwitchesToLocal()
        {
            DataLayer.ONLINEConnString = Env.DeadServer;
            Env.SavedUser(7, "Mario", "Rossi", UserType.Agente);
            Form1 form1 = null;
            var seen = Ui.Run(() => form1 = new Form1(), Ui.Ok);

            Assert.Equal(new[] { Resources.errorOnline }, seen);
            Assert.False(form1.exit);
            Assert.False(Settings.Default.DbOnline);
            Assert.Equal(Settings.Default.LocalDBConnectionString, DataLayer.conn);
            Assert.Equal(Resources.offline, Env.Field<ComboBox>(form1, "comboDB").SelectedItem);
            // Only the first name reaches the label; the saved surname Rossi does not.
            Assert.Equal(Resources.user + " Mario", form1.user.Text);
            Assert.Equal(Resources.userType + " " + Resources.agente, form1.userType.Text);
            form1.Dispose();
        }
    
        [Fact]
        public void NoUserOnlineOpensTheRegistration()
        {
            Form1 form1 = null;
            // Closing without a user asks: No keeps the registration open, Yes ends the program.
            var seen = Ui.Run(() => form1 = new Form1(), f => { f.Close(); f.Close(); }, Ui.Press(DialogResult.No), Ui.Press(DialogResult.Yes), Ui.Ok);

            // The registration shows as its type name because it has no msgbox_text field for
            // Ui.Describe; the two close prompts are the ones answered No and Yes.
            Assert.Equal(new[] { "Registrazione", Resources.close_registration, Resources.close_registration, Resources.no_reg_no_enter }, seen);
            Assert.True(form1.exit);
            Assert.True(Settings.Default.DbOnline);
            form1.Dispose();
        }

        [Fact]
        public void DeletedUserIsClearedAndSentToRegistration()
        {
            Env.SavedUser(999, "Nessuno", "Nessuno", UserType.Generico);
            Form1 form1 = null;
            var seen = Ui.Run(() => form1 = new Form1(), f => f.Close(), Ui.Press(DialogResult.Yes), Ui.Ok);

            Assert.Equal(new[] { "Registrazione", Resources.close_registration, Resources.no_reg_no_enter }, seen);
            Assert.Equal(-1, Settings.Default.ID_user);
            Assert.True(form1.exit);
            form1.Dispose();
        }

        [Fact]
        public void DisabledUserIsToldAndSentToRegistration()
        {
            Env.SavedUser(2, "Luca", "Verdi", UserType.Agente);
            Form1 form1 = null;
            // The disabled notice comes before the registration opens, so the first answer is an
            // Ok for it.
            var seen = Ui.Run(() => form1 = new Form1(), Ui.Ok, f => f.Close(), Ui.Press(DialogResult.Yes), Ui.Ok);

            Assert.Equal(new[] { Resources.userDisabled, "Registrazione", Resources.close_registration, Resources.no_reg_no_enter }, seen);
            Assert.Equal(string.Empty, Settings.Default.UserName);
            form1.Dispose();
        }
    }
}
