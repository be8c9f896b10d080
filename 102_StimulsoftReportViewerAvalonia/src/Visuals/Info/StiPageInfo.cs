/*
 * Records where one report page sits in the viewer's vertical stack of pages. It keeps the page's
 * width and height, converted with ConvertToHInches, plus its Top offset and a Rect built from
 * them. Rect always starts at x 0 and is rebuilt whenever Top changes, so both stay in step. An
 * optional page visual receives the position, bookmark and find-result updates, and each call is
 * skipped while no visual is attached.
 */
using Avalonia;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;

public sealed class StiPageInfo
{
    #region Properties
    public StiPage Page { get; private set; }

    public double Width { get; private set; }

    public double Height { get; private set; }

    public double Top { get; private set; }

    public Rect Rect { get; private set; }

    public StiPageVisual PageVisual { get; set; }

    public StiComponent BookmarkComponent { get; private set; }
    #endregion

    #region Methods
    /// <summary>
    /// Moving Top also rebuilds Rect. For example, Top 1100 with offset -50 gives a Rect whose Y is
    /// 1050.
    /// </summary>
    public void ChangeTop(double offset)
    {
        this.Top += offset;
        this.Rect = new Rect(0, this.Top, this.Width, this.Height);
        this.PageVisual?.UpdateTopPosition();
    }

    #region CheckVisiblePage
    /// <summary>
    /// Checks whether the vertical band from yPos to yPos + height overlaps the page. A page that
    /// only touches an edge of the band counts as hidden. If Rect spans Y 1100 to 2200, then yPos
    /// 2000 with height 300 is visible, while yPos 2200 is not. A height of 0 is treated as 100.
    /// </summary>
    public bool IsVisiblePage(double yPos, double height)
    {
        if (height == 0)
            height = 100;

        if (0 >= this.Rect.Right)
            return false;

        if (yPos >= this.Rect.Bottom)
            return false;

        if (this.Rect.Width <= this.Rect.X)
            return false;

        if (yPos + height <= this.Rect.Y)
            return false;

        return true;
    }
    #endregion

    /// <summary>
    /// Size, Top and Rect are kept, so the page's place in the layout stays valid after the page
    /// and visual are released.
    /// </summary>
    public void Clear()
    {
        this.Page = null;
        this.PageVisual = null;
    }

    public void ShowBookmark(StiComponent comp)
    {
        this.BookmarkComponent = comp;
        this.PageVisual?.ShowBookmark();
    }

    public void RemoveBookmark()
    {
        // With no bookmark set, the method returns early and the visual is not asked to remove
        // one.
        if (this.BookmarkComponent == null)
            return;

        this.BookmarkComponent = null;
        this.PageVisual?.RemoveBookmark();
    }

    public void ShowFindResults()
    {
        this.PageVisual?.ShowFindResults();
    }

    public void RemoveFindResults()
    {
        this.PageVisual?.RemoveFindResults();
    }
    #endregion

    #region Ctor
    public StiPageInfo(StiPage page, double top)
    {
        this.Page = page;
        this.Width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
        this.Height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
        this.Top = top;

        this.Rect = new Rect(0, top, this.Width, this.Height);
    }
    #endregion
}
