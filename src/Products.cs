/*
 * Shows a product catalog as a tree and lets the user open a product sheet for a chosen product,
 * either from the tree or from a text search. The constructor builds the designer layout.
 * InitializeOther then moves the tree panel up and shortens the form, and BuildTree swaps in a
 * tree obtained by reflection. Each tree node carries a DataNodeCatalog tag whose isLeaf flag
 * decides which nodes are products. The search walks those tags, lists matching leaves with each
 * product ID held in the item's ImageIndex, and grows the form to show the results panel, which
 * close_res hides again.
 */
using System;
using Norrivex.Properties;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Norrivex
{
    public class Products : Form
    {
        private System.ComponentModel.IContainer components;

        private Panel panel_products;
        private TextBox text_find_prod;
        private Button bt_search;
        private TreeView treeProducts;
        private Button open_sheet;
        private ListView list_products;
        private Button open_result;
        private ColumnHeader columnHeader1;
        private Panel panelSearch;
        private Panel panelView;
        private Button close_res;

        /// <summary>
        /// Construye el menú de productos o catalogo.
        /// </summary>
        public Products()
        {
            // Order matters: InitializeOther and BuildTree both read controls and sizes that
            // InitializeComponent creates.
            InitializeComponent();
            InitializeOther();
            BuildTree();
        }

        #region Text_box_prod_Events

        private void text_find_prod_GotFocus(object sender, EventArgs e)
        {
            TextBox f = (TextBox)sender;
            // Clears the text only while it still holds the placeholder prompt, so a term the user
            // typed survives a focus change; the box is then tinted to show it is active.
            if (f.Text.Equals(Resources.search_product))
            {
                f.Text = "";
            }
            f.ForeColor = Color.Black;
            f.BackColor = Color.FromArgb(255, 255, 128);
        }

        private void text_find_prod_LostFocus(object sender, EventArgs e)
        {
            TextBox f = (TextBox)sender;
            // Restores the gray placeholder only when the box is left empty; a typed term keeps
            // its black text, and only the background returns to normal.
            if (f.Text.Equals(string.Empty))
            {
                f.Text = Resources.search_product;
                f.ForeColor = Color.Gray;
            }
            f.BackColor = SystemColors.Window;
        }

        #endregion
        #region Tree

        private void BuildTree()
        {
            // Al estar incluido en una DLL tenemos que usar reflexion para poder utilizar una referencia a la hoja de 
            // la lógica del treeview.

            MethodInfo getTreeLogics = Modules.class_dll.GetMethod("GetCatalogo");
            // This replaces the field that InitializeComponent assigned, so it must run after it.
            // Every later use of treeProducts refers to the tree returned here, which takes the
            // designer's tree's place in the dialog, with its click handler.
            TreeView designed = treeProducts;
            treeProducts = (TreeView)getTreeLogics.Invoke(Modules.tab2_object, null);
            treeProducts.Bounds = designed.Bounds;
            treeProducts.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeProducts_NodeMouseClick);
            panelView.Controls.Remove(designed);
            panelView.Controls.Add(treeProducts);
        }

        /// <summary>
        /// Introducimos los nodos hijo al catalogo del árbol desde la base de datos, recorriendo recursivamente cada nodo padre.
        /// </summary>
        /// <param name="parent">Nodo padre</param>
        private void GetLevelNodes(TreeNode parent)
        {
            // The parent's tag must already hold a DataNodeCatalog with its path set; each call
            // queries the child rows for that path in the current language.
            DataNodeCatalog pathNode = (DataNodeCatalog)parent.Tag;
            DataLayer data = new DataLayer();
            DataTable table = data.ExStoreProcedure("GetNodeCatalog", "@language", Resources.actual_lang, "@path", pathNode.path);
            foreach (DataRow fila in table.Rows)
            {
                TreeNode childNode = new TreeNode();
                childNode.Text = fila["text_node"].ToString();

                DataNodeCatalog childData = new DataNodeCatalog();
                childData.original = fila["value_node"].ToString();
                childData.ID = Convert.ToInt32(fila["ID_prod"]);
                // Paths build up from the root: a child with value V under path P gets P, the
                // separator, then V, and the readable path_text grows the same way from display
                // texts.
                childData.path = string.Concat(pathNode.path, DataNodeCatalog.path_separator, childData.original);
                childData.path_text = pathNode.path_text + DataNodeCatalog.path_text_separator + childNode.Text;
                // A non-negative ID marks a product: it is drawn in blue, labeled with its full
                // readable path so a search over node text also matches the category names in it,
                // and not expanded further. Rows with negative IDs are categories and are queried
                // recursively, one database call per category.
                if (childData.ID >= 0)
                {
                    childData.isLeaf = true;
                    childNode.ForeColor = Color.Blue;
                    childNode.Text = childData.path_text;
                }

                childNode.Tag = childData;
                parent.Nodes.Add(childNode);

                if (!childData.isLeaf)
                {
                    GetLevelNodes(childNode);
                }
            }
        }

        /// <summary>
        /// Evento para saber cuando seleccionamos un nodo del árbol con el objetivo de habilitar la opción de
        /// izquierda-mouse-click para ver hoja de cada producto.
        /// </summary>
        private void treeProducts_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only a left click changes the button state; other buttons leave it as it was.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            TreeNode nodo = e.Node;
            DataNodeCatalog dataCatalog = (DataNodeCatalog)nodo.Tag;
            // The sheet button stays enabled only while the last left-clicked node is a product.
            if (dataCatalog.isLeaf)
            {
                open_sheet.Enabled = true;
            }
            else
            {
                open_sheet.Enabled = false;
            }
        }

        #endregion
        #region Events

        private void open_sheet_Click(object sender, EventArgs e)
        {
            // The button is enabled only after a left click on a leaf, so a selected node is
            // expected here; the keys may since have moved the selection to a category.
            TreeNode nodo = treeProducts.SelectedNode;
            DataNodeCatalog dataCatalog = (DataNodeCatalog)nodo.Tag;
            // Rechecks the current selection and turns the button off instead of opening a sheet
            // for a category.
            if (!dataCatalog.isLeaf)
            {
                open_sheet.Enabled = false;
                return;
            }
            // ShowDialog blocks until the sheet closes; a form shown modally is not disposed on
            // close, hence the explicit Dispose.
            ProductSheet f = new ProductSheet(dataCatalog.ID);
            f.ShowDialog();
            f.Dispose();
        }

        private void bt_search_Click(object sender, EventArgs e)
        {
            // Terms of zero or one character are rejected before any tree walk.
            if (text_find_prod.Text.Length <= 1)
            {
                MessageBox.Show(Resources.no_results);
                return;
            }
            // Clearing the list drops any selection, so the open button stays disabled until a new
            // result is picked.
            list_products.Items.Clear();
            open_result.Enabled = false;

            // Only root nodes that are categories are walked here; FindTextInLeaves descends from
            // each through all nested levels.
            foreach (TreeNode node in treeProducts.Nodes)
            {
                DataNodeCatalog dataCatalog = (DataNodeCatalog)node.Tag;
                if (!dataCatalog.isLeaf)
                {
                    FindTextInLeaves(node, text_find_prod.Text);
                }
            }

            if (list_products.Items.Count == 0)
            {
                MessageBox.Show(Resources.no_results, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The form grows by the tree panel's height only the first time results are shown;
            // later searches reuse the open panel. For example, a 300-pixel form with a 200-pixel
            // tree panel becomes 500.
            if (panelSearch.Visible == false)
            {
                Size = new Size(Size.Width, Size.Height + panelView.Size.Height);
                panelSearch.Visible = true;
            }
            // Places the tree panel just below the results panel.
            panelView.Location = new Point(panelView.Location.X, panelSearch.Location.Y + panelSearch.Height);
            // The column is sized to its longest entry but never narrower than the list, so
            // full-row selection spans the visible width.
            list_products.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
            if (list_products.Columns[0].Width < list_products.Width)
            {
                list_products.Columns[0].Width = list_products.Width;
            }
        }

        private void FindTextInLeaves(TreeNode parent, string text)
        {
            foreach (TreeNode node in parent.Nodes)
            {
                DataNodeCatalog nodeData = (DataNodeCatalog)node.Tag;
                if (!nodeData.isLeaf)
                {
                    FindTextInLeaves(node, text);
                }
                else
                {
                    // Both sides are lower-cased, so "Bolt" matches a node whose text contains
                    // "bolt".
                    string nodeText = node.Text.ToLower();
                    string findText = text.ToLower();
                    if (nodeText.Contains(findText))
                    {
                        // The product ID is stored as the item's image index; open_result_Click
                        // reads it back from there.
                        list_products.Items.Add(node.Text, nodeData.ID);
                    }
                }
            }
        }

        private void list_products_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when the selection is cleared; open_result_Click handles that case.
            open_result.Enabled = true;
        }

        private void open_result_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected item this indexer throws, and the catch disables the button;
                // any failure while building or showing the sheet ends there too.
                ListViewItem product = list_products.SelectedItems[0];
                int ID_prod = product.ImageIndex;
                ProductSheet f = new ProductSheet(ID_prod);
                f.ShowDialog();
                f.Dispose();
            }
            catch
            {
                open_result.Enabled = false;
            }
        }

        private void close_res_Click(object sender, EventArgs e)
        {
            // Undoes the growth in bt_search_Click: the tree panel returns to the results panel's
            // position and the form shrinks by the same height, so 500 goes back to 300.
            panelSearch.Visible = false;
            panelView.Location = panelSearch.Location;
            Size = new Size(Size.Width, Size.Height - panelView.Size.Height);
        }

        #endregion

        #region Other
        private void text_find_prod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The search handler ignores its arguments, so nulls are passed.
                bt_search_Click(null, null);
            }
        }

        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Products));
            this.panel_products = new System.Windows.Forms.Panel();
            this.panelView = new System.Windows.Forms.Panel();
            this.treeProducts = new System.Windows.Forms.TreeView();
            this.open_sheet = new System.Windows.Forms.Button();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.close_res = new System.Windows.Forms.Button();
            this.list_products = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.open_result = new System.Windows.Forms.Button();
            this.bt_search = new System.Windows.Forms.Button();
            this.text_find_prod = new System.Windows.Forms.TextBox();
            this.panel_products.SuspendLayout();
            this.panelView.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_products
            // 
            resources.ApplyResources(this.panel_products, "panel_products");
            this.panel_products.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel_products.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel_products.Controls.Add(this.panelView);
            this.panel_products.Controls.Add(this.panelSearch);
            this.panel_products.Controls.Add(this.bt_search);
            this.panel_products.Controls.Add(this.text_find_prod);
            this.panel_products.Name = "panel_products";
            // 
            // panelView
            // 
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.Controls.Add(this.treeProducts);
            this.panelView.Controls.Add(this.open_sheet);
            this.panelView.Name = "panelView";
            // 
            // treeProducts
            // 
            resources.ApplyResources(this.treeProducts, "treeProducts");
            this.treeProducts.Name = "treeProducts";
            this.treeProducts.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeProducts_NodeMouseClick);
            // 
            // open_sheet
            // 
            resources.ApplyResources(this.open_sheet, "open_sheet");
            this.open_sheet.Name = "open_sheet";
            this.open_sheet.UseVisualStyleBackColor = true;
            this.open_sheet.Click += new System.EventHandler(this.open_sheet_Click);
            // 
            // panelSearch
            // 
            resources.ApplyResources(this.panelSearch, "panelSearch");
            this.panelSearch.Controls.Add(this.close_res);
            this.panelSearch.Controls.Add(this.list_products);
            this.panelSearch.Controls.Add(this.open_result);
            this.panelSearch.Name = "panelSearch";
            // 
            // close_res
            // 
            resources.ApplyResources(this.close_res, "close_res");
            this.close_res.Cursor = System.Windows.Forms.Cursors.Hand;
            this.close_res.FlatAppearance.BorderSize = 0;
            this.close_res.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.close_res.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.close_res.Image = global::Norrivex.Properties.Resources.close_16;
            this.close_res.Name = "close_res";
            this.close_res.UseVisualStyleBackColor = true;
            this.close_res.Click += new System.EventHandler(this.close_res_Click);
            // 
            // list_products
            // 
            resources.ApplyResources(this.list_products, "list_products");
            this.list_products.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.list_products.FullRowSelect = true;
            this.list_products.GridLines = true;
            this.list_products.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.list_products.MultiSelect = false;
            this.list_products.Name = "list_products";
            this.list_products.UseCompatibleStateImageBehavior = false;
            this.list_products.View = System.Windows.Forms.View.Details;
            this.list_products.SelectedIndexChanged += new System.EventHandler(this.list_products_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // open_result
            // 
            resources.ApplyResources(this.open_result, "open_result");
            this.open_result.Name = "open_result";
            this.open_result.UseVisualStyleBackColor = true;
            this.open_result.Click += new System.EventHandler(this.open_result_Click);
            // 
            // bt_search
            // 
            resources.ApplyResources(this.bt_search, "bt_search");
            this.bt_search.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bt_search.FlatAppearance.BorderSize = 0;
            this.bt_search.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt_search.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt_search.Image = global::Norrivex.Properties.Resources.search_icon24;
            this.bt_search.Name = "bt_search";
            this.bt_search.UseVisualStyleBackColor = true;
            this.bt_search.Click += new System.EventHandler(this.bt_search_Click);
            // 
            // text_find_prod
            // 
            resources.ApplyResources(this.text_find_prod, "text_find_prod");
            this.text_find_prod.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.text_find_prod.BackColor = System.Drawing.SystemColors.Window;
            this.text_find_prod.ForeColor = System.Drawing.SystemColors.GrayText;
            this.text_find_prod.Name = "text_find_prod";
            this.text_find_prod.TabStop = false;
            this.text_find_prod.GotFocus += new System.EventHandler(this.text_find_prod_GotFocus);
            this.text_find_prod.LostFocus += new System.EventHandler(this.text_find_prod_LostFocus);
            // 
            // Products
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_products);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Products";
            this.panel_products.ResumeLayout(false);
            this.panel_products.PerformLayout();
            this.panelView.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void InitializeOther()
        {
            Location = new Point(0, 0);
            panel_products.Dock = DockStyle.Fill;
            // The form starts with the tree panel moved up over the results panel's spot and
            // shortened by the tree panel's height. bt_search_Click and close_res_Click add and
            // remove that same height, so all three must stay in step.
            panelView.Location = panelSearch.Location;
            Size = new Size(Size.Width, Size.Height - panelView.Size.Height);
            // Pressing Enter in the search box runs the same search as the button.
            text_find_prod.KeyDown += new KeyEventHandler(this.text_find_prod_KeyDown);
        }
        #endregion
    }
}
