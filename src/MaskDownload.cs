/*
 * Downloads the files listed for one module in a database, shows each result in a list, and
 * records in the application settings whether the module is usable. Showing the form starts a
 * BackgroundWorker whose DoWork reads the file rows, downloads each one through Start_download
 * and, for zip files, extracts it through UnZip. List and progress-bar updates are sent back to
 * the UI thread with Invoke. The isProgressbarZip field is shared by the worker and
 * UpdateProgressBar and decides which bar a percentage goes to, so it must be set before each
 * Invoke. When the worker ends, RunWorkerCompleted shows a positive or negative result, fills the
 * bars and calls SetOnModule or SetOffModule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    public partial class MaskDownload : Form
    {
        /// <summary>
        /// File-name prefix inside a zip that marks an entry as not replacing an existing file;
        /// UnZip strips it from the extracted name.
        /// </summary>
        private const string noOverwrite = "_NOSVSCR_";
        private string moduleName;
        /// <summary>
        /// Designer size, kept so RunWorkerCompleted can restore the 60 pixels of height the
        /// constructor hides.
        /// </summary>
        private Size full_size;
        private ImageList imageList;
        DataTable data;

        /// <summary>
        /// Base for remote files; Start_download joins it with the relative path built in DoWork.
        /// </summary>
        private string url_download = Settings.Default.UrlDownload;

        /// <summary>
        /// Remote folder read from InfoDLL and put in front of every file path in DoWork.
        /// </summary>
        private string folderWeb;
        private string okIcon = "ok";
        private string errorIcon = "error";
        private bool allOk;

        /// <summary>
        /// Separator used inside zip entry names; an entry whose name ends with it is a directory
        /// and is skipped.
        /// </summary>
        private Char separatorEntry = '/';
        /// <summary>
        /// True while a .zip is being handled, so UpdateProgressBar writes to progressBarZip
        /// instead of progressBar1. It is written on the worker thread and read on the UI thread
        /// through Invoke.
        /// </summary>
        private bool isProgressbarZip;

        public MaskDownload(string moduleName)
        {
            InitializeComponent();

            lblZipPerc.Text = string.Empty;
            this.moduleName = moduleName;
            full_size = this.Size;
            // Hides the bottom 60 pixels until the work has ended.
            this.Size = new Size(this.Size.Width, this.Size.Height - 60);
            imageList = new ImageList();
            // These keys are the ImageKey values UpdateList assigns.
            imageList.Images.Add(errorIcon, Properties.Resources.error16);
            imageList.Images.Add(okIcon, Properties.Resources.ok16);
            list.SmallImageList = imageList;
            isProgressbarZip = false;

        }
               
        //control invocation must be executed in the same thread of the control is running
        private delegate void UpdateListDelegate(string url, bool completed);
        
        /// <summary>
        /// Runs on the UI thread: appends one row with the ok or error icon and scrolls it into
        /// view.
        /// </summary>
        private void UpdateList(string url, bool completed)
        {
            list.Items.Add("   " + url);

            if(completed)
            {
                list.Items[list.Items.Count - 1].ImageKey = okIcon;
            }
            else
            {
                list.Items[list.Items.Count - 1].ImageKey = errorIcon;
            }

            list.EnsureVisible(list.Items.Count - 1);

        }

        private delegate void UpdateProgressBarDelegate(int perc);

        private void UpdateProgressBar(int perc)
        {
            
            // Example: with the flag false, a value of 40 sets progressBar1 to 40 and the label to
            // "40%", and clears the zip bar left over from the previous file.
            if (!isProgressbarZip)
            {
                progressBarZip.Value = 0;
                lblZipPerc.Text = string.Empty;
                progressBar1.Value = perc;
                lblPerc.Text = perc.ToString() + "%";
            }
            else
            {
                progressBarZip.Value = perc;
                lblZipPerc.Text = perc.ToString() + "%";
            }

        }

        private void MaskDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Downloads one file under the application folder and, for a .zip, extracts it and deletes
        /// the archive. It returns false on a WebException or a failed extraction. Other exceptions
        /// are not caught here: they end the background work and reach RunWorkerCompleted as
        /// e.Error.
        /// </summary>
        public bool Start_download(string url_file, string destPath, bool showZipFiles)
        {
            bool completed = true;
            string path = System.IO.Path.Combine(url_download, url_file);

            using (var webClient = new WebClient())
            {
                try
                {
                    Uri uri = new Uri(path);

                    string full_DestPath = System.IO.Path.Combine(Application.StartupPath, destPath);
                    string path_folder;

                    // Only the first segment of destPath is used. For "Data\sub\pack.zip" the
                    // folder is StartupPath\Data, which is created if missing, and the zip is
                    // extracted there rather than into Data\sub.
                    if (destPath.Contains(System.IO.Path.DirectorySeparatorChar))
                    {
                        path_folder = destPath.Split(System.IO.Path.DirectorySeparatorChar)[0];
                        path_folder = System.IO.Path.Combine(Application.StartupPath, path_folder);

                    }
                    else
                    {
                        path_folder = Application.StartupPath;
                    }

                    if (!Directory.Exists(path_folder))
                    {
                        System.IO.Directory.CreateDirectory(path_folder);
                    }

                    // Set before UnZip so that its progress reaches the zip bar; the comparison
                    // ignores case, so ".ZIP" also matches.
                    if (full_DestPath.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                    {
                        isProgressbarZip = true;
                    }
                    else
                    {
                        isProgressbarZip = false;
                    }

                    
                    webClient.DownloadFile(uri.AbsoluteUri, full_DestPath);

                    if (isProgressbarZip)
                    {
                        // The zip counts as downloaded only when every entry is extracted.
                        completed = UnZip(full_DestPath, path_folder, url_file, showZipFiles);
                        /*elimino il file zip*/
                        try
                        {   
                            // A failed delete is ignored and does not change the result.
                            System.IO.File.Delete(full_DestPath);
                        }
                        catch (Exception) { }
                    }
                    

                }
                catch (WebException) { completed = false; }
            }

            try
            {
                // Adds one row per downloaded file, zip included, after any rows for its entries;
                // a failed Invoke is ignored.
                this.list.Invoke(new UpdateListDelegate(UpdateList), url_file, completed);
            }
            catch { }

            return completed;
        }

        /*itera sulle: directory, sottodirectory e file all'interno dello zip, 
        le estrae nella corrispondente sottodirectory e dove non esistono le crea*/
        private bool UnZip(string zipPath, string whereExtractPath,  string url_file, bool showZipFiles)
        {
            // Turns false if any entry fails, but the remaining entries are still extracted.
            bool result = true;
            // The trailing separator makes the prefix check reject sibling folders: the root
            // C:\App\Data\ is not a prefix of C:\App\Data2\x.
            string extractRoot = Path.GetFullPath(whereExtractPath);
            if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                extractRoot += Path.DirectorySeparatorChar;
            }

            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                int total = 0;
                int val = 0;
                // The first pass counts only file entries, so the percentage reaches 100 at the
                // last file. Both passes use the same filter, so total is nonzero whenever the
                // second pass reports progress.
                for (int i = 0; i < archive.Entries.Count; i++)
                {
                    var entry = archive.Entries[i];

                    if (!entry.FullName.EndsWith(separatorEntry.ToString()))
                    {
                        total++;
                    }

                }

                for (int i = 0; i < archive.Entries.Count; i++)
                {
                    var entry = archive.Entries[i];

                    if (!entry.FullName.EndsWith(separatorEntry.ToString()))
                    {

                        val++;
                        string entryFullName = entry.FullName;
                        string entryName = entry.Name;
                        bool overWrite;
                        bool entryResult;

                        // Replace removes every occurrence of the prefix from the full name, not
                        // only from the file-name part.
                        if (entry.Name.StartsWith(noOverwrite))
                        {
                            entryFullName = entry.FullName.Replace(noOverwrite, string.Empty);
                            entryName = entry.Name.Replace(noOverwrite, string.Empty);
                            overWrite = false;
                        }
                        else
                        {
                            overWrite = true;
                        }
                        
                        string completePath_file;
                        string full_path;

                        try
                        {
                            // Entry names use '/' and are converted to the platform separator;
                            // GetFullPath resolves ".." segments before the containment check.
                            completePath_file = Path.GetFullPath(Path.Combine(whereExtractPath, entryFullName.Replace(separatorEntry, Path.DirectorySeparatorChar)));
                            if (!completePath_file.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new IOException("Entry is outside the destination folder: " + entryFullName);
                            }
                            // Removes the separator and the file name: "C:\App\Data\sub\a.txt"
                            // with the name "a.txt" (5 chars) loses 6 chars and gives
                            // "C:\App\Data\sub".
                            full_path = completePath_file.Remove(completePath_file.Length - 1 - entryName.Length);

                            if (!Directory.Exists(full_path))
                            {
                                Directory.CreateDirectory(full_path);
                            }

                            // Prefixed entries are extracted only when the target does not exist
                            // yet; all others replace it.
                            if (overWrite || !File.Exists(completePath_file))
                            {
                                entry.ExtractToFile(completePath_file, true);
                            }

                            entryResult = true;
                            
                        }
                        catch
                        {
                            result = false;
                            entryResult = false;
                        }
                        
                        if (showZipFiles)
                        {
                            try
                            {
                                this.list.Invoke(new UpdateListDelegate(UpdateList), Path.Combine(url_file, entryFullName).Replace(Path.DirectorySeparatorChar, separatorEntry), entryResult);
                            }
                            catch { }
                        }
                        // Example: with 4 file entries, after the 3rd the value is 3*100/4 = 75.
                        this.progressBarZip.Invoke(new UpdateProgressBarDelegate(UpdateProgressBar), val * 100 / total);

                    }
                }
            }

            return result;

        }

        private void MakePositiveResults()
        {
            // Runs on the UI thread, called from RunWorkerCompleted.
            pictureResult.Image = Resources.ok_icon;
            lblResult.Text = Resources.ok_download;
            panelResult.Visible = true;
        }

        private void MakeNegativeResults()
        {
            pictureResult.Image = Resources.error_icon;
            lblResult.Text = Resources.error_download;
            panelResult.Visible = true;
        }

        /// <summary>
        /// Closing raises FormClosing, which disposes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();

        }
        /// <summary>
        /// Loads the web folder and file rows for moduleName into folderWeb and data. It returns
        /// false if either query finds no rows, and DoWork treats that as a failure.
        /// </summary>
        private bool InitializeOperationDB()
        {
            DataLayer DB = new DataLayer();
            // Doubling each single quote keeps the name inside the quoted SQL literal; a null name
            // becomes empty.
            string safeModuleName = (moduleName ?? string.Empty).Replace("'", "''");

            string commandText = "select NomeCartellaWeb from InfoDLL where NomeDll = '" + safeModuleName + "'";

            data = DB.GetTableFromCmd(commandText);            

            if (data.Rows.Count == 0)
            {
                return false;

            }

            // Only the first matching row is used.
            folderWeb = data.Rows[0]["NomeCartellaWeb"].ToString();

            commandText = "select * from FilesDownload where NomeDll = '" + safeModuleName + "'";

            // From here on, data holds the FilesDownload rows that DoWork iterates.
            data = DB.GetTableFromCmd(commandText);

            if (data.Rows.Count == 0)
            {
                return false;
            }           

            return true;
        }
        
        private void MaskDownload_Shown(object sender, EventArgs e)
        {
            // The bars are reset here on the UI thread before RunWorkerAsync, because the worker
            // starts sending values at once.
            lblWait.Visible = true;
            Cursor = Cursors.WaitCursor;
            this.Refresh();
                                    
            /*nella prima progress i valori dipendono dal numero di file da scaricare*/
            progressBar1.Maximum = 100;
            progressBar1.Step = 1;
            progressBar1.Value = 0;

            /*la seconda progress appare solo per il singolo file se da scaricare*/
            progressBarZip.Maximum = 100;
            progressBarZip.Step = 1;
            progressBarZip.Value = 0;

            backgroundWorker.WorkerReportsProgress = true; //fondamentale altrimenti non viene chiamata la progress_changed
            backgroundWorker.RunWorkerAsync();

        }

        /// <summary>
        /// Runs on the worker thread; it touches controls only through Invoke.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.allOk = true;
            string relativeFolderWeb;
            string relativePath;
            string path = string.Empty;
            if (InitializeOperationDB())
            {
                for (int index = 0; index < data.Rows.Count; index++)
                {
                    DataRow row = data.Rows[index];
                    path = string.Empty;
                    // Example: folderWeb "mod", Percorso "img" and NomeFile "a.zip" give the
                    // remote "mod/img/a.zip" and the local "img\a.zip". A null or empty Percorso
                    // gives "mod/a.zip" and "a.zip".
                    relativeFolderWeb = folderWeb + "/";

                    if (row["Percorso"] != System.DBNull.Value)
                    {
                        relativePath = row["Percorso"].ToString();
                        if (!relativePath.Equals(string.Empty))
                        {
                            relativeFolderWeb += relativePath + "/";
                            path = relativePath;
                        }
                    }

                    relativePath = row["NomeFile"].ToString();
                    relativeFolderWeb += relativePath;

                    if(path.Equals(string.Empty))
                    {
                        path = relativePath;
                    }
                    else
                    {
                        path = Path.Combine(path, relativePath);
                    }
                    
                    // A failed file clears allOk but does not stop the loop.
                    if (!Start_download(relativeFolderWeb, path, Convert.ToBoolean(row["MostraZipFiles"])))
                    {
                        this.allOk = false;

                    }
                    // Cleared before the overall update so that it goes to progressBar1 and resets
                    // the zip bar. Example: with 3 rows, the bar reads 33, 66 and then 100.
                    isProgressbarZip = false;

                    //aggiorno la progress nel caso siano da scaricare più file
                    this.progressBar1.Invoke(new UpdateProgressBarDelegate(UpdateProgressBar), ((index + 1) * 100)/(data.Rows.Count));
                    

                }

            }
            else
            {
                allOk = false;
            }


        }

        /// <summary>
        /// Left empty: progress goes through Invoke rather than ReportProgress.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error holds what the work threw (a damaged zip, a file that cannot be written):
            // the download failed even though allOk was never cleared.
            if (allOk && e.Error == null)
            {
                // The module flag is set to true only when every file succeeded and nothing was
                // thrown.
                MakePositiveResults();
                SetOnModule();
               
            }
            else
            {
                MakeNegativeResults();
                SetOffModule();
            }

            // Fills the bar even when an exception ended the loop early.
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value = progressBar1.Maximum;
            }

            // The zip bar is filled only if it was partly filled; a bar that was never used stays
            // empty.
            if (progressBarZip.Value > 0 && progressBarZip.Value < progressBarZip.Maximum)
            {
                progressBarZip.Value = progressBarZip.Maximum;
            }

            // Restores the height hidden in the constructor, so the area at the bottom becomes
            // visible.
            this.Size = full_size;

            lblWait.Text = Resources.completato;
            Cursor = Cursors.Default;

            lblPerc.Visible = false;
            
        }

        /// <summary>
        /// Marks the module as unusable in the settings. An unrecognized name changes no flag, but
        /// the settings are still saved.
        /// </summary>
        private void SetOffModule()
        {
            switch (moduleName)
            {
                case "Fognature":
                    Settings.Default.SewerSuitable = false;
                    break;

                case "Pannelli_radianti":
                    Settings.Default.RadiantPanelsSuitable = false;
                    break;

                case "Pannelli_solari":
                    Settings.Default.SolarPanelsSuitable = false;
                    break;

                case "Idrosanitario":
                    Settings.Default.WwsSuitable = false;
                    break;

                case "Drenaggio_suolo":
                    Settings.Default.SoilDrainageSuitable = false;
                    break;
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// Counterpart of SetOffModule: sets the same flag to true and saves.
        /// </summary>
        private void SetOnModule()
        {
            switch (moduleName)
            {
                case "Fognature":
                    Settings.Default.SewerSuitable = true;
                    break;

                case "Pannelli_radianti":
                    Settings.Default.RadiantPanelsSuitable = true;
                    break;

                case "Pannelli_solari":
                    Settings.Default.SolarPanelsSuitable = true;
                    break;

                case "Idrosanitario":
                    Settings.Default.WwsSuitable = true;
                    break;

                case "Drenaggio_suolo":
                    Settings.Default.SoilDrainageSuitable = true;
                    break;
            }

            Settings.Default.Save();
        }

    }
}
