/*
 * Holds the state of a list-box form field for PDF export. Arrange stores the assigned size and
 * position, with Y converted to the bottom-up page space, and adds the list box to the page's
 * ObjectDrawings. The constructor creates the appearance XObject and the widget annotation. Both
 * read these fields when they are saved: TextCollection gives the rows, and SelectedTextIndex,
 * SelectedText and MultipleSelectedTextCollection give the selection.
 */
using System.Drawing;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;

namespace Stimulsoft.Form.Pdf.Export.ListBox;

internal class StiPdfListBox : StiPdfDraw, IStiLayoutItem
{
    #region IStiLayoutItem
    public StiSizeD Measure()
    {
        return new StiSizeD(SizeX, SizeY);
    }

    public void Arrange(StiRectangleD availableSpace)
    {
        this.SizeX = availableSpace.Width;
        // The height is reduced by one point before Y is computed, so the top edge stays where
        // layout put it: page 842, Y 100, height 61 gives SizeY 60, Y 682 and a top at 742.
        this.SizeY = availableSpace.Height - 1M;
        this.X = availableSpace.X;
        this.Y = this.Page.Height - availableSpace.Y - this.SizeY;
        this.Page.ObjectDrawings.Add(this);
    }

    public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

    public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

    public StiPadding Margin { get; set; }
    #endregion

    internal StiPdfListBox(StiPdfPage page)
    {
        this.Page = page;
        this.ListBoxXObject = new StiPdfListBoxXObject(page, this);
        this.ListBoxAnnot = new StiPdfListBoxAnnot(this);
    }

    #region Fields
    /// <summary>
    /// Written as the field name /T, so each new instance starts with a distinct random name.
    /// </summary>
    internal string Name { get; set; } = Guid.NewGuid().ToString();

    internal StiPdfPage Page { get; set; }

    internal StiPdfListBoxXObject ListBoxXObject { get; set; }

    internal StiPdfListBoxAnnot ListBoxAnnot { get; set; }

    /// <summary>
    /// Option strings, written as /Opt and drawn one per row from the top.
    /// </summary>
    internal List<string> TextCollection { get; set; } = [];

    /// <summary>
    /// Written as /V only when IsMultipleSelection is set.
    /// </summary>
    internal List<string> MultipleSelectedTextCollection { get; set; } = [];

    /// <summary>
    /// X offset, in points, of each row's text rectangle inside the appearance stream.
    /// </summary>
    internal int TextIndent { get; set; } = 5;

    /// <summary>
    /// X offset of the highlight bands drawn behind selected rows.
    /// </summary>
    internal int TextSelectionBandIndent { get; set; } = 1;

    internal decimal X { get; set; }

    internal decimal Y { get; set; }

    internal decimal SizeX { get; set; }

    internal decimal SizeY { get; set; }

    internal string TooltipText { get; set; } = "";

    /// <summary>
    /// Written as the default value /DV, and also as /V when single selection is used.
    /// </summary>
    internal string SelectedText { get; set; } = "";

    /// <summary>
    /// Zero-based row numbers, written as /I and used to place the highlight bands.
    /// </summary>
    internal List<int> SelectedTextIndex { get; set; } = [];

    internal bool IsVisible { get; set; } = true;

    internal bool IsMultipleSelection { get; set; }

    internal bool IsTooltip { get; set; }

    /// <summary>
    /// When false, the read-only field flag is set.
    /// </summary>
    internal bool IsEnable { get; set; }

    /// <summary>
    /// When true, the required field flag is set.
    /// </summary>
    internal bool IsObligatory { get; set; }

    internal Font Font { get; set; }

    internal Color Background { get; set; } = Color.White;

    internal Color Foreground { get; set; } = Color.Black;

    internal Color BorderColor { get; set; } = Color.Black;

    /// <summary>
    /// Thin, Normal and Thick choose the stroke width and inset of the border in the appearance,
    /// and Normal and Thick also write a /BS width in the annotation.
    /// </summary>
    internal StiLineWeight BorderWeight { get; set; }
    #endregion

    #region Methods
    internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
    {

    }
    #endregion
}
