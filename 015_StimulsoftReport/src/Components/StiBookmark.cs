#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// One node of the bookmark tree of a rendered report: its text, the component it leads to and its child
    /// bookmarks. The engine keeps it in the TagValue of the rendered components that carry an entry.
    /// </summary>
    public class StiBookmark : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Copies the bookmark with copies of all its children.
        /// </summary>
        public object Clone()
        {
            var bookmark = (StiBookmark)MemberwiseClone();
            bookmark.Bookmarks = new List<StiBookmark>();
            foreach (var child in Bookmarks)
            {
                bookmark.Bookmarks.Add((StiBookmark)child.Clone());
            }
            return bookmark;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text shown in the bookmark tree.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the guid of the rendered component that the bookmark leads to; empty when none.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ComponentGuid { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets whether the bookmark was added by the user (in the viewer or from code) rather than by the engine.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool IsManualBookmark { get; set; }

        /// <summary>
        /// Gets the child bookmarks.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiBookmark> Bookmarks { get; set; } = new List<StiBookmark>();
        #endregion

        public override string ToString()
        {
            return Text;
        }

        public StiBookmark()
        {
        }
    }
}
