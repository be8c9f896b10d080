/*
 * Finds report text components on rendered pages whose text contains a phrase, marks their
 * highlight state and lets the caller step through the matches with wrap-around. StartFind
 * normalizes the phrase and each component's text the same way: upper-cased with the invariant
 * culture when case is ignored, and every whitespace run collapsed to one space. It then tests
 * each component either as a plain substring or as a whole word. Matches are kept in one ordered
 * list and grouped per page. ProgressChanged reports the percentage of pages scanned. FindNext and
 * FindPrevious only move CurrentComponent through the ordered list, while ClearFind hides the
 * highlights and drops both collections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Events;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer;

internal sealed class StiAvaloniaFindHelper
{
    #region Properties
    public List<StiComponent> FindedComponents { get; private set; } = new List<StiComponent>();

    public Dictionary<StiPage, List<StiComponent>> HashOfFindedPages { get; set; } = new Dictionary<StiPage, List<StiComponent>>();

    public StiComponent CurrentComponent { get; private set; }

    public string FindText { get; private set; }

    public bool MatchCase { get; private set; }

    public bool MatchWholeWord { get; private set; }
    #endregion

    #region Fields
    private int progressValue;
    #endregion

    #region Event
    public event StiFindProgressChangedEventHandler ProgressChanged;

    /// <summary>
    /// Clamps the value to 0..100 and raises the event only when the value differs from the last
    /// one reported; for example 150 becomes 100, and a second 100 raises nothing.
    /// </summary>
    private void InvokeProgressChanged(int value)
    {
        if (value < 0)
            value = 0;

        if (value > 100)
            value = 100;

        if (this.progressValue == value)
            return;

        this.progressValue = value;

        this.ProgressChanged?.Invoke(this, new StiFindProgressChangedEventArgs(value));
    }
    #endregion

    #region Methods
    public void StartFind(string findText, StiReport report, bool matchCase, bool matchWholeWord)
    {
        if (report == null)
            throw new ArgumentNullException("report");

        var renderedPages = report.RenderedPages;
        if (renderedPages == null || renderedPages.Count == 0)
            return;

        // Resets the last reported percentage so that values left over from an earlier search
        // don't suppress this search's events.
        this.progressValue = 0;

        FindText = findText;
        MatchCase = matchCase;
        MatchWholeWord = matchWholeWord;

        var rex = new Regex(@"\s+");

        // The phrase gets the same normalization as each component's text below, so "Total   sum"
        // with case ignored is searched as "TOTAL SUM".
        if (!matchCase)
            findText = findText.ToUpper(CultureInfo.InvariantCulture);

        findText = rex.Replace(findText, " ");

        InvokeProgressChanged(0);

        int pageIndex = 0;
        foreach (StiPage page in renderedPages)
        {
            pageIndex++;

            // The percentage counts the page just reached. Page 3 of 8 gives 3 / 8 * 100 = 37.5,
            // truncated to 37, and the last page always gives 100.
            int value = (int)(pageIndex / (double)renderedPages.Count * 100);
            InvokeProgressChanged(value);

            // Created only on a page's first match, so pages without matches get no entry in
            // HashOfFindedPages.
            List<StiComponent> fPage = null;

            var components = page.GetComponents();

            foreach (StiComponent c in components)
            {
                var textObj = c as IStiText;
                if (textObj != null && textObj.Text != null)
                {
                    string textToFind = textObj.GetTextInternal();

                    // Rich text components are skipped. HTML-enabled text is searched as the plain
                    // text taken from the raw Text value instead of GetTextInternal.
                    if (textToFind != null && !(c is StiRichText))
                    {
                        var txt = c as StiText;
                        if (txt != null && txt.AllowHtmlTags)
                            textToFind = Stimulsoft.Base.Drawing.StiTextRenderer.GetPlainTextFromHtmlTags(textObj.Text.Value);

                        if (!matchCase)
                            textToFind = textToFind.ToUpper(CultureInfo.InvariantCulture);

                        textToFind = rex.Replace(textToFind, " ");

                        if (matchWholeWord)
                        {
                            // Every occurrence is tested for word boundaries; the component
                            // counts when any occurrence stands alone.
                            int index = textToFind.IndexOf(findText, StringComparison.InvariantCulture);
                            while (index != -1)
                            {
                                // A match counts as a whole word only when it is at the start or
                                // follows a character that is not a letter or digit.
                                if (index <= 0 || !char.IsLetterOrDigit(textToFind, index - 1))
                                {
                                    int endIndex = index + findText.Length;
                                    // An end index equal to the text length means the match ends
                                    // the text. Searching "CAT" in "CATS CAT": index 0 fails
                                    // because 'S' follows, and index 5 passes because a space
                                    // precedes it and 8 equals the length.
                                    if (endIndex >= textToFind.Length || !char.IsLetterOrDigit(textToFind, endIndex))
                                    {
                                        FindedComponents.Add(c);

                                        if (fPage == null)
                                            fPage = new List<StiComponent>();

                                        fPage.Add(c);
                                        // Stops at the first whole-word occurrence so the
                                        // component is added only once.
                                        break;
                                    }
                                }
                                // The next search starts one character later, so overlapping
                                // occurrences are also tested.
                                index = index < textToFind.Length ? textToFind.IndexOf(findText, index + 1, StringComparison.InvariantCulture) : -1;
                            }
                        }
                        else
                        {
                            if (textToFind.IndexOf(findText, StringComparison.InvariantCulture) >= 0)
                            {
                                FindedComponents.Add(c);

                                if (fPage == null)
                                    fPage = new List<StiComponent>();

                                fPage.Add(c);
                                // A component is added once even if the phrase occurs several
                                // times.
                                continue;
                            }
                        }
                    }
                }
            }

            if (fPage != null)
                HashOfFindedPages.Add(page, fPage);
        }

        if (FindedComponents != null)
        {
            // Every match is shown first; then only the first in page order is marked Active and
            // becomes the current one.
            foreach (StiComponent comp in FindedComponents)
            {
                comp.HighlightState = StiHighlightState.Show;
            }
        }

        if (FindedComponents != null && FindedComponents.Count > 0)
         FindedComponents[0].HighlightState = StiHighlightState.Active;

        if (FindedComponents.Count > 0)
            this.CurrentComponent = this.FindedComponents[0];
    }

    public void FindNext()
    {
        // The list needs at least one match. If CurrentComponent isn't in the list, IndexOf gives
        // -1 and the step lands on index 0. After the last match it wraps to the first. Only
        // CurrentComponent changes here, not any highlight state.
        int posInList = FindedComponents.IndexOf(this.CurrentComponent);
        posInList++;
        if (posInList < FindedComponents.Count)
        {
            this.CurrentComponent = FindedComponents[posInList];
        }
        else
        {
            this.CurrentComponent = FindedComponents[0];
        }
    }

    public void FindPrevious()
    {
        int posInList = FindedComponents.IndexOf(this.CurrentComponent);
        // Going back from the first match wraps to the last one.
        if (posInList == 0)
        {
            this.CurrentComponent = FindedComponents[FindedComponents.Count - 1];
        }
        else
        {
            this.CurrentComponent = FindedComponents[posInList - 1];
        }
    }

    public void ClearFind()
    {
        // Matches are set to Hide before the lists are dropped, since after that nothing refers to
        // them.
        if (this.FindedComponents != null)
        {
            foreach (StiComponent comp in this.FindedComponents)
            {
                comp.HighlightState = StiHighlightState.Hide;
            }
            this.FindedComponents.Clear();
            this.FindedComponents = null;
        }

        if (this.HashOfFindedPages != null)
        {
            this.HashOfFindedPages.Clear();
            this.HashOfFindedPages = null;
        }

        this.CurrentComponent = null;
    }
    #endregion
}
