/*
 * Handles designer callbacks that change a StiReport and then write data for the client into the
 * shared callbackResult Hashtable. The callbacks duplicate a page, set an event script on named
 * objects, resize listed components to match the first one, and insert a moved copy of components.
 * Each handler reads string values from param and changes the report. It then returns either the
 * whole serialized report or per-component property tables with SVG content. Moving a copy goes
 * through designer.Clipboard: components are written there first, then parsed back as a group and
 * inserted into the target page.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {
        #region Methods
        public static void DuplicatePage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // pageIndex arrives as a string, so Convert.ToInt32 throws on non-numeric text before
            // the page lookup runs.
            var pageIndex = Convert.ToInt32((string)param["pageIndex"]);
            var page = report.Pages[pageIndex];
            // The page is copied by saving it to memory and loading it into a new page; the stream
            // must be rewound to the start first, or Load would read from its end.
            var stream = new MemoryStream();
            page.Save(stream);
            stream.Seek(0, SeekOrigin.Begin);
            var newPage = new StiPage {Name = "tempName"};
            newPage.Report = report;
            newPage.Load(stream);
            // The loaded copy carries the source page's name, so a fresh unique name is generated
            // after loading.
            newPage.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report,
                page.LocalizedName, page.GetType()));
            newPage.NewGuid();
            // The copy goes right after its source: duplicating index 2 puts the copy at 3, and 3
            // is returned as selectedPageIndex.
            report.Pages.Insert(pageIndex + 1, newPage);

            // Loaded components also keep their original names, so each one is renamed to stay
            // unique, since later handlers find components with GetComponentByName.
            foreach (StiComponent comp in newPage.GetComponents())
            {
                comp.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report,
                    comp.LocalizedName, comp.GetType()));
            }

            if (param["reportFile"] != null) report.ReportFile = (string)param["reportFile"];

            callbackResult["reportGuid"] = param["reportGuid"];
            callbackResult["reportObject"] = WriteReportInObject(report);
            callbackResult["selectedPageIndex"] = pageIndex + 1;
        }

        public static void SetEventValue(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            foreach (Hashtable comp in (ArrayList)param["components"])
            {
                object obj = null;
                // typeComponent picks the target: the report itself, a page by name, or otherwise
                // any component by name; names that resolve to nothing are skipped.
                if ((string)comp["typeComponent"] == "StiReport") obj = report;
                else if ((string)comp["typeComponent"] == "StiPage")
                {
                    obj = report.Pages[(string) comp["name"]];
                }
                else obj = report.GetComponentByName((string)comp["name"]);

                // The encoded event value is decoded and stored through the property path
                // "<eventName>.Script".
                if (obj != null)
                    SetPropertyValue(report, (string)param["eventName"] + ".Script", obj,
                        StiEncodingHelper.DecodeString((string)param["eventValue"]));
            }
        }

        public static void ChangeSizeComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            var page = report.Pages[(string)param["pageName"]];
            var components = (ArrayList)param["components"];
            var zoom = StrToDouble((string)param["zoom"]);
            var comps = new StiComponentsCollection();

            // Clears every selection on the page, so that only the named components end up
            // selected before the page-level MakeSame call.
            foreach (StiComponent comp in page.GetComponents())
            {
                comp.IsSelected = false;
            }

            foreach (string name in components)
            {
                var comp = report.GetComponentByName(name);
                if (comp != null)
                {
                    comp.Select();
                    comps.Add(comp);
                }
            }
            
            // The first resolved component is the size reference: if it is 2 wide and 1 high,
            // MakeSameSize gets SizeD(2, 1). If no name resolves, nothing is resized, but rebuild
            // props are still returned.
            if (comps.Count > 0)
            {
                if((string)param["actionName"] == "MakeSameSize")
                    page.MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));
                else if((string)param["actionName"] == "MakeSameWidth")
                    page.MakeSameWidth(comps[0].Width);
                else if((string)param["actionName"] == "MakeSameHeight")
                    page.MakeSameHeight(comps[0].Height);

                page.Correct();
            }

            callbackResult["pageName"] = page.Name;
            var props = GetPropsRebuildPage(report, page);

            // Only the resized components get fresh SVG at the client's zoom, and only when they
            // appear in the rebuild props.
            foreach (StiComponent comp in comps)
            {
                if (props[comp.Name] != null) 
                {
                    (props[comp.Name] as Hashtable)["svgContent"] = GetSvgContent(comp, zoom);
                }
            }

            callbackResult["rebuildProps"] = props;
        }
        
        public static void CreateMovingCopyComponent(StiMobileDesigner designer, StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // The clipboard string filled here is what StiGroup.CreateFromString parses on the
            // next line, so this call must come first.
            SetToClipboard(designer, report, param, callbackResult);

            var group = StiGroup.CreateFromString(designer.Clipboard, "StiReport Clipboard");
            var page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);

            StiInsertionComponents.InsertGroups(page, group);
            var components = new ArrayList();
            var comps = group.GetComponents();

            if (comps.Count > 0)
            {
                // componentRect is "x!y!width!height": "10!20!30!40" gives a rectangle at (10, 20)
                // sized 30 by 40. Only the group's first component is placed there.
                var coordinates = ((string)param["componentRect"]).Split('!');

                var rectangle = new RectangleD(new PointD(StrToDouble(coordinates[0]), StrToDouble(coordinates[1])),
                    new SizeD(StrToDouble(coordinates[2]), StrToDouble(coordinates[3])));

                var isAlignedByGrid = false;

                // Grid alignment is decided by the first source component named in param, not by
                // the inserted copy.
                var paramComponents = (ArrayList)param["components"];
                if (paramComponents.Count > 0)
                {
                    var comp = report.GetComponentByName(paramComponents[0] as string);
                    if (comp != null)
                    {
                        if (IsAlignedByGrid(comp))
                        {
                            isAlignedByGrid = true;
                        }
                    }
                }

                // When grid-aligned, the rectangle is set in one call with true; otherwise it is
                // set without that flag and then passed through the "MoveComponent" offset.
                if (isAlignedByGrid)
                {
                    SetComponentRect(comps[0], rectangle, true);
                }
                else
                {
                    SetComponentRect(comps[0], rectangle, false);
                    SetComponentRectWithOffset(comps[0], rectangle, "MoveComponent", null, null);
                }
            }

            foreach (StiComponent comp in group.GetComponents())
            {
                if (comp is StiCrossLinePrimitive) 
                {
                    AddPrimitivePoints(comp, page);
                }

                // Each entry describes one inserted component for the client, with its SVG
                // rendered at the requested zoom.
                var component = new Hashtable();
                component["name"] = comp.Name;
                component["typeComponent"] = comp.GetType().Name;
                component["componentRect"] = GetComponentRect(comp);
                component["parentName"] = GetParentName(comp);
                component["parentIndex"] = GetParentIndex(comp).ToString();
                component["componentIndex"] = GetComponentIndex(comp).ToString();
                component["childs"] = GetAllChildComponents(comp);
                component["svgContent"] = GetSvgContent(comp, zoom);
                component["pageName"] = page.Name;
                component["properties"] = GetAllProperties(comp);
                component["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

                components.Add(component);

                // Dockable is set only after the properties above were captured, so the returned
                // properties are read before this change.
                comp.Dockable = true;
            }

            callbackResult["components"] = components;
            // Rebuild props are gathered after insertion, so they reflect the page with the new
            // components.
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }
        #endregion
    }
}
