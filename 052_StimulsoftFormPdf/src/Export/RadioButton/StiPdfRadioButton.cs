/*
 * Turns a radio button laid out on a form page into PDF widget annotation objects.
 * StiPdfRadioButton is the layout item: Measure reports a square of Size, and Arrange places it,
 * flips Y into bottom-up page coordinates and adds it to the page's ObjectDrawings.
 * StiPdfRadioButtonAnnot writes a stand-alone button field with its own field type, flags, default
 * appearance, name and value. StiPdfRadioButtonOneGroupAnnot writes one widget under a shared
 * parent object and names its on-state by its position among that parent's widgets. Both
 * serializers refer to the four appearance XObjects by ID, and both switch the thread culture to
 * en-US while they format numbers.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.RadioButton
{
    /// <summary>
    /// Holds a radio button's geometry, state and colours for the annotation serializers below, and
    /// owns the four appearance XObjects and, for grouped buttons, the group annotation.
    /// </summary>
    internal class StiPdfRadioButton : StiPdfDraw, IStiLayoutItem
    {
        public StiSizeD Measure()
        {
            // The button is square, so both dimensions are Size.
            return new StiSizeD(this.Size, this.Size);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            this.X = availableSpace.X;
            // Layout Y grows downward from the top, but PDF Y grows upward from the bottom, so the
            // button's lower edge is computed; e.g. page height 842, available Y 100 and Size 12
            // give Y = 730.
            this.Y = Page.Height - availableSpace.Y - this.Size;
            // Arrange adds the button to the page's drawing list, so calling it twice adds the
            // same button twice.
            Page.ObjectDrawings.Add(this);
        }
            
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        public StiPadding Margin { get; set; }

        /// <summary>
        /// Each instance gets its own 32-character hex GUID string, because the "N" format drops
        /// the hyphens.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");
        internal string RadioButtonForm { get; set; } = "circle";
        internal List<string> RadioButtonsText { get; set; } = new List<string>();
        /// <summary>
        /// The default of -1 lies outside every valid index into RadioButtonsText.
        /// </summary>
        internal int CheckedRadioButtonIndex { get; set; } = -1;

        internal StiPdfPage Page { get; set; }
        internal string GroupName { get; set; } = "Group1";
        internal StiPdfRadioButtonXObjectFirst RadioButtonXObjectFirst { get; set; } = new StiPdfRadioButtonXObjectFirst();
        internal StiPdfRadioButtonXObjectSecond RadioButtonXObjectSecond { get; set; } = new StiPdfRadioButtonXObjectSecond();
        internal StiPdfRadioButtonXObjectThird RadioButtonXObjectThird { get; set; } = new StiPdfRadioButtonXObjectThird();
        internal StiPdfRadioButtonXObjectFourth RadioButtonXObjectFourth { get; set; } = new StiPdfRadioButtonXObjectFourth();
        internal StiPdfRadioButtonOneGroupAnnot RadioButtonOneGroupAnnot { get; set; }

        internal decimal X { get; set; }
        internal decimal Y { get; set; }
        internal decimal Size { get; set; }

        internal bool IsChecked { get; set; }
        /// <summary>
        /// StiPdfRadioButtonAnnot uses this number as the name of the button's on appearance state,
        /// e.g. 3 gives /3.
        /// </summary>
        internal int NumberIndex { get; set; }
        internal string TooltipText { get; set; } = string.Empty;
        internal bool IsVisible { get; set; } = true;
        internal bool IsTooltip { get; set; }
        internal bool IsObligatory { get; set; }
        internal bool IsEnabled  { get; set; }

        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;
        internal Color BorderColor { get; set; } = Color.Black;
        internal Font Font { get; set; }

        internal StiPdfRadioButton(StiPdfPage page)
        {
            Page = page;
        }

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }

    /// <summary>
    /// Serializes a stand-alone radio button widget whose field entries (/FT, /Ff, /DA, /T, /V) are
    /// written into the annotation itself.
    /// </summary>
    internal class StiPdfRadioButtonAnnot : StiPdfObject
    {
        internal StiPdfRadioButtonXObjectThird RadioButtonXObjectThird { get; set; }
        internal StiPdfRadioButtonXObjectFourth RadioButtonXObjectFourth { get; set; }
        internal StiPdfRadioButtonXObjectFirst RadioButtonXObjectFirst { get; set; }
        internal StiPdfRadioButtonXObjectSecond RadioButtonXObjectSecond { get; set; }
        internal StiPdfRadioButton RadioButton { get; set; }

        internal List<byte> Save(StiPdfPage page)
        {
            var cultureInfo = Thread.CurrentThread.CurrentCulture;
            // Numbers interpolated below, such as rounded decimals, must use '.' as the decimal
            // separator whatever the user's culture, so en-US is set here and the saved culture is
            // restored once the object is written.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var radioButton = new List<byte>();
            var fontNumber = page.Document.PdfFontsInfo.GetFontNumber(RadioButton.Font);
            // This fixed byte sequence is turned into a string through UTF-8 decoding and written
            // into the /Opt entry ahead of the text 1.
            var encodeUTF16Header = new byte[]
            {
                254, 255, 4, 18, 4, 75, 4, 49, 4, 62, 4, 64, 0
            };
            // Base field flag value; the checks below add 1 and 2 to it.
            var ff = 49152;

            StiPdfUtils.AddStartObject(ID, radioButton);
            StiPdfUtils.AddTextLine("<<", radioButton);
            StiPdfUtils.AddTextLine("/Type /Annot", radioButton);
            StiPdfUtils.AddTextLine("/AP <<", radioButton);
            // PDF/A output gets no /D down appearances and keeps only the /N normal appearances.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/D <<", radioButton);
                // The on-state name must be the same in /D, /N, /AS and /V; the first and third
                // XObjects draw the on state, and the second and fourth draw the Off state.
                StiPdfUtils.AddTextLine($"/{RadioButton.NumberIndex} {RadioButtonXObjectThird.ID} 0 R", radioButton);
                StiPdfUtils.AddTextLine($"/Off {RadioButtonXObjectFourth.ID} 0 R", radioButton);
                StiPdfUtils.AddTextLine(">>", radioButton);
            }
            StiPdfUtils.AddTextLine("/N <<", radioButton);
            StiPdfUtils.AddTextLine($"/{RadioButton.NumberIndex} {RadioButtonXObjectFirst.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine($"/Off {RadioButtonXObjectSecond.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);

            // /AS picks which appearance is shown and has to name one of the two states defined
            // just above.
            if (RadioButton.IsChecked)
            {
                StiPdfUtils.AddTextLine($"/AS /{RadioButton.NumberIndex}", radioButton);
            }
            else
            {
                StiPdfUtils.AddTextLine("/AS /Off", radioButton);
            }

            StiPdfUtils.AddTextLine("/BS <<", radioButton);
            StiPdfUtils.AddTextLine("/S /I", radioButton);
            StiPdfUtils.AddTextLine("/W 1", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);
            // The default appearance uses the document font numbered for the button's Font at size
            // 9, coloured from Foreground's R, G and B channels.
            StiPdfUtils.AddTextLine(
                $"/DA (/F{fontNumber} 9 Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Foreground.B)} rg)",
                radioButton);

            // A visible button writes 4. A hidden one writes 6, which adds the hidden flag 2 to
            // that value.
            if (RadioButton.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", radioButton);
            else
                StiPdfUtils.AddTextLine("/F 6", radioButton);

            StiPdfUtils.AddTextLine("/FT /Btn", radioButton);
            
            // A disabled button, or any button in a read-only document, adds 1, and an obligatory
            // button adds 2; e.g. both together give /Ff 49155.
            if (!RadioButton.IsEnabled || page.Document.DocumentIsReadOnly)
                ff++;

            if(RadioButton.IsObligatory)
                ff += 2;

            if(ff > 0)
                StiPdfUtils.AddTextLine($"/Ff {ff}", radioButton);

            StiPdfUtils.AddTextLine("/MK <<", radioButton);

            // The border colour is written only when it differs from Color.Transparent and its
            // alpha is not zero, so any fully transparent colour writes no /BC.
            if (RadioButton.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (RadioButton.BorderColor.A != 0)
                    StiPdfUtils.AddTextLine(
                        $"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.B)} ]",
                        radioButton);
            }

            // Background follows the same rule as the border: any fully transparent colour writes
            // no /BG entry.
            if (RadioButton.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (RadioButton.Background.A != 0)
                    StiPdfUtils.AddTextLine(
                        $"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.B)} ]",
                        radioButton);
            }

            StiPdfUtils.AddTextLine(">>", radioButton);

            StiPdfUtils.AddTextLine($"/Opt [ (" + System.Text.Encoding.UTF8.GetString(encodeUTF16Header) + "1) ]", radioButton);
            // /P refers to the page object through the ID of the page's Media object.
            StiPdfUtils.AddTextLine($"/P {RadioButton.Page.Media.ID} 0 R", radioButton);
            // The rectangle runs from the lower-left corner set in Arrange to that corner plus
            // Size, rounded to 4 places; e.g. X 50, Y 730 and Size 12 give [ 50 730 62 742 ].
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(RadioButton.X, 4)} {Math.Round(RadioButton.Y, 4)} {Math.Round(RadioButton.X + RadioButton.Size, 4)} {Math.Round(RadioButton.Y + RadioButton.Size, 4)} ]", radioButton);
            StiPdfUtils.AddTextLine("/Subtype /Widget", radioButton);

            // The field name is written only for a non-empty GroupName, which defaults to
            // "Group1".
            if (RadioButton.GroupName is not null && RadioButton.GroupName.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", RadioButton.GroupName, radioButton);
                StiPdfUtils.AddEndLine(radioButton);
            }

            if (RadioButton.IsTooltip)
            {
                // The tooltip text goes through the same string encoder as the name, and only when
                // IsTooltip is set, even if TooltipText is empty.
                StiPdfUtils.StringToByteEncoder("/TU (", RadioButton.TooltipText, radioButton);
                StiPdfUtils.AddEndLine(radioButton);
            }

            // /V is written only for a checked button and then matches /AS. An unchecked button
            // leaves the value out.
            if (RadioButton.IsChecked)
                StiPdfUtils.AddTextLine($"/V /{RadioButton.NumberIndex}", radioButton);

            StiPdfUtils.AddTextLine(">>", radioButton);

            StiPdfUtils.AddEndObject(radioButton);

            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // StartByte is set to the length of the bytes this object produced.
            StartByte = radioButton.Count;

            return radioButton;
        }

        /// <summary>
        /// The annotation keeps references to the XObjects it names, not copies, so their IDs are
        /// read when Save runs.
        /// </summary>
        internal StiPdfRadioButtonAnnot(StiPdfRadioButtonXObjectFirst radioButtonXObjectFirst,
            StiPdfRadioButtonXObjectSecond radioButtonXObjectSecond,
            StiPdfRadioButtonXObjectThird radioButtonXObjectThird,
            StiPdfRadioButtonXObjectFourth radioButtonXObjectFourth,
            StiPdfRadioButton radioButton)
        {
            this.RadioButtonXObjectThird = radioButtonXObjectThird;
            this.RadioButtonXObjectFourth = radioButtonXObjectFourth;
            this.RadioButtonXObjectFirst = radioButtonXObjectFirst;
            this.RadioButtonXObjectSecond = radioButtonXObjectSecond;
            this.RadioButton = radioButton;
        }
    }

    /// <summary>
    /// Serializes one widget of a radio group. Field-level entries are left out, and the widget
    /// points to GroupParent through /Parent.
    /// </summary>
    internal class StiPdfRadioButtonOneGroupAnnot : StiPdfObject
    {
        internal StiPdfRadioButtonOneGroupParent GroupParent { get; set; }
        internal StiPdfRadioButton RadioButton { get; set; }

        internal List<byte> Save(StiPdfPage page)
        {
            var cultureInfo = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            // The widget's position in the parent's list becomes its on-state name, which gives
            // every sibling its own state. If this widget is not in the list, IndexOf returns -1
            // and the state is named /-1.
            var index = GroupParent.RadioButtonOneGroupAnnots.IndexOf(this);
            var radioButton = new List<byte>();

            StiPdfUtils.AddStartObject(ID, radioButton);
            StiPdfUtils.AddTextLine("<<", radioButton);
            StiPdfUtils.AddTextLine("/Type /Annot", radioButton);
            StiPdfUtils.AddTextLine("/AP <<", radioButton);
            // Same PDF/A rule as the stand-alone button: no /D down appearances.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
            StiPdfUtils.AddTextLine("/D <<", radioButton);
            // The appearance streams come from the radio button's own XObject properties and not
            // from constructor arguments.
            StiPdfUtils.AddTextLine($"/{index} {RadioButton.RadioButtonXObjectThird.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine($"/Off {RadioButton.RadioButtonXObjectFourth.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);
            }
            StiPdfUtils.AddTextLine("/N <<", radioButton);
            StiPdfUtils.AddTextLine($"/{index} {RadioButton.RadioButtonXObjectFirst.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine($"/Off {RadioButton.RadioButtonXObjectSecond.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);

            // A checked button shows its index state, e.g. the third widget shows /2.
            if (RadioButton.IsChecked)
            {
                StiPdfUtils.AddTextLine($"/AS /{index}", radioButton);
            }
            else
            {
                StiPdfUtils.AddTextLine("/AS /Off", radioButton);
            }

            StiPdfUtils.AddTextLine("/BS <<", radioButton);
            StiPdfUtils.AddTextLine("/S /I", radioButton);
            StiPdfUtils.AddTextLine("/W 1", radioButton);
            StiPdfUtils.AddTextLine(">>", radioButton);

            // Unlike the stand-alone button, no /FT, /Ff, /DA, /T, /TU or /V is written here.
            if (RadioButton.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", radioButton);
            else
                StiPdfUtils.AddTextLine("/F 6", radioButton);

            StiPdfUtils.AddTextLine("/MK <<", radioButton);

            if (RadioButton.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (RadioButton.BorderColor.A != 0)
                    StiPdfUtils.AddTextLine(
                        $"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.BorderColor.B)} ]",
                        radioButton);
            }

            if (RadioButton.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (RadioButton.Background.A != 0)
                    StiPdfUtils.AddTextLine(
                        $"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(RadioButton.Background.B)} ]",
                        radioButton);
            }

            // Only the exact string "sqare" adds the /CA (n) caption. The default "circle", or any
            // other value, writes no caption.
            if (RadioButton.RadioButtonForm == "sqare")
                StiPdfUtils.AddTextLine("/CA (n)", radioButton);

            StiPdfUtils.AddTextLine(">>", radioButton);
            StiPdfUtils.AddTextLine($"/P {RadioButton.Page.Media.ID} 0 R", radioButton);
            // /Parent must refer to the GroupParent object that lists this widget, so both share
            // the group's field entries.
            StiPdfUtils.AddTextLine($"/Parent {GroupParent.ID} 0 R", radioButton);
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(RadioButton.X, 4)} {Math.Round(RadioButton.Y, 4)} {Math.Round(RadioButton.X + RadioButton.Size, 4)} {Math.Round(RadioButton.Y + RadioButton.Size, 4)} ]", radioButton);

            StiPdfUtils.AddTextLine("/Subtype /Widget", radioButton);

            StiPdfUtils.AddTextLine(">>", radioButton);

            StiPdfUtils.AddEndObject(radioButton);

            Thread.CurrentThread.CurrentCulture = cultureInfo;

            StartByte = radioButton.Count;

            return radioButton;
        }

        internal StiPdfRadioButtonOneGroupAnnot(StiPdfRadioButton radioButton, StiPdfRadioButtonOneGroupParent groupParent)
        {
            this.RadioButton = radioButton;
            GroupParent = groupParent;
        }
    }
}
