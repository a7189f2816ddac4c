// Stand-in for the water supply and drainage module (Idrosanitario tab): started in the tab's
// panel, it shows what it was started with; Delete takes it out of the panel.
using System.Windows.Forms;

namespace WasteWaterSystems
{
    public class ExportDLL
    {
        private Label view;

        public void Start(Panel panel, bool dbOnline, string lang)
        {
            view = new Label { Dock = DockStyle.Fill, Name = "module", Text = "Idrosanitario: dbOnline " + dbOnline + ", lang " + lang };
            panel.Controls.Add(view);
        }

        public void Delete()
        {
            view.Parent.Controls.Remove(view);
        }
    }
}
