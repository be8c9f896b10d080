/*
 * Turns the designer's current report into a JSON description and applies JSON editing commands
 * back to it. GetReportDescription walks each page and, recursively, each container's components,
 * writing units, page size and margins, and each component's type, name, selection and bounds,
 * plus text for text components. ApplyValue reads an array of command objects and builds a command
 * for each recognised CommandName. It then applies every command that reports it can be applied.
 * One undo point is saved before the first applied command, and the designer is refreshed only if
 * something changed.
 */
namespace Stimulsoft.Report.Design.DraleBex;

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.DraleBex;
// The engine's components (the designer's own Stimulsoft.Report.Design.Components would be found first).
using Components = Stimulsoft.Report.Components;

internal sealed class StiReportDesignerAIWrapper : IStiReportEditorDraleBex
{
    private readonly IStiDesignerBase designer;

    internal StiReportDesignerAIWrapper(IStiDesignerBase designer)
    {
        this.designer = designer;
    }

    public string GetReportDescription()
    {
        var reportObject = GetReportDescription(designer.Report);

        return JsonConvert.SerializeObject(reportObject, Formatting.Indented);
    }

    public void ApplyValue(string text)
    {
        // Entries of the array that are not JSON objects are dropped by OfType and never reach the
        // command lookup.
        var descriptions = JsonConvert
            .DeserializeObject<JArray>(text)
            .OfType<JObject>();

        var commandList = new List<Report.EditingCommands.StiReportEditingCommand>();
        foreach (var description in descriptions)
        {
            // The key is matched case-insensitively, but entries without it, with a non-string
            // value, or with a name TryCreateCommandFrom does not know are silently skipped.
            if (description.TryGetValue("CommandName", StringComparison.OrdinalIgnoreCase, out var commandNameToken) &&
                commandNameToken.Type == JTokenType.String)
            {
                var commandName = commandNameToken.Value<string>();
                if (TryCreateCommandFrom(commandName, out var createdCommand))
                {
                    createdCommand.LoadFrom(description);
                    commandList.Add(createdCommand);
                }
            }
        }

        // Every command is parsed before any is applied. The undo snapshot is taken once, just
        // before the first applicable command, so a single undo reverts the whole batch. If none
        // applies, there is no undo entry and no refresh.
        var somethingChanged = false;
        foreach (var editingCommand in commandList)
        {
            // The check runs against the report as already changed by earlier commands in the same
            // batch, so command order can decide which ones apply.
            if (!editingCommand.CanBeAppliedTo(designer.Report))
            {
                continue;
            }

            if (!somethingChanged)
            {
                somethingChanged = true;
                designer.UndoRedoSave("AI change");
            }

            editingCommand.ApplyTo(designer.Report);
        }

        if (somethingChanged)
        {
            designer.Refresh();
        }
    }

    /// <summary>
    /// Top-level shape: SizeUnits holds the unit enum's name, and Pages lists the pages in report
    /// order.
    /// </summary>
    private static JObject GetReportDescription(StiReport report)
    {
        var reportObject = new JObject();
        reportObject.Add("SizeUnits", report.ReportUnit.ToString());

        var pagesArray = new JArray();
        foreach (Components.StiPage page in report.Pages)
        {
            pagesArray.Add(GetPageDescription(page));
        }
        reportObject.Add("Pages", pagesArray);

        return reportObject;
    }

    private static JObject GetPageDescription(Components.StiPage page)
    {
        var pageDescription = new JObject();
        // IsSelected is written only when true, so a missing key means not selected; components
        // follow the same rule.
        if (page.IsSelected)
        {
            pageDescription.Add("IsSelected", true);
        }

        var pageSizeObject = new JObject
        {
            { "Width", page.PageWidth },
            { "Height", page.PageHeight }
        };
        pageDescription.Add("PageSize", pageSizeObject);

        // Page margins are exported under the key Padding, not Margins.
        var pagePadding = new JObject
        {
            { "Left", page.Margins.Left },
            { "Top", page.Margins.Top },
            { "Right", page.Margins.Right },
            { "Bottom", page.Margins.Bottom }
        };
        pageDescription.Add("Padding", pagePadding);

        AddChildrenDescriptionTo(pageDescription, page);

        return pageDescription;
    }

    /// <summary>
    /// Each child is described through GetComponentDescription, which calls back here for
    /// containers, so the JSON nesting mirrors the report's component tree at any depth.
    /// </summary>
    private static void AddChildrenDescriptionTo(JObject conatinerDescription, Components.StiContainer container)
    {
        var components = container.Components.Cast<Components.StiComponent>();
        var componentsArray = new JArray();
        foreach (var component in components)
        {
            componentsArray.Add(GetComponentDescription(component));
        }
        conatinerDescription.Add("Components", componentsArray);
    }

    private static JObject GetComponentDescription(Components.StiComponent component)
    {
        var result = new JObject();

        AddCommonPropertiesTo(result, component);

        // This must run after AddCommonPropertiesTo, because it deletes keys that call has already
        // added.
        if (component is Components.StiBand bandComponent)
        {
            RemoveIgnoredSizeFromBand(result, bandComponent);
        }

        if (component is Components.StiText textComponent)
        {
            result.Add("Value", (string)textComponent.Text);
        }

        // Containers get their own Components array, the same shape a page has.
        if (component is Components.StiContainer containerComponent)
        {
            AddChildrenDescriptionTo(result, containerComponent);
        }

        return result;
    }

    private static void AddCommonPropertiesTo(JObject componentDescription, Components.StiComponent component)
    {
        var typeName = MaybeGetTypeName(component);
        if (typeName != null)
        {
            // We don't need to set "Type" for the Unknown components
            componentDescription.Add("Type", typeName);
        }

        componentDescription.Add("Name", component.Name);

        if (component.IsSelected)
        {
            componentDescription.Add("IsSelected", true);
        }

        componentDescription.Add("X", component.Left);
        componentDescription.Add("Y", component.Top);
        componentDescription.Add("Width", component.Width);
        componentDescription.Add("Height", component.Height);
    }

    /// <summary>
    /// The first matching check wins, so a listed type that derives from another listed type must
    /// be tested before it. Unlisted types return null and their description gets no Type key.
    /// </summary>
    private static string MaybeGetTypeName(Components.StiComponent component)
    {
        if (component is Components.StiPageHeaderBand)
        {
            return "PageHeaderBand";
        }

        if (component is Components.StiGroupHeaderBand)
        {
            return "GroupHeaderBand";
        }

        if (component is Components.StiHeaderBand)
        {
            return "HeaderBand";
        }

        if (component is Components.StiDataBand)
        {
            return "DataBand";
        }

        if (component is Components.StiFooterBand)
        {
            return "FooterBand";
        }

        if (component is Components.StiGroupFooterBand)
        {
            return "GroupFooterBand";
        }

        if (component is Components.StiPageFooterBand)
        {
            return "PageFooterBand";
        }

        if (component is Components.StiText)
        {
            return "TextComponent";
        }

        if (component is Components.StiImage)
        {
            return "ImageComponent";
        }

        if (component is Components.StiPanel)
        {
            return "PanelComponent";
        }

        return null;
    }

    private static void RemoveIgnoredSizeFromBand(JObject componentDescription, Components.StiBand bandComponent)
    {
        // A table with DockableTable false keeps X, Y and Width. Every other band keeps only
        // Height of its bounds.
        if (bandComponent is Components.Table.StiTable { DockableTable: false })
        {
            return;
        }

        componentDescription.RemoveProperty("X");
        componentDescription.RemoveProperty("Y");
        componentDescription.RemoveProperty("Width");
    }

    /// <summary>
    /// Names are compared exactly and case-sensitively, unlike the case-insensitive CommandName key
    /// lookup in ApplyValue. A fresh instance is created for each entry so each command holds its
    /// own loaded values.
    /// </summary>
    private static bool TryCreateCommandFrom(string commandName, out Report.EditingCommands.StiReportEditingCommand createdCommand)
    {
        switch (commandName)
        {
            case "SetComponentPosition":
                createdCommand = new Report.EditingCommands.StiSetComponentPositionCommand();
                return true;

            case "SetComponentSize":
                createdCommand = new Report.EditingCommands.StiSetComponentSizeCommand();
                return true;

            case "DeleteComponent":
                createdCommand = new Report.EditingCommands.StiDeleteComponentCommand();
                return true;

            case "SetBandPosition":
                createdCommand = new Report.EditingCommands.StiSetBandPositionCommand();
                return true;

            case "SetBandHeight":
                createdCommand = new Report.EditingCommands.StiSetBandHeightCommand();
                return true;

            case "SetComponentParent":
                createdCommand = new Report.EditingCommands.StiSetComponentParentCommand();
                return true;

            default:
                createdCommand = null;
                return false;
        }
    }
}
