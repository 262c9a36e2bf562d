// The model pickers of the receipt detail screen ("Model toevoegen", "Ander model van dit merk") against the
// database (stubs/SqlServer/start.sh), with the program's own build/Fendelor.exe.config. Sample articles:
// Database/69_screens_data.sql (Velox Sprint and Marathon in 1010 Hardloopschoenen, Nordkap Fjell in 1020).
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.PresentationLayer.Forms;
using Xunit;

namespace StoreMan.Tests.Receipts
{
    /// <summary>
    /// Each test runs a Probe in a new application domain whose config is the program's build
    /// config. Inside that domain, EmbeddedCredentials.DSN and the other settings are those of the
    /// program.
    /// </summary>
    public class ReceiptPickerTests
    {
        [Fact]
        public void SearchByDescriptionListsTheArticlesAndOneIsChosen()
        {
            // Two rows match the description pattern, each with SkuId -1. Choosing value 2 then
            // yields item 2 and model 2.
            Assert.Equal("Velox Marathon hardloopschoen -1, Velox Sprint hardloopschoen -1, chosen item 2 model 2",
                Run(p => p.SearchByDescription()));
        }

        [Fact]
        public void ArticleGroupTreeOfAModelFillsAndItsArticleIsChosen()
        {
            // The root group has two child groups. Double-clicking the second one picks item 9026,
            // the row the probe inserts.
            Assert.Equal("10 Schoenen: 1010 = Hardloopschoenen, 1020 = Wandelschoenen; chosen item 9026", Run(p => p.ArticleGroupTree()));
        }

        [Fact]
        public void DoubleClickOnAGroupWithoutArticleKeepsTheChoiceOpen()
        {
            // None means the double-click left DialogResult unset, so the choice stays open.
            Assert.Equal("None", Run(p => p.DoubleClickOnGroup()));
        }

        static string Run(Func<Probe, string> test)
        {
            string config = null;
            // The loop walks up from the test directory and stops at the first ancestor that holds
            // build/Fendelor.exe.config, or at the root.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null && config == null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "build", "Fendelor.exe.config")))
                    config = Path.Combine(dir.FullName, "build", "Fendelor.exe.config");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("receipt pickers", null, setup);
            try
            {
                // The lambda calls the probe through the proxy; only the result string comes back
                // across the domain boundary.
                return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                // Unloading frees the domain and its static state even when the probe throws.
                AppDomain.Unload(domain);
            }
        }

        public class Probe : MarshalByRefObject
        {
            /// <summary>"Model toevoegen", Omschrijving "hardloopschoen" (FormZoekViaArtikel hands it over as "%hardloopschoen%"), Marathon chosen.</summary>
            public string SearchByDescription()
            {
                // Static state is per application domain, so the language is set here, inside the
                // probe's domain, and not in the test domain.
                SecurityCache.GetInstance().LanguageId = 1043;
                using (var form = new FormZoekViaArtikelGrid(true, "%hardloopschoen%", 10))
                {
                    // The form is never shown, so its private Load handler is called directly by
                    // reflection to fill the grid.
                    Load(form, "FormZoekViaArtikelGrid_Load");
                    var grid = Field<Xceed.Grid.GridControl>(form, "grdKiezen");
                    string rows = "";
                    foreach (Xceed.Grid.DataRow row in grid.DataRows)
                        rows += row.Cells["SkuDesc"].Value + " " + row.Cells["SkuId"].Value + ", ";
                    // Selecting value 2 before the OK handler runs makes the choice that ItemId
                    // and ModelId report afterwards.
                    grid.SelectedValue = 2;
                    Load(form, "btnOk_Click");
                    return rows + "chosen item " + form.ItemId + " model " + form.ModelId;
                }
            }

            /// <summary>"Ander model van dit merk" for Velox Sprint, which the test also puts in 1020 Wandelschoenen.</summary>
            public string ArticleGroupTree()
            {
                SecurityCache.GetInstance().LanguageId = 1043;
                // Item 9026 of model 1 with MdseId 3 puts the model under a second article group.
                // The finally block deletes the row whatever happens.
                Sql("INSERT INTO Item (ItemId, ItemCode, ModelId, MdseId, ItemDesc) VALUES (9026, '9026', 1, 3, 'ReceiptPickerTests')");
                try
                {
                    using (var form = new FormArtgrSel(1))
                    {
                        Load(form, "FormArtgrSel_Load");
                        TreeView tree = Field<TreeView>(form, "tvArtgr");
                        TreeNode root = tree.Nodes[0];
                        // The second child is the group that holds the inserted item.
                        tree.SelectedNode = root.Nodes[1];
                        Load(form, "tvArtgr_DoubleClick");
                        return root.Text + ": " + root.Nodes[0].Text + ", " + root.Nodes[1].Text + "; chosen item " + form.ItemId;
                    }
                }
                finally
                {
                    Sql("DELETE FROM Item WHERE ItemId = 9026");
                }
            }

            /// <summary>"Ander model van dit merk" for Velox Sprint, a double-click on the group 10 Schoenen, which holds no article itself.</summary>
            public string DoubleClickOnGroup()
            {
                SecurityCache.GetInstance().LanguageId = 1043;
                using (var form = new FormArtgrSel(1))
                {
                    Load(form, "FormArtgrSel_Load");
                    TreeView tree = Field<TreeView>(form, "tvArtgr");
                    // The root group is selected; it holds no article itself.
                    tree.SelectedNode = tree.Nodes[0];
                    Load(form, "tvArtgr_DoubleClick");
                    return form.DialogResult.ToString();
                }
            }

            /// <summary>
            /// Any private handler with the (sender, EventArgs) signature is invoked this way,
            /// including button and tree handlers, not only Load.
            /// </summary>
            static void Load(Form form, string handler)
            {
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            }

            static T Field<T>(object o, string name)
            {
                // GetField returns null for an unknown name, and GetValue on that null then throws
                // NullReferenceException.
                return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            }

            static void Sql(string statement)
            {
                // Each statement opens its own connection from the DSN of this domain's config.
                using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
                {
                    connection.Open();
                    new SqlCommand(statement, connection).ExecuteNonQuery();
                }
            }
        }
    }
}
