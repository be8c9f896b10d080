/*
 * A hyperlink area placed by the layout system: Measure reports the current size, and Arrange
 * takes the assigned rectangle, converts its top to PDF's bottom-up Y and adds the link to the
 * page's ObjectDrawings. The constructor creates the annotation and URI-action objects, and both
 * read this link's position and URI when they are saved.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;

namespace Stimulsoft.Form.Pdf.Export.Link;

internal class StiPdfHyperLink : StiPdfDraw, IStiLayoutItem
{
    #region IStiLayoutItem
    public StiSizeD Measure()
    {
        return new StiSizeD(this.Width, this.Height);
    }

    public void Arrange(StiRectangleD availableSpace)
    {
        this.Width = availableSpace.Width;
        this.Height = availableSpace.Height;
        this.X = availableSpace.X;
        // The layout Y runs top-down, so it is mirrored against the page height to get the bottom
        // edge: page height 842, Y 100, height 20 gives Y = 722.
        this.Y = this.Page.Height - availableSpace.Y - this.Height;
        this.Page.ObjectDrawings.Add(this);
    }

    public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

    public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

    public StiPadding Margin { get; set; }
    #endregion

    internal StiPdfHyperLink(StiPdfPage page)
    {
        this.Page = page;
        this.HyperLinkAnnot = new StiPdfHyperLinkAnnot(this);
        this.HyperLinkUri = new StiPdfHyperLinkURI(this);
    }

    #region Fields
    internal StiPdfPage Page { get; set; }

    internal StiPdfHyperLinkAnnot HyperLinkAnnot { get; set; }

    internal StiPdfHyperLinkURI HyperLinkUri { get; set; }

    internal string URI { get; set; } = "www.stimulsoft.com";

    internal decimal X { get; set; }

    internal decimal Y { get; set; }

    internal decimal Width { get; set; }

    internal decimal Height { get; set; }
    #endregion

    #region Methods
    internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
    {

    }
    #endregion
}
