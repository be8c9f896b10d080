using System.Collections.Generic;
using System.Text.RegularExpressions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Render;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Finds a text in the text components of the rendered pages of a report. The components found
    /// are marked selected; each further search with the same text and options moves to the next
    /// (or previous) one.
    /// </summary>
    public class StiFindHelper
    {
        #region Fields
        private string lastText;
        private bool lastMatchCase;
        private bool lastMatchWholeWord;
        private StiReport lastReport;
        #endregion

        #region Events
        /// <summary>
        /// Occurs while the pages are searched: the value is the page searched, the maximum the count of pages.
        /// </summary>
        public event StiProgressChangedEventHandler ProgressChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the components found by the last search, in page order; null before any search.
        /// </summary>
        public List<StiComponent> FindedComponents { get; private set; }

        /// <summary>
        /// Gets the index in FindedComponents of the component the search stands on.
        /// </summary>
        public int CurrentComponent { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the text, or moves to the next component found when the search is the same as the last one.
        /// </summary>
        public void StartFind(string text, StiReport report, bool matchCase, bool matchWholeWord)
        {
            if (IsSameSearch(text, report, matchCase, matchWholeWord))
            {
                if (FindedComponents.Count > 0)
                    CurrentComponent = (CurrentComponent + 1) % FindedComponents.Count;
                return;
            }

            Find(text, report, matchCase, matchWholeWord);
            CurrentComponent = 0;
        }

        /// <summary>
        /// Finds the text, or moves to the previous component found when the search is the same as the last one.
        /// </summary>
        public void StartFindPrevious(string text, StiReport report, bool matchCase, bool matchWholeWord)
        {
            if (IsSameSearch(text, report, matchCase, matchWholeWord))
            {
                if (FindedComponents.Count > 0)
                    CurrentComponent = (CurrentComponent + FindedComponents.Count - 1) % FindedComponents.Count;
                return;
            }

            Find(text, report, matchCase, matchWholeWord);
            CurrentComponent = FindedComponents.Count > 0 ? FindedComponents.Count - 1 : 0;
        }

        /// <summary>
        /// Ends the search: the components found are no longer selected.
        /// </summary>
        public void CloseFind(StiReport report)
        {
            if (FindedComponents != null)
            {
                foreach (var component in FindedComponents)
                    component.IsSelected = false;
            }

            FindedComponents = null;
            CurrentComponent = 0;
            lastText = null;
            lastReport = null;
        }

        private bool IsSameSearch(string text, StiReport report, bool matchCase, bool matchWholeWord)
        {
            return FindedComponents != null && lastText == text && lastReport == report &&
                lastMatchCase == matchCase && lastMatchWholeWord == matchWholeWord;
        }

        private void Find(string text, StiReport report, bool matchCase, bool matchWholeWord)
        {
            CloseFind(report);

            lastText = text;
            lastReport = report;
            lastMatchCase = matchCase;
            lastMatchWholeWord = matchWholeWord;
            FindedComponents = new List<StiComponent>();
            if (string.IsNullOrEmpty(text) || report == null) return;

            var pattern = Regex.Escape(text);
            if (matchWholeWord) pattern = $@"(?<!\w){pattern}(?!\w)";
            var regex = new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);

            var pages = report.RenderedPages;
            for (var index = 0; index < pages.Count; index++)
            {
                ProgressChanged?.Invoke(this, new StiProgressChangedEventArgs(index, pages.Count));

                foreach (StiComponent component in pages[index].GetComponents())
                {
                    var textComponent = component as StiSimpleText;
                    var value = textComponent?.TextValue ?? textComponent?.GetTextValue();
                    if (value == null || !regex.IsMatch(value)) continue;

                    component.IsSelected = true;
                    FindedComponents.Add(component);
                }
            }
            ProgressChanged?.Invoke(this, new StiProgressChangedEventArgs(pages.Count, pages.Count));
        }
        #endregion
    }
}
