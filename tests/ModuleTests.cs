/*
 * Exercises the module tabs of the main window: starting and tearing down an installed module as
 * tabs change, downloading a module into the module folder, how failed downloads are reported, the
 * panel shown when a module cannot be downloaded or is out of date, and a download queued for the
 * next start. Tab and Shown reach a tab page and a named control inside its panel, and Download
 * returns the handler that reads the download window once it has finished. Tests that change the
 * online database undo the change in a finally block, since Env.Reset leaves the database alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    /// <summary>The module tabs, the download of a module and its update.</summary>
    public class ModuleTests
    {
        public ModuleTests()
        {
            Env.Reset();
        }

        static TabPage Tab(Form1 form1, int n)
        {
            return Env.Field<TabPage>(form1, "tabPage" + n);
        }

        static Control Shown(Form1 form1, int n, string name)
        {
            // Searches the tab's panel and all nested controls; null means the control is not on
            // the tab, and more than one match throws.
            return Env.Field<Panel>(form1, "panelTab" + n).Controls.Find(name, true).SingleOrDefault();
        }

        /// <summary>Waits for the download to end, then reads the list and the result, and closes.</summary>
        static Action<Form> Download(List<string> files, List<string> result)
        {
            return form =>
            {
                Panel panel = Ui.Find<Panel>(form, "panelResult");
                // The download runs while the window is open, so the list and labels are read only
                // after panelResult becomes visible.
                Ui.WaitFor(() => panel.Visible);
                // Each row becomes its trimmed text and image key, for example
                // Fognature/Moduli/Sewer.zip ok.
                files.AddRange(Ui.Find<ListView>(form, "list").Items.Cast<ListViewItem>().Select(i => i.Text.Trim() + " " + i.ImageKey));
                result.Add(Ui.Find<Label>(form, "lblResult").Text);
                result.Add(Ui.Find<ProgressBar>(form, "progressBar1").Value.ToString());
                Ui.Click(form, "btnClose");
            };
        }

        [Fact]
        public void TabStartsItsModuleAndLeavingOrClosingTearsItDown()
        {
            Env.Install("Sewer");
            Env.Install("RadiantPanels");
            Settings.Default.SewerSuitable = Settings.Default.RadiantPanelsSuitable = true;
            Form1 form1 = Env.MainWindow();

            form1.tabControl.SelectTab(Tab(form1, 4));
            // Selecting tab 4 starts its module, whose text reports the database state, the saved
            // user and the UI culture.
            Assert.Equal("Pannelli radianti: dbOnline True, user Giulia Bianchi, ID_user 1, type Generico, lang it-IT", Shown(form1, 4, "module").Text);
            form1.tabControl.SelectTab(Tab(form1, 2));
            // Moving to tab 2 removes tab 4's module and starts the sewer one.
            Assert.Null(Shown(form1, 4, "module"));
            Control module = Shown(form1, 2, "module");
            Assert.Equal("Fognature: lang ITA, dbOnline True, ID_user 1", module.Text);

            form1.tabControl.SelectTab(Tab(form1, 1));
            // Leaving the tab detaches the module, which records its save in its text, and clears
            // Modules.tab2_object.
            Assert.Null(module.Parent);
            Assert.EndsWith("(saved)", module.Text);
            Assert.Null(Modules.tab2_object);

            form1.tabControl.SelectTab(Tab(form1, 2));
            module = Shown(form1, 2, "module");
            Assert.NotNull(module);
            // Closing the window tears down the module on the current tab in the same way.
            form1.Close();
            Assert.Null(module.Parent);
            Assert.EndsWith("(saved)", module.Text);
        }

        [Fact]
        public void DownloadUnpacksTheModuleEnablesItAndStartsIt()
        {
            // A module's own settings survive a new download; its other files are replaced.
            Directory.CreateDirectory(Env.ModuleFolder);
            // A settings file and a damaged dll already sit in the module folder; only the dll is
            // expected to be replaced.
            File.WriteAllText(Path.Combine(Env.ModuleFolder, "Sewer.ini"), "unit=cm");
            File.WriteAllText(Path.Combine(Env.ModuleFolder, "Sewer.dll"), "not a module");
            Form1 form1 = Env.MainWindow();
            form1.tabControl.SelectTab(Tab(form1, 2));
            var files = new List<string>();
            var result = new List<string>();

            var seen = Ui.Run(() => Ui.Click(form1, "btnDownload"), Download(files, result));

            Assert.Equal(new[] { "MaskDownload" }, seen);
            // The list names each extracted file and then the zip itself, all marked ok.
            Assert.Equal(new[] { "Fognature/Moduli/Sewer.zip/Sewer.ini ok", "Fognature/Moduli/Sewer.zip/Sewer.dll ok", "Fognature/Moduli/Sewer.zip ok" }, files);
            Assert.Equal(new[] { Resources.ok_download, "100" }, result);
            Assert.True(Settings.Default.SewerSuitable);
            // The zip carries its own Sewer.ini, yet the existing one keeps its content, and the
            // zip is gone after extraction.
            Assert.Equal("unit=cm", File.ReadAllText(Path.Combine(Env.ModuleFolder, "Sewer.ini")));
            Assert.False(File.Exists(Path.Combine(Env.ModuleFolder, "Sewer.zip")));
            Assert.Equal("Fognature: lang ITA, dbOnline True, ID_user 1", Shown(form1, 2, "module").Text);
            form1.Dispose();
        }

        /// <summary>Puts a module's zip in a web folder of its own, under build/web.</summary>
        static void WebZip(string folder, byte[] zip)
        {
            // One web folder per case, so each case key in the failure test picks its own zip.
            string path = Path.Combine(Env.Repository, "build", "web", folder, "Idrosanitario", "Moduli");
            Directory.CreateDirectory(path);
            File.WriteAllBytes(Path.Combine(path, "WasteWaterSystems.zip"), zip);
        }

        [Fact]
        public void FailedDownloadGivesTheErrorAndDisablesTheModule()
        {
            WebZip("NonZip", System.Text.Encoding.ASCII.GetBytes("not a zip"));
            // A zip whose second entry has a damaged header: the first entry extracts, the second not.
            var stream = new MemoryStream();
            // leaveOpen true keeps the stream usable after the archive is disposed, which is when
            // the archive writes its central directory.
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (string name in new[] { "WasteWaterSystems.dll", "Leggimi.txt" })
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                        writer.Write(name);
            }
            byte[] zip = stream.ToArray();
            // Looks for the zip local file header signature PK 3 4 from offset 4, skipping the
            // first entry's header at offset 0; for a 100-byte array i runs from 4 to 95, so i + 3
            // stays inside it.
            int second = Enumerable.Range(4, zip.Length - 8).First(i => zip[i] == 'P' && zip[i + 1] == 'K' && zip[i + 2] == 3 && zip[i + 3] == 4);
            // Breaking that signature makes the second entry unreadable while the first still
            // extracts.
            zip[second] = (byte)'X';
            WebZip("EntryDamaged", zip);
            const string zipFile = "Idrosanitario/Moduli/WasteWaterSystems.zip";
            var cases = new Dictionary<string, string[]>
            {
                // A file missing from the web folder, a file that is no zip, a zip with a damaged entry.
                { "Mancante", new[] { zipFile + " error" } },
                { "NonZip", new string[0] },
                { "EntryDamaged", new[] { zipFile + "/WasteWaterSystems.dll ok", zipFile + "/Leggimi.txt error", zipFile + " error" } },
            };
            Form1 form1 = Env.MainWindow();
            form1.tabControl.SelectTab(Tab(form1, 6));

            foreach (var download in cases)
            {
                // The download address ends in the case key, so each case fetches from its own
                // folder; no folder is written for Mancante.
                Settings.Default.UrlDownload = "http://127.0.0.1:18080/" + download.Key + "/";
                // Set true before every case, so the false asserted afterwards comes from that
                // case's failed download.
                Settings.Default.WwsSuitable = true;
                var files = new List<string>();
                var result = new List<string>();

                Ui.Run(() => Ui.Click(form1, "btnDownload"), Download(files, result));

                // A file that is no zip lists no rows, while the damaged zip lists its first entry
                // ok and its second entry and the zip as errors.
                Assert.Equal(download.Value, files);
                Assert.Equal(Resources.error_download, result[0]);
                Assert.False(Settings.Default.WwsSuitable);
                // After a failure the download button is still on the tab.
                Assert.NotNull(Shown(form1, 6, "btnDownload"));
            }
            form1.Dispose();
        }

        [Fact]
        public void DownloadPanelSaysWhenItCannotDownload()
        {
            Form1 form1 = Env.MainWindow();
            try
            {
                // Marks the solar panel module as not downloadable; the finally block sets it
                // back, since the database outlives the test.
                Env.Sql("update InfoDLL set Scaricabile = 0 where NomeDll = @name", "@name", "Pannelli_solari");
                form1.tabControl.SelectTab(Tab(form1, 5));
                Assert.False(Shown(form1, 5, "btnDownload").Visible);
                Assert.Equal(Resources.module_not_download, Shown(form1, 5, "lblWhatNow").Text);
            }
            finally
            {
                Env.Sql("update InfoDLL set Scaricabile = 1 where NomeDll = @name", "@name", "Pannelli_solari");
            }

            form1.tabControl.SelectTab(Tab(form1, 1));
            // Tab 1 is selected before going offline, so tab 3 is entered fresh under the local
            // database.
            DataLayer.SetOfflineDB();
            form1.tabControl.SelectTab(Tab(form1, 3));
            Assert.False(Shown(form1, 3, "btnDownload").Visible);
            Assert.Equal(Resources.connect_online, Shown(form1, 3, "lblWhatNow").Text);
            form1.Dispose();
        }

        [Fact]
        public void OlderModuleShowsTheUpdatePanelOnlyOnline()
        {
            Env.Install("Sewer");
            Settings.Default.SewerSuitable = true;
            Form1 form1 = Env.MainWindow();
            try
            {
                // A version newer than the installed module's makes the tab show the update
                // warning and the download button instead of starting the module.
                Env.Sql("update InfoDLL set Versione = @version where NomeDll = 'Fognature'", "@version", "1.0.1.0");
                form1.tabControl.SelectTab(Tab(form1, 2));
                Assert.Null(Shown(form1, 2, "module"));
                Assert.Equal(Resources.update_module, Shown(form1, 2, "lblWarning").Text);
                Assert.True(Shown(form1, 2, "btnDownload").Visible);

                form1.tabControl.SelectTab(Tab(form1, 1));
                DataLayer.SetOfflineDB();
                // Offline, the same module starts instead of the update panel.
                form1.tabControl.SelectTab(Tab(form1, 2));
                Assert.NotNull(Shown(form1, 2, "module"));

                form1.tabControl.SelectTab(Tab(form1, 1));
                DataLayer.SetOnlineDB();
                // An older version with a two-digit part: still older than the module's 1.0.0.0.
                Env.Sql("update InfoDLL set Versione = @version where NomeDll = 'Fognature'", "@version", "0.11.0.0");
                form1.tabControl.SelectTab(Tab(form1, 2));
                // The module starts, so no update is asked for.
                Assert.NotNull(Shown(form1, 2, "module"));

                // Closing the window on the update panel has no module to tear down.
                form1.tabControl.SelectTab(Tab(form1, 1));
                Env.Sql("update InfoDLL set Versione = @version where NomeDll = 'Fognature'", "@version", "1.0.1.0");
                form1.tabControl.SelectTab(Tab(form1, 2));
                // On the update panel the catalogue button is hidden, and closing the window must
                // not fail without a running module.
                Assert.False(Env.Field<Button>(form1, "catalog_sewer").Visible);
                form1.Close();
            }
            finally
            {
                // Puts back the version that matches the installed module, for later tests.
                Env.Sql("update InfoDLL set Versione = @version where NomeDll = 'Fognature'", "@version", "1.0.0.0");
            }
            form1.Dispose();
        }

        [Fact]
        public void UpdateAskedForDownloadsAtTheNextStart()
        {
            Settings.Default.DllToDownload = "Fognature";
            var files = new List<string>();
            var result = new List<string>();
            Form1 form1 = null;

            // With DllToDownload set, building the main window first opens the download window;
            // Form1 is expected only after it.
            var seen = Ui.Run(() => form1 = Env.MainWindow(), Download(files, result), main => { });

            Assert.Equal(new[] { "MaskDownload", "Form1" }, seen);
            Assert.Equal(Resources.ok_download, result[0]);
            // After the download the queued name is reset to "-".
            Assert.Equal("-", Settings.Default.DllToDownload);
            Assert.True(File.Exists(Path.Combine(Env.ModuleFolder, "Sewer.dll")));
            form1.Dispose();
        }
    }
}
