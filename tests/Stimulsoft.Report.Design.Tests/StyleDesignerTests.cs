using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Xunit;
using static Stimulsoft.Report.Design.Tests.DesignerDialogs;

namespace Stimulsoft.Report.Design.Tests
{
    public class StyleDesignerTests
    {
        /// <summary>
        /// The style designer of the designer window opens a .sts through its Open button (the file named in the file
        /// dialog) and lists its styles; OK applies them to the report: a text of the style takes its color.
        /// </summary>
        [Fact]
        public void AStylesFileOpenedInTheStyleDesignerIsAppliedToTheReport()
        {
            var path = Path.Combine(Path.GetTempPath(), "StyleDesignerTests.sts");
            var styles = new StiStylesCollection();
            styles.Add(new StiStyle("Title") { TextBrush = new StiSolidBrush(Color.Red) });
            new StiStylesSheet(styles).Save(path);

            var report = new StiReport();
            var text = new StiText(new RectangleD(0, 0, 3, 1)) { Name = "Heading", ComponentStyle = "Title" };
            report.Pages[0].Components.Add(text);

            Form styleDesigner = null;
            Run(report, designer =>
            {
                StiActions.Style.InvokeStyleDesigner(designer);
                styleDesigner = Application.OpenForms.OfType<StiStyleDesigner>().Single();
                styleDesigner.GetType().GetMethod("ButtonStyleOpen_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(styleDesigner, new object[] { null, EventArgs.Empty });
            }, new Dictionary<string, Action<Form>>
            {
                // The runtime's file dialog: the file's name typed, Open pressed.
                ["DialogForm"] = open =>
                {
                    DesignerDialogs.Controls(open).OfType<ComboBox>().Single(c => c.Text == string.Empty).Text = path;
                    DesignerDialogs.Controls(open).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                }
            }, designer =>
            {
                Assert.Equal(new[] { "Title" }, ((StiStyleDesigner)styleDesigner).HashAllStyles.Select(s => s.Name));
                Field<Button>(styleDesigner, "btOk").PerformClick();
                Application.DoEvents();
                Assert.Equal(Color.Red.ToArgb(), ((StiSolidBrush)((StiText)designer.Report.GetComponentByName("Heading")).TextBrush).Color.ToArgb());
            });
            File.Delete(path);
        }
            /// <summary>
        /// The style designer's list draws each style as a row in its look that shows its name (a white style with a
        /// black text brush leaves dark pixels only where the name is written).
        /// </summary>
        [Fact]
        public void TheStyleListPaintsTheNameOfEachStyle()
        {
            var report = new StiReport();
            var style = new StiStyle("Heading") { Brush = new StiSolidBrush(Color.White), TextBrush = new StiSolidBrush(Color.Black) };
            report.Styles.Add(style);
            Run(report, designer =>
            {
                using (var styleDesigner = new StiStyleDesigner(designer.Report))
                using (var bitmap = new Bitmap(300, 40))
                using (var g = Graphics.FromImage(bitmap))
                {
                    var tree = Field<TreeView>(styleDesigner, "treeViewStyles");
                    var node = All(tree.Nodes).Single(n => n.Tag == designer.Report.Styles["Heading"]);
                    g.Clear(Color.White);
                    styleDesigner.GetType().GetMethod("TreeViewStyles_DrawNode", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(styleDesigner, new object[] { tree, new DrawTreeNodeEventArgs(g, node, new Rectangle(0, 0, 300, 40), 0) });

                    var dark = 0;
                    for (var x = 0; x < bitmap.Width; x++)
                        for (var y = 0; y < bitmap.Height; y++)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                    Assert.True(dark > 20, $"{dark} dark pixels");
                }
            }, new Dictionary<string, Action<Form>>(), designer => { });
        }

        /// <summary>
        /// A style added while the list is sorted, with a collection selected, joins that collection: OK stores it in
        /// the report under the collection's name.
        /// </summary>
        [Fact]
        public void AStyleAddedToTheSelectedCollectionWhileSortedKeepsTheCollection()
        {
            var report = new StiReport();
            report.Styles.Add(new StiStyle("Heading") { CollectionName = "Titles" });

            Form styleDesigner = null;
            Run(report, designer =>
            {
                StiActions.Style.InvokeStyleDesigner(designer);
                styleDesigner = Application.OpenForms.OfType<StiStyleDesigner>().Single();
                Invoke(styleDesigner, "MenuItemSortAsc_Click");
                var tree = Field<TreeView>(styleDesigner, "treeViewStyles");
                tree.SelectedNode = All(tree.Nodes).Single(n => n.Tag as string == "Titles");
                Invoke(styleDesigner, "ButtonAddComponentStyle_Click");
                // The sort order is kept in the settings when the window closes: it is put back.
                Invoke(styleDesigner, "MenuItemSortNone_Click");
            }, new Dictionary<string, Action<Form>>(), designer =>
            {
                Field<Button>(styleDesigner, "btOk").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { "Titles", "Titles" }, designer.Report.Styles.Cast<StiBaseStyle>().Select(s => s.CollectionName));
            });
        }

        /// <summary>
        /// A style whose collection name is typed as an existing collection in another case joins that collection
        /// under the collection's name, and can be removed afterwards.
        /// </summary>
        [Fact]
        public void AStyleMovedToACollectionTypedInAnotherCaseTakesTheCollectionsName()
        {
            var report = new StiReport();
            report.Styles.Add(new StiStyle("Heading") { CollectionName = "Titles" });
            report.Styles.Add(new StiStyle("Body"));
            Run(report, designer =>
            {
                using (var styleDesigner = new StiStyleDesigner(designer.Report))
                {
                    var tree = Field<TreeView>(styleDesigner, "treeViewStyles");
                    tree.SelectedNode = All(tree.Nodes).Single(n => (n.Tag as StiBaseStyle)?.Name == "Body");
                    var body = (StiBaseStyle)tree.SelectedNode.Tag;
                    body.CollectionName = "titles";
                    styleDesigner.GetType().GetMethod("PropertyGrid_PropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(styleDesigner, new object[] { null, new PropertyValueChangedEventArgs(new ChangedGridItem(TypeDescriptor.GetProperties(body)["CollectionName"]), string.Empty) });
                    Assert.Equal("Titles", body.CollectionName);

                    Invoke(styleDesigner, "ButtonRemove_Click");
                    Assert.Equal(new[] { "Heading" }, styleDesigner.HashAllStyles.Select(s => s.Name));
                }
            }, new Dictionary<string, Action<Form>>(), designer => { });
        }

        private class ChangedGridItem : GridItem
        {
            private readonly PropertyDescriptor descriptor;
            public ChangedGridItem(PropertyDescriptor descriptor) { this.descriptor = descriptor; }
            public override GridItemCollection GridItems => GridItemCollection.Empty;
            public override GridItemType GridItemType => GridItemType.Property;
            public override string Label => descriptor.Name;
            public override GridItem Parent => null;
            public override PropertyDescriptor PropertyDescriptor => descriptor;
            public override object Value => null;
            public override bool Select() => false;
        }

        private static void Invoke(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }
    }
}
