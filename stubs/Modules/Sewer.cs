// Stand-in for the sewer design module (Fognature tab): started in the tab's panel, it shows what
// it was started with; DoYouSave saves its work before Delete takes it out of the panel.
using System.Windows.Forms;

namespace Norrivex
{
    public class ExportDLL
    {
        private Label view;

        public void Start(Panel panel, string lang, bool dbOnline, long idUser)
        {
            view = new Label { Dock = DockStyle.Fill, Name = "module", Text = "Fognature: lang " + lang + ", dbOnline " + dbOnline + ", ID_user " + idUser };
            panel.Controls.Add(view);
        }

        public void DoYouSave()
        {
            view.Text += " (saved)";
        }

        public void Delete()
        {
            view.Parent.Controls.Remove(view);
        }
    }
}
