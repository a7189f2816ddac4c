/*
 * Lets the user fetch or update one module. The constructor fixes the module name and the update
 * mode, and SetMessage chooses between the download button and an explanatory label. That choice
 * rests on the offline setting, the connection check and the module's download flag. The click
 * handler repeats the online checks. For an update it saves the module name to settings and ends
 * the process; otherwise it opens a download dialog and afterwards asks the main form to refresh
 * its tab page.
 */
using Norrivex.Properties;
using System;
using System.Data;
using System.Windows.Forms;

namespace Norrivex
{
    public partial class DLL_Download : Form
    {
        string moduleName;
        Form1 form1;
        bool update;
        
        public DLL_Download(string moduleName, bool update,Form1 form1)
        {
            this.InitializeComponent();
            this.moduleName = moduleName;
            this.update = update;
            if (update)
            {
                lblWarning.Text = Resources.update_module;
            }
            this.form1 = form1;
            SetMessage();
        }

        /// <summary>
        /// The button shows only when the online setting is on. A missing row or a true flag leaves
        /// it visible, and so does a failed connection check, which the click handler then reports.
        /// </summary>
        void SetMessage()
        {

            if (!Settings.Default.DbOnline)
            {
                btnDownload.Visible = false;
                lblWhatNow.Visible = true;
                lblWhatNow.Text = Resources.connect_online;
                return;
            }

            btnDownload.Visible = true;
            lblWhatNow.Visible = false;

            if (DataLayer.IsOnlineConnected())
            {
                DataLayer DAL = new DataLayer();
                DataTable dtb = DAL.GetValues("InfoDll", "Scaricabile", "NomeDll", moduleName);

                if (dtb.Rows.Count > 0 && Convert.ToBoolean(dtb.Rows[0]["Scaricabile"]) == false)
                {
                    btnDownload.Visible = false;
                    lblWhatNow.Visible = true;
                    lblWhatNow.Text = Resources.module_not_download;
                }
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (!Settings.Default.DbOnline)
            {
                MessageBox.Show(Resources.non_online, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!DataLayer.IsOnlineConnected())
            {
                MessageBox.Show(Resources.imposs_online, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (update)
            {
                // Saved before Kill so the value persists after the process ends; if Kill throws,
                // the catch writes "-" back instead.
                Settings.Default.DllToDownload = moduleName;
                Settings.Default.Save();
                MessageBox.Show(Resources.restart, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    MessageBox.Show(Resources.no_update, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Settings.Default.DllToDownload = "-";
                    Settings.Default.Save();
                }
                return;
            }

            MaskDownload md= new MaskDownload(moduleName);
            md.ShowDialog();

            form1.RefreshTabPage(true);
        }
    }
}
