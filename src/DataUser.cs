/*
 * Shows the signed-in user's details in read-only fields. ID, type and names come from saved
 * settings. The remaining fields are filled from the user's online row, but only when the online
 * setting is on and the connection check passes.
 */
using Norrivex.Properties;
using System;
using System.Data;
using System.Windows.Forms;

namespace Norrivex
{
    public partial class DataUser : Form
    {
        public DataUser()
        {
            InitializeComponent();
            ShowInfo();
        }

        private void ShowInfo()
        {
            textID.Text = Properties.Settings.Default.ID_user.ToString();
            txtType.Text = Modules.GetUserTypeActualLang(Properties.Settings.Default.UserType);
            text_name.Text = Properties.Settings.Default.UserName;
            text_surname.Text = Properties.Settings.Default.UserSurname;

            // Offline mode shows the warning label and stops, so the contact and location fields
            // stay blank.
            if (!Settings.Default.DbOnline)
            {
                areOffline.Visible = true;
                return;
            }
            areOffline.Visible = false;

            // With the online setting on but no connection, the warning stays hidden and the
            // fields stay blank.
            if(!DataLayer.IsOnlineConnected())
            {
                return;
            }

            DataLayer DAL = new DataLayer();
            DataTable infoUtente = DAL.GetTableFromCmd("select * from Utente where ID = " + Properties.Settings.Default.ID_user);
            if (infoUtente.Rows.Count > 0)
            {
                DataRow row = infoUtente.Rows[0];
                email.Text = row["EMAIL"].ToString();
                text_phone.Text = row["TELEFONO"].ToString();
                // PAESE is read as a boolean: true shows the italy resource, false the
                // otherCountries one.
                bool isItaly = Convert.ToBoolean(row["PAESE"]);
                if (isItaly)
                    textCountry.Text = Resources.italy;
                else
                    textCountry.Text = Resources.otherCountries;
                textRegion.Text = row["REGIONE"].ToString();
                textProvince.Text = row["PROVINCIA"].ToString();
                textBusiness.Text = row["ATTIVITA"].ToString();
            }
        }

        private void close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
