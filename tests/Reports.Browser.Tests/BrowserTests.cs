using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Stimulsoft.Report;
using Xunit;

namespace Reports.Browser.Tests
{
    public class BrowserTests
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

        private static void Click(StiBrowserForm form, string handler)
        {
            typeof(StiBrowserForm).GetMethod(handler, Flags).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// In design mode a new category goes into the root and a new report (named in the report's dialog) into the
        /// selected category; the browser writes the report's file and keeps both in Reports.xml, which a browser
        /// started again reads back.
        /// </summary>
        [Fact]
        public void NewReportInCategoryIsKeptInReportsXml()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var treePath = Path.Combine(folder, "Reports.xml");
            File.Delete(treePath);
            if (Directory.Exists(Path.Combine(folder, "Reports"))) Directory.Delete(Path.Combine(folder, "Reports"), true);

            using (var browser = new StiBrowserForm())
            {
                browser.IsDesignTime = true;
                var tree = Field<TreeView>(browser, "tvReports");
                tree.SelectedNode = tree.Nodes[0];
                Click(browser, "toolButtonNewCategory_Click");

                // The report's dialog is modal: a timer on the same thread names the report and presses OK.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (!(open is StiReportEditForm)) continue;
                        timer.Stop();
                        Field<TextBox>(open, "ebName").Text = "Sales";
                        Field<IButtonControl>(open, "btOk").PerformClick();
                        return;
                    }
                };
                timer.Start();
                Click(browser, "toolButtonNewReport_Click");
                timer.Dispose();
            }

            Assert.True(File.Exists(Path.Combine(folder, "Reports", "Sales.mrt")));
            var xml = new XmlDocument();
            xml.Load(treePath);
            var item = (XmlElement)xml.SelectSingleNode("/StiSerializer/Item[@isRoot='True']/Item[@isCategory='True']/Item[@isReport='True']");
            Assert.Equal("Sales.mrt", item.GetAttribute("reportFile"));

            using (var again = new StiBrowserForm())
            {
                var category = Field<TreeView>(again, "tvReports").Nodes[0].Nodes[0];
                Assert.Equal("Category", category.Text);
                Assert.Equal("Sales", category.Nodes[0].Text);
                Assert.IsType<StiReportItem>(category.Nodes[0].Tag);
            }
        }
    

        /// <summary>
        /// A new connection (the kind picked in the designer's picker, then its form) goes into the tree: its file is
        /// written in Connections and Reports.xml keeps its kind.
        /// </summary>
        [Fact]
        public void NewConnectionIsKeptWithItsKind()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(folder, "Reports.xml"));
            var data = Path.Combine(folder, "Shop");
            Directory.CreateDirectory(data);

            using (var browser = new StiBrowserForm())
            {
                browser.IsDesignTime = true;
                var tree = Field<TreeView>(browser, "tvReports");
                tree.SelectedNode = tree.Nodes[0];

                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is Stimulsoft.Report.Design.Dictionary.PriviVelSelectForm picker && picker.Visible)
                            Controls(picker).OfType<Button>().First(b => b.Visible && b.Text == "StiCsvDatabase").PerformClick();
                        else if (open is Stimulsoft.Report.Dictionary.Design.StiCsvDatabaseEditForm csvForm)
                        {
                            timer.Stop();
                            csvForm.bePathData.Text = data;
                            Field<IButtonControl>(csvForm, "btOk").PerformClick();
                        }
                        else continue;
                        return;
                    }
                };
                timer.Start();
                Click(browser, "toolButtonNewConnection_Click");
                timer.Dispose();
            }

            var xml = new XmlDocument();
            xml.Load(Path.Combine(folder, "Reports.xml"));
            var item = (XmlElement)xml.SelectSingleNode("//Item[@isConnection='True']");
            Assert.Equal(typeof(Stimulsoft.Report.Dictionary.StiCsvDatabase).FullName, item.GetAttribute("connectionType"));
            Assert.Contains(data, File.ReadAllText(Path.Combine(folder, "Connections", item.GetAttribute("connectionFile"))));
        }

        /// <summary>
        /// Edit of a kept PostgreSQL connection (the browser gives its form no dictionary) opens the connection's form;
        /// the name changed there is kept in Reports.xml, which a browser started again reads back.
        /// </summary>
        [Fact]
        public void EditOfAKeptConnectionKeepsItsNewName()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(folder, "Reports.xml"));
            var names = new System.Collections.Generic.Queue<string>(new[] { "Shop", "Store" });
            var handled = new System.Collections.Generic.HashSet<Form>();

            using (var browser = new StiBrowserForm())
            {
                browser.IsDesignTime = true;
                var tree = Field<TreeView>(browser, "tvReports");
                tree.SelectedNode = tree.Nodes[0];

                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (!open.Visible || !handled.Add(open)) continue;
                        if (open is Stimulsoft.Report.Design.Dictionary.PriviVelSelectForm picker)
                            Controls(picker).OfType<Button>().First(b => b.Visible && b.Text == "StiPostgreSQLDatabase").PerformClick();
                        else if (open is Stimulsoft.Report.Dictionary.Design.StiSqlDatabaseEditForm sqlForm)
                        {
                            sqlForm.textBoxConnectionString.SourceCode = "Host=127.0.0.1;Username=sti;Password=sti;Database=sti";
                            sqlForm.tbName.Text = names.Dequeue();
                            sqlForm.AcceptButton.PerformClick();
                        }
                        return;
                    }
                };
                timer.Start();
                Click(browser, "toolButtonNewConnection_Click");
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Click(browser, "toolButtonEdit_Click");
                timer.Dispose();
            }

            using (var again = new StiBrowserForm())
                Assert.Equal("Store", Field<TreeView>(again, "tvReports").Nodes[0].Nodes[0].Text);
        }

        /// <summary>
        /// F5 on a report node in design mode renames the report's file after the node; Reports.xml keeps the new
        /// file name, so a browser started again finds the report's file.
        /// </summary>
        [Fact]
        public void F5RenameOfAReportFileIsKeptInReportsXml()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var reports = Path.Combine(folder, "Reports");
            if (Directory.Exists(reports)) Directory.Delete(reports, true);
            Directory.CreateDirectory(reports);
            File.WriteAllText(Path.Combine(reports, "Old.mrt"), "");
            File.WriteAllText(Path.Combine(folder, "Reports.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><StiSerializer version=\"1.0\" application=\"reports.Browser\">" +
                "<Item name=\"Reports\" isRoot=\"True\"><Item name=\"Sales\" isReport=\"True\" reportFile=\"Old.mrt\" /></Item></StiSerializer>");

            using (var browser = new StiBrowserForm())
            {
                browser.IsDesignTime = true;
                var tree = Field<TreeView>(browser, "tvReports");
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                typeof(StiBrowserForm).GetMethod("tvReports_KeyDown", Flags).Invoke(browser, new object[] { tree, new KeyEventArgs(Keys.F5) });
            }

            Assert.True(File.Exists(Path.Combine(reports, "Sales.mrt")));
            using (var again = new StiBrowserForm())
            {
                var item = (StiReportItem)Field<TreeView>(again, "tvReports").Nodes[0].Nodes[0].Tag;
                Assert.Equal("Sales.mrt", item.ReportFile);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var inner in Controls(child)) yield return inner;
            }
        }
    }
}
