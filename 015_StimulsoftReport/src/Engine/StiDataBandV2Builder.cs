using System.Collections;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The states of the bands of the second engine that the viewers read and set.
    /// </summary>
    public class StiDataBandV2Builder
    {
        #region Methods.Static
        /// <summary>
        /// Returns true when the rendered container is collapsed: the collapsing states of the report
        /// (InteractionCollapsingStates) hold true for its key and collapsing index. The key is the name
        /// of the container, after its collapsing tree path unless ignoreTreePath is set.
        /// </summary>
        public static bool IsCollapsed(StiContainer container, bool ignoreTreePath)
        {
            if (container == null)
                return false;

            var report = container.Report?.CompiledReport ?? container.Report;
            var states = report?.InteractionCollapsingStates;
            if (states == null)
                return false;

            var key = container.Name;
            if (!ignoreTreePath && container.CollapsingTreePath != null)
                key = container.CollapsingTreePath + container.Name;

            var indexes = states[key] as Hashtable;
            return indexes != null && indexes[container.CollapsingIndex] is bool collapsed && collapsed;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the header bands of the data band as the engine prints them (the header bands right before it in its
        /// container, past its group headers and child bands) and keeps them in its DataBandInfoV2.Headers.
        /// </summary>
        public void FindHeaders(StiDataBand masterBand)
        {
            var headers = new StiComponentsCollection();
            var comps = masterBand.Parent?.Components;
            if (comps != null)
            {
                for (var index = comps.IndexOf(masterBand) - 1; index >= 0; index--)
                {
                    if (comps[index] is StiHeaderBand header) headers.Insert(0, header);
                    else if (!(comps[index] is StiGroupHeaderBand) && !(comps[index] is StiChildBand)) break;
                }
            }
            masterBand.DataBandInfoV2.Headers = headers;
        }

        /// <summary>
        /// Forgets the header bands that FindHeaders found for the data band.
        /// </summary>
        public void ResetHeaders(StiDataBand masterBand)
        {
            masterBand.DataBandInfoV2.Headers = null;
        }

        /// <summary>
        /// Finds the footer bands of the data band (the footer bands right after it in its container, past its
        /// group footers and child bands) and keeps them in its DataBandInfoV2, split by PrintOnAllPages.
        /// </summary>
        public void FindFooters(StiDataBand masterBand)
        {
            var onAllPages = new StiComponentsCollection();
            var onLastPage = new StiComponentsCollection();
            var comps = masterBand.Parent?.Components;
            if (comps != null)
            {
                for (var index = comps.IndexOf(masterBand) + 1; index < comps.Count; index++)
                {
                    if (comps[index] is StiFooterBand footer) (footer.PrintOnAllPages ? onAllPages : onLastPage).Add(footer);
                    else if (!(comps[index] is StiGroupFooterBand) && !(comps[index] is StiChildBand)) break;
                }
            }
            masterBand.DataBandInfoV2.FootersOnAllPages = onAllPages;
            masterBand.DataBandInfoV2.FootersOnLastPage = onLastPage;
        }

        /// <summary>
        /// Forgets the footer bands that FindFooters found for the data band.
        /// </summary>
        public void ResetFooters(StiDataBand masterBand)
        {
            masterBand.DataBandInfoV2.FootersOnAllPages = null;
            masterBand.DataBandInfoV2.FootersOnLastPage = null;
        }
        #endregion
    }
}
