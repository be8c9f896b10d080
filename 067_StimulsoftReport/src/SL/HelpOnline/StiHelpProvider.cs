/*
 * Opens an online documentation topic in a new browser window, in Russian or English depending on
 * the current localization culture, and shows any failure instead of throwing it.
 */
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.SL.HelpOnline
{
    public class StiHelpProvider
    {
        public static void ShowHelpViewer(string url)
        {
            try
            {
                #region SL
                var topicUrl = url != null ? url : "user-manual/";
                var culture = Base.Localization.StiLocalization.CultureName;
                // Any culture other than "ru", such as "de", gets English pages.
                var docLanguage =
                    culture == "ru" ? "ru" :
                    "en";

                url = string.Format("http://www.stimulsoft.com/{0}/documentation/online/{1}", docLanguage, topicUrl);

                System.Windows.Browser.HtmlPage.Window.Navigate(new Uri(url), "_blank");
                #endregion
            }
            catch (Exception e)
            {
                // Uri construction and navigation errors end up here.
                StiExceptionProvider.Show(e, null);
            }
        }
    }
}
