/*
 * Returns the program to the state of a fresh start before each test: it reloads every user
 * setting from the user.config beside the test assembly, resets the database connection and the
 * module statics, and removes installed modules. The assembly attribute turns off parallel runs,
 * since all tests share these settings, the module folder and the database. The other helpers
 * build the main window for a saved user, copy a built module into the module folder, run one
 * parameterised SQL statement, and read fields or call methods by name through reflection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Norrivex;
using Norrivex.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norrivex.Tests
{
    /// <summary>
    /// Puts the program back in the state of a fresh start: the settings of a run here
    /// (stubs/user.config) and the statics that a start initialises.
    /// </summary>
    static class Env
    {
        /// <summary>
        /// Used by StoppedServerIsNotOnline; its connect timeout of two seconds keeps the failing
        /// attempt short.
        /// </summary>
        public const string DeadServer = "Data Source=127.0.0.1,1;Initial Catalog=NORRIVEX;User ID=norrivex;Password=norrivex;Connect Timeout=2";
        /// <summary>
        /// Two folders above the test assembly's folder; Install and WebZip build their paths under
        /// its build folder.
        /// </summary>
        public static readonly string Repository = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Env).Assembly.Location), "..", ".."));
        public static readonly string ModuleFolder = Path.Combine(Application.StartupPath, "Moduli");

        static Env()
        {
            // Exceptions thrown in event handlers reach the test instead of the thread exception
            // dialog. The mode can be set only before the first window is created, and Env is
            // first used in each test class's constructor, before any form.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        public static void Reset()
        {
            // Each setting element gives a name and a value string; the value is converted to the
            // property's type with its type converter under the invariant culture, so numbers and
            // booleans parse the same whatever culture is current.
            XDocument config = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(Env).Assembly.Location), "user.config"));
            foreach (XElement setting in config.Root.Element("userSettings").Element("Norrivex.Properties.Settings").Elements("setting"))
            {
                string name = setting.Attribute("name").Value;
                Type type = Settings.Default.Properties[name].PropertyType;
                Settings.Default[name] = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(setting.Element("value").Value);
            }
            Settings.Default.Save();
            // The UI culture follows the lang setting and so decides which resource strings the
            // tests compare against.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.lang);
            DataLayer.ONLINEConnString = Settings.Default.NORRIVEXConnectionString;
            // Clearing conn and the Modules statics drops what an earlier test's start left
            // behind, and deleting the module folder uninstalls every module.
            DataLayer.conn = string.Empty;
            if (Directory.Exists(ModuleFolder))
                Directory.Delete(ModuleFolder, true);
            Modules.class_dll = null;
            Modules.tab2_object = Modules.tab3_object = Modules.tab4_object = Modules.tab5_object = Modules.tab6_object = null;
        }

        /// <summary>A user saved by an earlier registration.</summary>
        public static void SavedUser(long id, string name, string surname, string type)
        {
            Settings.Default.ID_user = id;
            Settings.Default.UserName = name;
            Settings.Default.UserSurname = surname;
            Settings.Default.UserType = type;
            Settings.Default.Registered = true;
            Settings.Default.Save();
        }

        /// <summary>The main window, shown, of a start with an enabled user saved (Giulia Bianchi, ID 1).</summary>
        public static Form1 MainWindow()
        {
            SavedUser(1, "Giulia", "Bianchi", UserType.Generico);
            Form1 form1 = new Form1();
            form1.Show();
            return form1;
        }

        /// <summary>A module stand-in, as built, installed where the program keeps its modules.</summary>
        public static void Install(string module)
        {
            Directory.CreateDirectory(ModuleFolder);
            File.Copy(Path.Combine(Repository, "build", "stubs", "Modules", module, module + ".dll"), Path.Combine(ModuleFolder, module + ".dll"), true);
        }

        /// <summary>Changes the online database as its administrator would.</summary>
        public static void Sql(string command, string name, object value)
        {
            // Uses the settings connection string rather than DataLayer.ONLINEConnString, so it
            // still reaches the online database after a test switches DataLayer offline.
            using (var connection = new System.Data.SqlClient.SqlConnection(Settings.Default.NORRIVEXConnectionString))
            {
                connection.Open();
                var sql = new System.Data.SqlClient.SqlCommand(command, connection);
                sql.Parameters.AddWithValue(name, value);
                sql.ExecuteNonQuery();
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Looks the field up on the runtime type; for a missing name GetField returns null and
            // the call throws, and a wrong T throws on the cast.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            // GetMethod by name alone throws if the type has overloads of that name.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }
    }
}
