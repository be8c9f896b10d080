/*
 * Two plain containers, each pairing a recent-items group with its group header list item, the
 * recent files or folders in that group, and the list items built for them. Both lists start empty
 * rather than null, so callers can add to them directly. The folder container's ToString returns
 * its group's text.
 */
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    public sealed class StiRecentFileGroup
    {
        public StiRecentGroup Group { get; set; }

        public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

        public List<StiRecentFile> Files { get; set; } = new List<StiRecentFile>();

        public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();
    }

    public sealed class StiRecentFolderGroup
    {
        public StiRecentGroup Group { get; set; }

        public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

        public List<StiRecentFolder> Folders { get; set; } = new List<StiRecentFolder>();

        public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();

        public override string ToString()
        {
            return Group.ToString();
        }
    }
}
