// Stand-in for the radiant panels module: started in the tab's panel, it shows what it was
// started with; Delete takes it out of the panel.
using System.Windows.Forms;

namespace RadiantPanels
{
    public class ExportDLL
    {
        private Label view;

        public void Start(Panel panel, bool dbOnline, string user, int idUser, string userType, string lang)
        {
            view = new Label { Dock = DockStyle.Fill, Name = "module", Text = "Pannelli radianti: dbOnline " + dbOnline + ", user " + user + ", ID_user " + idUser + ", type " + userType + ", lang " + lang };
            panel.Controls.Add(view);
        }

        public void Delete()
        {
            view.Parent.Controls.Remove(view);
        }
    }
}
