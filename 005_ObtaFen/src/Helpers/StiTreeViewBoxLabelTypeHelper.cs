/*
 * Builds a two-level tree of label types: one folder per distinct Manufacturer, in order of first
 * appearance and found again through a hashtable, holding a child per label whose Tag is its
 * StiLabelInfo. The first folder is expanded before nodesMemory restores the saved expansion
 * states.
 */
using System.Collections;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Wpf;
using ObtaFen.Dictionary;
using Stimulsoft.Base;

namespace ObtaFen.Helpers
{
    internal static class StiTreeViewBoxLabelTypeHelper
    {
        public static StiTreeView TreeNodesFill(ArrayList labels, StiWpfNodesMemory nodesMemory)
        {
            StiTreeView treeMenu = new StiTreeView();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeMenu);
            var hash = new Hashtable();
            foreach (StiLabelInfo lb in labels)
            {
                // A null Manufacturer would throw, because Hashtable rejects null keys.
                StiTreeViewItem cat = hash[lb.Manufacturer] as StiTreeViewItem;
                if (cat == null)
                {
                    cat = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(
                            lb.Manufacturer, 
                            StiControlsWpfImages.Actions.Folder(StiImageSize.Small).ToImage())
                    };
                    treeMenu.Items.Add(cat);
                    hash[lb.Manufacturer] = cat;
                }

                var child = new StiTreeViewItem { Header = lb.ToString(), Tag = lb };
                cat.Items.Add(child);
            }
            ((StiTreeViewItem)treeMenu.Items[0]).IsExpanded = true;

            // labels must not be empty, since the first tree item is read unconditionally just
            // before this call.
            nodesMemory.LoadExpNodes(treeMenu, true);

            return treeMenu;
        }
    }
}
