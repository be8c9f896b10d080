/*
 * Returns a new table holding one localized string, "TellMeMore" from the "HelpDesigner" category,
 * on every call.
 */
using System.Collections;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiViewerLocalizationWords
    {
        public static Hashtable GetWords()
        {
            var paramTelMeMore = new Hashtable();            
            paramTelMeMore["TellMeMore"] = StiLocalization.Get("HelpDesigner", "TellMeMore");

            return paramTelMeMore;
        }
    }
}
