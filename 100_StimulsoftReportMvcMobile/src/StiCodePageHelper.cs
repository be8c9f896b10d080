/*
 * Copies the code page name lists of StiDBaseHelper and StiCsvHelper into a new ArrayList on each
 * call, so callers can add or remove items without changing those lists.
 */
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiCodePageHelper
    {
        #region Methods

        public static ArrayList GetDBaseCodePageItems()
        {
            ArrayList items = new ArrayList();
            items.AddRange(StiDBaseHelper.CodePageNames);
            return items;
        }

        public static ArrayList GetCsvCodePageItems()
        {
            ArrayList items = new ArrayList();
            items.AddRange(StiCsvHelper.CodePageNames);
            return items;
        }

        #endregion
    }
}
