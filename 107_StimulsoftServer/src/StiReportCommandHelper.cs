/*
 * Helpers for report commands: one copies each text component's Text.Value into TextValue across a
 * component tree, the other loads a report document from a stored snapshot item's content.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;
using System;

namespace Stimulsoft.Server
{
    internal static class StiReportCommandHelper
    {
        /// <summary>
        /// Walks the tree depth-first, recursing into nested containers before handling the current
        /// component. Only StiText components with a non-null Text are changed.
        /// </summary>
        internal static void ConvertTextToTextValue(StiContainer container)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (comp is StiContainer componentContainer)
                    ConvertTextToTextValue(componentContainer);

                var text = comp as StiText;

                if (text != null && text.Text != null)
                    text.TextValue = text.Text.Value;
            }
        }

        /// <summary>
        /// Returns null, with a wrong result recorded, when the key is empty, the item is missing
        /// or its content is missing. An empty content array yields an empty report instead of an
        /// error.
        /// </summary>
        internal static StiReport GetReport(StiCommand command, string reportSnapshotItemKey, string versionKey = null)
        {
            if (command.MakeWrong().IsEmptyKey(reportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return null;

            var snapshotItem = StiItems.Table.Get(reportSnapshotItemKey);
            if (command.MakeWrong().IsNull(snapshotItem).IsNotFound("ReportSnapshotItem")) return null;

            var snapshotArr = StiItemVersionExt.GetContent(reportSnapshotItemKey, versionKey, null, null);
            if (command.MakeWrong().IsNull(snapshotArr).IsNotFound("ReportSnapshotItem.Content")) return null;

            var report = new StiReport();

            try
            {
                if (snapshotArr != null && snapshotArr.Length > 0)
                    report.LoadDocument(snapshotArr);
            }
            catch (Exception e)
            {
                // On a failed load the partly built report is disposed. On success the caller owns
                // the returned report.
                report.Dispose();

                command.MakeWrong(e, true);

                return null;
            }

            return report;
        }
    }
}
