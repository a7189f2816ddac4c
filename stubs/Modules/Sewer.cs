// Stand-in for the sewer design module (Fognature tab): started in the tab's panel, it shows what
// it was started with; DoYouSave saves its work before Delete takes it out of the panel. Its
// product catalogue is the tree of the program's GetNodeCatalog procedure, in its language.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Norrivex
{
    public class ExportDLL
    {
        private Label view;
        private string language;

        public void Start(Panel panel, string lang, bool dbOnline, long idUser)
        {
            language = lang == "ENG" ? "en" : "it";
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

        /// <summary>
        /// The catalogue from its root "0": each node's Tag a DataNodeCatalog with its path, path
        /// text, ID and leaf flag; leaves (a product ID, not negative) in blue with their full path.
        /// </summary>
        public TreeView GetCatalogo()
        {
            TreeView tree = new TreeView();
            AddChildren(tree.Nodes, new DataNodeCatalog { path = "0", path_text = string.Empty });
            return tree;
        }

        private void AddChildren(TreeNodeCollection nodes, DataNodeCatalog parent)
        {
            DataTable children = new DataLayer().ExStoreProcedure("GetNodeCatalog", "@language", language, "@path", parent.path);
            foreach (DataRow row in children.Rows)
            {
                TreeNode node = new TreeNode(row["text_node"].ToString());
                DataNodeCatalog data = new DataNodeCatalog();
                data.original = row["value_node"].ToString();
                data.ID = Convert.ToInt32(row["ID_prod"]);
                data.path = parent.path + DataNodeCatalog.path_separator + data.original;
                data.path_text = parent.path_text.Length == 0 ? node.Text : parent.path_text + DataNodeCatalog.path_text_separator + node.Text;
                node.Tag = data;
                nodes.Add(node);
                if (data.ID >= 0)
                {
                    data.isLeaf = true;
                    node.ForeColor = Color.Blue;
                    node.Text = data.path_text;
                }
                else
                {
                    AddChildren(node.Nodes, data);
                }
            }
        }
    }
}
