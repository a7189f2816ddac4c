// Stand-in for the solar panels module: started in the tab's panel, it shows what it was started
// with; Delete takes it out of the panel.
using System.Windows.Forms;

namespace SolarPanels
{
    public class ExportDLL
    {
        private Label view;

        public void Start(Panel panel, string lang, long idUser, string user, string userType)
        {
            view = new Label { Dock = DockStyle.Fill, Name = "module", Text = "Pannelli solari: lang " + lang + ", ID_user " + idUser + ", user " + user + ", type " + userType };
            panel.Controls.Add(view);
        }

        public void Delete()
        {
            view.Parent.Controls.Remove(view);
        }
    }
}
