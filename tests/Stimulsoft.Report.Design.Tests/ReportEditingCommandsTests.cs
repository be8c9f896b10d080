using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.EditingCommands;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ReportEditingCommandsTests
    {
        /// <summary>
        /// The designer the AI wrapper edits: its report, the undo points it saves and its refreshes.
        /// </summary>
        private class Designer : IStiDesignerBase
        {
            public StiReport Report { get; } = new StiReport();
            public IStiDesignerBase DesignerControl => this;
            public List<string> UndoPoints { get; } = new List<string>();
            public int Refreshes { get; private set; }

            public void AddOwnedForm(Form form) { }
            public void UndoRedoSave(string name) => UndoPoints.Add(name);
            public void UndoRedoSave(string name, bool onlyCurrentPage) => UndoPoints.Add(name);
            public void Refresh() => Refreshes++;
            public double XToPage(int x) => x;
            public double YToPage(int y) => y;
        }

        private static IStiReportEditorDraleBex CreateWrapper(IStiDesignerBase designer)
        {
            var type = typeof(StiReportEditingCommand).Assembly.GetType("Stimulsoft.Report.Design.DraleBex.StiReportDesignerAIWrapper");
            return (IStiReportEditorDraleBex)Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { designer }, null);
        }

        [Fact]
        public void TheAssistantsCommandsChangeTheReportInOneUndoStep()
        {
            var designer = new Designer();
            var page = designer.Report.Pages[0];
            var band = new StiDataBand(new RectangleD(0, 1, 19, 2)) { Name = "DataBand1" };
            var header = new StiHeaderBand(new RectangleD(0, 0, 19, 1)) { Name = "HeaderBand1" };
            page.Components.Add(band);
            page.Components.Add(header);
            var text = new StiText(new RectangleD(0, 0, 3, 1)) { Name = "Text1" };
            var other = new StiText(new RectangleD(4, 0, 3, 1)) { Name = "Text2" };
            band.Components.Add(text);
            band.Components.Add(other);
            var wrapper = CreateWrapper(designer);

            Assert.Contains("\"Name\": \"Text1\"", wrapper.GetReportDescription());

            wrapper.ApplyValue(@"[
                { ""CommandName"": ""SetComponentPosition"", ""ComponentName"": ""Text1"", ""X"": 5, ""Y"": 0.5 },
                { ""commandname"": ""SetComponentSize"", ""ComponentName"": ""Text1"", ""Width"": 4, ""Height"": 1.5 },
                { ""CommandName"": ""SetBandHeight"", ""BandName"": ""DataBand1"", ""Height"": 3 },
                { ""CommandName"": ""SetBandPosition"", ""BandName"": ""HeaderBand1"", ""Index"": 0 },
                { ""CommandName"": ""SetComponentParent"", ""ComponentName"": ""Text2"", ""ParentName"": ""HeaderBand1"" },
                { ""CommandName"": ""DeleteComponent"", ""ComponentName"": ""Text1"" },
                { ""CommandName"": ""DeleteComponent"", ""ComponentName"": ""NoSuchText"" },
                { ""CommandName"": ""Unknown"" }
            ]");

            Assert.Equal(new RectangleD(5, 0.5, 4, 1.5), text.ClientRectangle);
            Assert.Equal(3, band.Height);
            Assert.Same(header, page.Components[0]);
            Assert.Same(header, other.Parent);
            Assert.DoesNotContain(text, band.Components.ToList());
            Assert.Single(designer.UndoPoints);
            Assert.Equal(1, designer.Refreshes);

            // No command applies: no undo point, no refresh.
            wrapper.ApplyValue(@"[ { ""CommandName"": ""DeleteComponent"", ""ComponentName"": ""Text1"" } ]");
            Assert.Single(designer.UndoPoints);
            Assert.Equal(1, designer.Refreshes);
        }

        [Fact]
        public void TheAssistantMovesNoPageIntoABandAndNoContainerIntoItsOwnContent()
        {
            var designer = new Designer();
            var page = designer.Report.Pages[0];
            var band = new StiDataBand(new RectangleD(0, 0, 19, 2)) { Name = "DataBand1" };
            var panel = new StiPanel(new RectangleD(0, 0, 5, 1)) { Name = "Panel1" };
            page.Components.Add(band);
            band.Components.Add(panel);
            var page2 = new StiPage(designer.Report) { Name = "Page2" };
            designer.Report.Pages.Add(page2);
            page2.Components.Add(new StiDataBand(new RectangleD(0, 0, 19, 2)) { Name = "DataBand2" });

            CreateWrapper(designer).ApplyValue($@"[
                {{ ""CommandName"": ""SetComponentParent"", ""ComponentName"": ""{page.Name}"", ""ParentName"": ""DataBand2"" }},
                {{ ""CommandName"": ""SetComponentParent"", ""ComponentName"": ""DataBand1"", ""ParentName"": ""Panel1"" }}
            ]");

            Assert.Same(page, band.Parent);
            Assert.Same(band, panel.Parent);
            Assert.Empty(designer.UndoPoints);
        }

        [Fact]
        public void TheAssistantsBatchIsReadByCommandId()
        {
            var commands = JsonConvert.DeserializeObject<List<StiReportEditingCommand>>(@"[
                { ""CommandId"": ""ReportBase_NewRelation"", ""RelationName"": ""R"", ""ParentColumns"": [ ""Id"" ] },
                { ""CommandId"": ""Page_NewComponentFilter"", ""Condition"": ""GreaterThan"" },
                { ""CommandId"": ""NoSuchCommand"" },
                null
            ]");

            var relation = Assert.IsType<StiReportEditingCommands.ReportBase.NewRelation>(commands[0]);
            Assert.Equal(StiReportEditingCommandGroup.ReportBase, relation.Group);
            Assert.Equal(new[] { "Id" }, relation.ParentColumns);
            var filter = Assert.IsType<StiReportEditingCommands.Page.NewComponentFilter>(commands[1]);
            Assert.Equal(StiReportEditingCommandType.Page_NewComponentFilter, filter.CommandId);
            Assert.Equal(StiFilterCondition.GreaterThan, filter.Condition);
            Assert.Null(commands[2]);
            Assert.Null(commands[3]);
        }
    }
}
