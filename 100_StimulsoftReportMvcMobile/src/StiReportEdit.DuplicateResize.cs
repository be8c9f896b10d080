/*
 * Designer callback handlers that each take the report, a Hashtable of request values (mostly
 * strings) and a Hashtable they fill as the reply. DuplicatePage copies a page through a memory
 * stream and inserts it after its source; UpdateEvents and SetEventValue read or write event
 * scripts of objects found by type and name; ChangeSizeComponents gives selected components a
 * common size; CreateMovingCopyComponent pastes a clipboard copy at a given rectangle. Replies are
 * assembled with helpers such as GetPropsRebuildPage, GetSvgContent and GetAllProperties.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {
        public static void DuplicatePage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // pageIndex arrives as a string; a value outside the page list makes the indexer
            // throw.
            var pageIndex = Convert.ToInt32((string)param["pageIndex"]);
            var pageSource = report.Pages[pageIndex];

            var ms = new MemoryStream();
            pageSource.Save(ms);
            // The stream is rewound so Load reads the saved page from its start.
            ms.Seek(0, SeekOrigin.Begin);

            StiPage page = null;
            page = new StiPage() { Name = "tempName" };
            // The report is attached before Load, so the copy is read in the context of this
            // report.
            page.Report = report;
            page.Load(ms);                        
            // The new name is generated from the source's localized name and made unique in the
            // report, and NewGuid gives the copy its own guid.
            page.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report, pageSource.LocalizedName, pageSource.GetType()));
            page.NewGuid();
            // Inserted right after the source: copying index 2 puts the copy at 3, which is also
            // returned as selectedPageIndex.
            report.Pages.Insert(pageIndex + 1, page);
            
            // Loading brings the source components' names along, so every component of the copy is
            // renamed to a newly generated one.
            foreach (StiComponent comp in page.GetComponents())
            {
                comp.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report, comp.LocalizedName, comp.GetType()));
            }

            if (param["reportFile"] != null)
            {
                report.ReportFile = (string)param["reportFile"];
            }

            callbackResult["reportGuid"] = param["reportGuid"];
            callbackResult["reportObject"] = WriteReportInObject(report);
            callbackResult["selectedPageIndex"] = pageIndex + 1;
        }

        /// <summary>
        /// Each descriptor resolves "StiReport" to the report, "StiPage" to a page by name, and
        /// anything else to a component by name; objects not found are skipped, so the result can
        /// be shorter than the input and its positions need not match.
        /// </summary>
        public static void UpdateEvents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var eventsResult = new ArrayList();

            foreach (Hashtable componentProps in (ArrayList)param["components"])
            {
                object comp = null;

                if ((string)componentProps["typeComponent"] == "StiReport")
                {
                    comp = report;
                }
                else if ((string)componentProps["typeComponent"] == "StiPage")
                {
                    comp = report.Pages[(string)componentProps["name"]];
                }
                else
                {
                    comp = report.GetComponentByName((string)componentProps["name"]);                    
                }
                if (comp != null)
                {
                    var item = new Hashtable();
                    item["properties"] = GetEventsProperty(comp);
                    eventsResult.Add(item);
                }

            }

            callbackResult["eventsResult"] = eventsResult;
        }

        /// <summary>
        /// Uses the same lookup as UpdateEvents and writes the decoded eventValue to the property
        /// path eventName + ".Script" on each object found, e.g. "BeforePrintEvent" gives
        /// "BeforePrintEvent.Script"; nothing is put in the reply.
        /// </summary>
        public static void SetEventValue(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            foreach (Hashtable componentProps in (ArrayList)param["components"])
            {
                object comp = null;

                if ((string)componentProps["typeComponent"] == "StiReport")
                {
                    comp = report;
                }
                else if ((string)componentProps["typeComponent"] == "StiPage")
                {
                    comp = report.Pages[(string)componentProps["name"]];
                }
                else
                {
                    comp = report.GetComponentByName((string)componentProps["name"]);
                }

                if (comp != null)
                {
                    SetPropertyValue(report, (string)param["eventName"] + ".Script", comp, StiEncodingHelper.DecodeString((string)param["eventValue"]));
                }
            }            
        }

        public static void ChangeSizeComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // The report is marked modified even when no named component is found.
            report.IsModified = true;

            var page = report.Pages[(string)param["pageName"]];
            var compNames = (ArrayList)param["components"];
            var zoom = StrToDouble((string)param["zoom"]);
            var comps = new StiComponentsCollection();

            #region Set Common Size

            // Selection on the page is cleared and then rebuilt from the requested names before
            // the page-level MakeSame calls, which take only a size.
            foreach (StiComponent comp in page.GetComponents())
            {
                comp.IsSelected = false;
            }
            
            foreach (string compName in compNames)
            {
                var component = report.GetComponentByName(compName);                
                if (component != null)
                {
                    component.Select();
                    comps.Add(component);                    
                }
            }

            if (comps.Count > 0)
            {
                // The first found component is the reference: with A at 2×1 and B listed after it,
                // MakeSameSize makes both 2×1. An unknown action changes no size, but Correct
                // still runs.
                switch ((string)param["actionName"])
                {
                    case "MakeSameSize":
                        page.MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));
                        break;

                    case "MakeSameWidth":
                        page.MakeSameWidth(comps[0].Width);
                        break;

                    case "MakeSameHeight":
                        page.MakeSameHeight(comps[0].Height);
                        break;
                }

                page.Correct();
            }
            #endregion

            callbackResult["pageName"] = page.Name;
            var propsRebuildPage = GetPropsRebuildPage(report, page);

            // Fresh SVG is attached only for resized components that appear in the rebuild
            // properties.
            foreach (StiComponent comp in comps)
            {
                if (propsRebuildPage[comp.Name] != null)
                {
                    (propsRebuildPage[comp.Name] as Hashtable)["svgContent"] = GetSvgContent(comp, zoom);
                }
            }

            callbackResult["rebuildProps"] = propsRebuildPage;
        }

        public static void CreateMovingCopyComponent(System.Web.HttpContextBase httpContext, StiReport report, Hashtable param, 
            Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            // The current request's components are first put on the clipboard, then read back by
            // clipboardId and parsed into a group that is inserted into the page.
            SetToClipboard(httpContext, report, param, callbackResult, cacheHelper);            
            var group = StiGroup.CreateFromString(StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)param["clipboardId"], param, cacheHelper) as string, "StiReport Clipboard");            
            var page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);            
            StiInsertionComponents.InsertGroups(page, group);

            #region Create callback result

            var components = new ArrayList();
            
            var compsForSetRect = group.GetComponents();
            if (compsForSetRect.Count > 0)
            {
                // componentRect is "x!y!width!height", e.g. "10!20!100!30" gives point (10,20) and
                // size 100×30; only the group's first component is moved to it.
                var rectStrs = ((string)param["componentRect"]).Split('!');
                var rect = new RectangleD(new PointD(StrToDouble(rectStrs[0]), StrToDouble(rectStrs[1])),
                    new SizeD(StrToDouble(rectStrs[2]), StrToDouble(rectStrs[3])));

                SetComponentRect(report, compsForSetRect[0], rect, false);
            }            
            
            foreach (StiComponent comp in group.GetComponents())
            {
                var componentProps = new Hashtable();
                componentProps["name"] = comp.Name;
                componentProps["typeComponent"] = comp.GetType().Name;
                componentProps["componentRect"] = GetComponentRect(comp);
                componentProps["parentName"] = GetParentName(comp);
                componentProps["parentIndex"] = GetParentIndex(comp).ToString();
                componentProps["componentIndex"] = GetComponentIndex(comp).ToString();
                componentProps["childs"] = GetAllChildComponents(comp);
                componentProps["svgContent"] = GetSvgContent(comp, zoom);
                componentProps["pageName"] = page.Name;
                componentProps["properties"] = GetAllProperties(comp);
                // The same page-level factor is sent with every component.
                componentProps["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
                components.Add(componentProps);

                // Dockable is set after the properties were captured, so the reply shows each
                // component's state from before this change.
                comp.Dockable = true;
            }

            callbackResult["components"] = components;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);

            #endregion
        }
    }
}
