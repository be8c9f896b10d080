/*
 * A plain holder of public fields with no behavior of its own. Most fields start at their type
 * defaults, while Zoom starts at 1.0, OffsetValue at 1, and BookmarksPath as an empty list.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;

using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiParseHelper
    {
        public string ReportGuid;
        public int[] RenderPageNumbers;
        public double Zoom = 1.0;
        public StiBookmark bookmark;
        public string SearchText;
        public int CurrentPage;
        public bool MatchCase;
        public bool MatchWholeWord;
        public List<string> BookmarksPath = new List<string>();
        public int OffsetValue = 1;
        public Int32 StartPage;
        public Int32 CountPages;
        public bool GetRequestFromUserInfo;
        public String Hyperlink;

        /// <summary>
        /// Unlike BookmarksPath, this field and RequestFromUserValues start as null, so code
        /// reading them must check for null first.
        /// </summary>
        public List<string> RequestFromUserVariables;
        public Hashtable RequestFromUserValues;
    }
}
