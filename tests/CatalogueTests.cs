/*
 * Drives the sewer module's catalogue through the main window and checks what a user would see:
 * the product tree, the search with its result panel, the product sheet with its help, and the
 * password dialog. The catalogue tests build on SewerTab, which installs the module and selects
 * its tab before the catalogue button is clicked. Tree clicks go through ClickNode, because
 * TreeView raises its node click only from its protected handler. The main windows are disposed at
 * the end of their tests.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    /// <summary>The product catalogue, its search and product sheet, the password dialog.</summary>
    public class CatalogueTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so settings, the module folder and the
        /// statics are reset before each one.
        /// </summary>
        public CatalogueTests()
        {
            Env.Reset();
        }

        /// <summary>The main window with the sewer module started on its tab.</summary>
        static Form1 SewerTab()
        {
            // The first test shows the catalogue button hidden when no module is installed, so the
            // module file and its suitable flag are put in place before the window is built and
            // the tab selected.
            Env.Install("Sewer");
            Settings.Default.SewerSuitable = true;
            Form1 form1 = Env.MainWindow();
            form1.tabControl.SelectTab(Env.Field<TabPage>(form1, "tabPage2"));
            return form1;
        }

        /// <summary>A left click on a node, as the tree raises it.</summary>
        static void ClickNode(TreeView tree, TreeNode node)
        {
            // Selecting the node first lets handlers that read SelectedNode see the clicked node;
            // OnNodeMouseClick is protected, so it is reached by reflection with a single left
            // click at point 0,0.
            tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        [Fact]
        public void CatalogueShowsTheModuleTreeAndOpensTheSheetOfALeaf()
        {
            // The catalogue comes from the sewer module: not downloaded, it has no button.
            Form1 form1 = Env.MainWindow();
            form1.tabControl.SelectTab(Env.Field<TabPage>(form1, "tabPage2"));
            // Without Env.Install no module file is in place, so the button stays hidden even on
            // the sewer tab.
            Assert.False(Env.Field<Button>(form1, "catalog_sewer").Visible);
            form1.Dispose();

            form1 = SewerTab();
            string item = null;
            var seen = Ui.Run(() => Ui.Click(form1, "catalog_sewer"), products =>
            {
                TreeView tree = Env.Field<TreeView>(products, "treeProducts");
                Assert.True(tree.Visible);
                // Two root nodes are expected, in this order; a leaf sits two levels down, under a
                // root and then a category.
                Assert.Equal(new[] { "Tubi", "Raccordi" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode category = tree.Nodes[0].Nodes[0];
                TreeNode leaf = category.Nodes[0];
                // A leaf's text joins the root, category and product names with " | ", and the
                // leaf is drawn in blue.
                Assert.Equal("Tubi | Tubi in PVC | Tubo SN4 DN110", leaf.Text);
                Assert.Equal(Color.Blue, leaf.ForeColor);

                ClickNode(tree, category);
                // With a category selected the sheet button stays disabled; it is clicked only
                // after the leaf has been clicked.
                Assert.False(Ui.Find<Button>(products, "open_sheet").Enabled);
                ClickNode(tree, leaf);
                Ui.Click(products, "open_sheet");
                products.Close();
            }, sheet =>
            {
                // Product name, code and the textS field, joined by spaces, give the string
                // checked after the run; its last part reads 3,2 with a decimal comma.
                item = Ui.Find<TextBox>(sheet, "text_product").Text + " " + Ui.Find<TextBox>(sheet, "textCode").Text + " " + Ui.Find<TextBox>(sheet, "textS").Text;
                Ui.Click(sheet, "help_button");
                sheet.Close();
            }, help => help.Close());

            Assert.Equal(new[] { "Products", "ProductSheet", "FormHelp" }, seen);
            Assert.Equal("Tubo PVC SN4 TP110SN4 3,2", item);
            form1.Dispose();
        }

        [Fact]
        public void CatalogueIsRefusedOnTheLocalDatabase()
        {
            Form1 form1 = SewerTab();
            DataLayer.SetOfflineDB();
            // After DataLayer is switched to the local database, the click is expected to give
            // only the connectToOnlineFirst message and no catalogue window.
            Assert.Equal(new[] { Resources.connectToOnlineFirst }, Ui.Run(() => Ui.Click(form1, "catalog_sewer"), Ui.Ok));
            form1.Dispose();
        }

        [Fact]
        public void SearchListsTheLeavesThatMatchWhateverTheCase()
        {
            Form1 form1 = SewerTab();
            string item = null;
            var seen = Ui.Run(() => Ui.Click(form1, "catalog_sewer"), products =>
            {
                ListView list = Ui.Find<ListView>(products, "list_products");
                int height = products.Height;
                // A one-letter search leaves the result panel hidden; the other two searches show
                // it, and the expected sequence holds a single no_results message.
                Ui.Type(products, "text_find_prod", "c");
                Ui.Click(products, "bt_search");
                Assert.False(Ui.Find<Panel>(products, "panelSearch").Visible);

                Ui.Type(products, "text_find_prod", "CURVA");
                Ui.Click(products, "bt_search");
                // Upper-case CURVA still finds the two curves, so the match ignores case.
                Assert.Equal(new[] { "Raccordi | Curve | Curva 45° DN110", "Raccordi | Curve | Curva 87° DN160" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.True(Ui.Find<Panel>(products, "panelSearch").Visible);
                // Showing the result panel grows the window by exactly the height of panelView.
                Assert.Equal(height + Ui.Find<Panel>(products, "panelView").Height, products.Height);

                // A category's name finds the leaves under it, never the category itself.
                Ui.Type(products, "text_find_prod", "raccordi");
                Ui.Click(products, "bt_search");
                Assert.Equal(3, list.Items.Count);
                // With the panel already shown, another search leaves the height unchanged instead
                // of growing it again.
                Assert.Equal(height + Ui.Find<Panel>(products, "panelView").Height, products.Height);

                // The third of the three leaves found under Raccordi opens as Braga 45°.
                list.Items[2].Selected = true;
                Ui.Click(products, "open_result");
                Ui.Click(products, "close_res");
                // Closing the results takes the window back to its height before any search.
                Assert.Equal(height, products.Height);
                products.Close();
            }, Ui.Ok, sheet =>
            {
                item = Ui.Find<TextBox>(sheet, "text_product").Text;
                sheet.Close();
            });

            Assert.Equal(new[] { "Products", Resources.no_results, "ProductSheet" }, seen);
            Assert.Equal("Braga 45°", item);
            form1.Dispose();
        }

        [Fact]
        public void PasswordDialogWarnsRefusesAndAcceptsTheRightPassword()
        {
            FormReturnValue returnValue = new FormReturnValue();
            UserPassword dialog = new UserPassword(returnValue, "segreta");
            var messages = new System.Collections.Generic.List<string>();
            Ui.Run(() => dialog.ShowDialog(), form =>
            {
                Ui.Click(form, "btnConfirm");
                // Confirming an empty box shows psw_empty with the dialog at height 183; typing
                // afterwards brings it back to 118 before the next confirm.
                messages.Add(Ui.Find<Label>(form, "lblMessage").Text + " " + form.Height);
                Ui.Type(form, "txtPassword", "sbagliata");
                Assert.Equal(118, form.Height);
                Ui.Click(form, "btnConfirm");
                messages.Add(Ui.Find<Label>(form, "lblMessage").Text + " " + form.Height);
                // A wrong password shows psw_error and leaves the return value false.
                Assert.False(returnValue.value);
                Ui.Type(form, "txtPassword", "segreta");
                Ui.Click(form, "btnConfirm");
            });

            Assert.Equal(new[] { Resources.psw_empty + " 183", Resources.psw_error + " 183" }, messages);
            // Only the right password sets the shared FormReturnValue and hides the dialog.
            Assert.True(returnValue.value);
            Assert.False(dialog.Visible);
        }
    }
}
