using System.Windows.Forms;
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Env.Reset();
            DataLayer.ONLINEConnString = Env.DeadServer;
        }

        [Fact]
        public void NoUserAndNoServerSaysNoEnterAndDoesNotOpen()
        {
            Form1 form1 = null;
            var seen = Ui.Run(() => form1 = new Form1(), Ui.Ok);

            Assert.Equal(new[] { Resources.no_enter }, seen);
            Assert.True(form1.exit);
            form1.Dispose();
        }

        [Fact]
        public void SavedUserAndNoServerSaysErrorOnlineAndSwitchesToLocal()
        {
            Env.SavedUser(7, "Mario", "Rossi", UserType.Agente);
            Form1 form1 = null;
            var seen = Ui.Run(() => form1 = new Form1(), Ui.Ok);

            Assert.Equal(new[] { Resources.errorOnline }, seen);
            Assert.False(form1.exit);
            Assert.False(Settings.Default.DbOnline);
            Assert.Equal(Settings.Default.LocalDBConnectionString, DataLayer.conn);
            Assert.Equal(Resources.offline, Env.Field<ComboBox>(form1, "comboDB").SelectedItem);
            Assert.Equal(Resources.user + " Mario", form1.user.Text);
            Assert.Equal(Resources.userType + " " + Resources.agente, form1.userType.Text);
            form1.Dispose();
        }
    }
}
