/*
 * Saves and loads a report under the root name StiReport, limited to its dashboard pages. Save
 * temporarily strips every other page from the live report, serializes with OnSaving attached, and
 * restores the pages in a finally block. Load clears the report, deserializes with OnLoading
 * attached, drops the non-dashboard pages and refills the DataStore from the store held before
 * loading. IsSerializing stays true for the duration of each operation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.SaveLoad
{
    public class StiXmlBusinessIntelligenceSLService : StiReportSLService
    {
        public override Type ServiceType
        {
            get
            {
                return typeof(StiXmlBusinessIntelligenceSLService);
            }
        }

        public override void Save(StiReport report, Stream stream)
        {
            report.IsSerializing = true;
            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            var removedPages = new List<KeyValuePair<int, StiPage>>();
            try
            {
                // index advances only past dashboards, because RemoveAt shifts the next page into
                // the same slot. Adding removedPages.Count gives the original position: pages
                // D,P,D,P give keys 1 and 3.
                for (var index = 0; index < report.Pages.Count;)
                {
                    if (!(report.Pages[index] is StiDashboard))
                    {
                        // Non-dashboard pages are removed from the live report for saving and
                        // put back at their original positions afterwards.
                        removedPages.Add(new KeyValuePair<int, StiPage>(index + removedPages.Count, report.Pages[index]));
                        report.Pages.RemoveAt(index);
                    }
                    else index++;
                }

                serializing.Serializing += this.OnSaving;
                serializing.Serialize(report, stream, "StiReport");
            }
            finally
            {
                // Pages go back in ascending key order, so each original index is valid by the
                // time its page is inserted; inserting at 1 and then at 3 rebuilds D,P,D,P.
                foreach (var removedPage in removedPages)
                    report.Pages.Insert(removedPage.Key, removedPage.Value);

                report.IsSerializing = false;
                serializing.Serializing -= this.OnSaving;
            }
        }

        public override void Load(StiReport report, Stream stream)
        {
            report.Clear(false);

            report.IsSerializing = true;
            // The DataStore is captured before deserializing so that it can be registered into the
            // report's store again afterwards.
            var prevDataStore = report.DataStore;

            var deserializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                deserializing.Deserializing += this.OnLoading;
                deserializing.Deserialize(report, stream, "StiReport");

                for (var index = 0; index < report.Pages.Count;)
                {
                    if (!(report.Pages[index] is StiDashboard))
                    {
                        report.Pages.RemoveAt(index);
                    }
                    else index++;
                }
                
                report.DataStore.Clear();
                report.DataStore.RegData(prevDataStore);
            }
            finally
            {
                deserializing.Deserializing -= this.OnLoading;
                report.IsSerializing = false;
            }
        }

        public override StiSLActions GetAction()
        {
            // This service offers both saving and loading.
            return StiSLActions.Save | StiSLActions.Load;
        }
        
        public override string GetFilter()
        {
            return StiLocalization.Get("FileFilters", "DashboardTemplates");
        }
    }
}
