/*
 * Holds the fifteen colors used to render a Markdown component and moves them between a rendering
 * style, another instance and JSON. Each color starts at a fixed default. A fresh parameterless
 * instance serves as the reference for those defaults: IsDefault and SaveToJsonObject both build
 * one to compare against. CopyFrom takes all fifteen values, while ApplyTo pushes all of them
 * except Background onto a rendering style. Saving yields null when every color is default, and
 * loading overwrites only the colors whose names appear in the JSON.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components;

/// <summary>
/// The class holds only Color values, which are structs, so copying them between instances leaves
/// the two objects sharing no color state.
/// </summary>
[TypeConverter(typeof(StiMarkdownColorsConverter))]
public sealed class StiMarkdownColors
{
    #region Properties

    /// <summary>
    /// Each color's DefaultValue attribute repeats its initializer. Designers use the attribute to
    /// decide whether a value counts as changed, so the attribute and the initializer must always
    /// be edited together.
    /// </summary>
    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "36, 41, 46")]
    public Color Text { get; set; } = Color.FromArgb(36, 41, 46);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "26, 26, 46")]
    public Color Heading { get; set; } = Color.FromArgb(26, 26, 46);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "3, 102, 214")]
    public Color Link { get; set; } = Color.FromArgb(3, 102, 214);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "227, 98, 9")]
    public Color Code { get; set; } = Color.FromArgb(227, 98, 9);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "246, 248, 250")]
    public Color CodeBackground { get; set; } = Color.FromArgb(246, 248, 250);

    /// <summary>
    /// Transparent means the text has no fill of its own. StiMarkdownStyleFX.DrawStyle draws any
    /// zero-alpha background as white in its preview.
    /// </summary>
    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "Transparent")]
    public Color Background { get; set; } = Color.Transparent;

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "106, 115, 125")]
    public Color Quote { get; set; } = Color.FromArgb(106, 115, 125);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "223, 226, 229")]
    public Color QuoteBar { get; set; } = Color.FromArgb(223, 226, 229);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "225, 228, 232")]
    public Color Rule { get; set; } = Color.FromArgb(225, 228, 232);

    /// <summary>
    /// Highlight is partly transparent: the first of its four components, 120, is the alpha
    /// channel.
    /// </summary>
    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "120, 255, 248, 197")]
    public Color Highlight { get; set; } = Color.FromArgb(120, 255, 248, 197);

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "0, 120, 212")]
    public Color CalloutNote { get; set; } = Color.FromArgb(0, 120, 212);

    /// <summary>
    /// This default is a named color. IsEqual compares by ToArgb, so a loaded color with the same
    /// channels still counts as equal to it.
    /// </summary>
    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "Green")]
    public Color CalloutTip { get; set; } = Color.Green;

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "Purple")]
    public Color CalloutImportant { get; set; } = Color.Purple;

    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "200, 150, 0")]
    public Color CalloutWarning { get; set; } = Color.FromArgb(200, 150, 0);


    [StiSerializable]
    [TypeConverter(typeof(StiColorConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
    [DefaultValue(typeof(Color), "200, 0, 0")]
    public Color CalloutCaution { get; set; } = Color.FromArgb(200, 0, 0);


    /// <summary>
    /// Builds a new default instance on every read, so the result always follows the initializers
    /// above. It is true only when all fifteen colors match them.
    /// </summary>
    [Browsable(false)]
    public bool IsDefault => IsEqual(new StiMarkdownColors());

    #endregion

    #region Methods

    /// <summary>
    /// Compares packed ARGB integers rather than Color values, because Color equality also compares
    /// names. For example, Color.Green and Color.FromArgb(0, 128, 0) differ under == but share one
    /// ToArgb value. A null other gives false.
    /// </summary>
    public bool IsEqual(StiMarkdownColors? other)
    {
        if (other == null) return false;

        // The && chain stops at the first differing color, and any single mismatch makes the whole
        // result false.
        return
            Text.ToArgb() == other.Text.ToArgb() &&
            Heading.ToArgb() == other.Heading.ToArgb() &&
            Link.ToArgb() == other.Link.ToArgb() &&
            Code.ToArgb() == other.Code.ToArgb() &&
            CodeBackground.ToArgb() == other.CodeBackground.ToArgb() &&
            Background.ToArgb() == other.Background.ToArgb() &&
            Quote.ToArgb() == other.Quote.ToArgb() &&
            QuoteBar.ToArgb() == other.QuoteBar.ToArgb() &&
            Rule.ToArgb() == other.Rule.ToArgb() &&
            Highlight.ToArgb() == other.Highlight.ToArgb() &&
            CalloutNote.ToArgb() == other.CalloutNote.ToArgb() &&
            CalloutTip.ToArgb() == other.CalloutTip.ToArgb() &&
            CalloutImportant.ToArgb() == other.CalloutImportant.ToArgb() &&
            CalloutWarning.ToArgb() == other.CalloutWarning.ToArgb() &&
            CalloutCaution.ToArgb() == other.CalloutCaution.ToArgb();
    }

    /// <summary>
    /// Copies fourteen colors onto the rendering style; Background is not assigned to it. A null
    /// style is ignored.
    /// </summary>
    public void ApplyTo(Markdown.Rendering.StiMarkdownStyle style)
    {
        if (style == null) return;

        style.TextColor = Text;
        style.HeadingColor = Heading;
        style.LinkColor = Link;
        style.CodeForeColor = Code;
        style.CodeBackColor = CodeBackground;
        style.BlockquoteTextColor = Quote;
        style.BlockquoteBarColor = QuoteBar;
        style.RuleColor = Rule;
        style.HighlightColor = Highlight;
        style.CalloutNoteColor = CalloutNote;
        style.CalloutTipColor = CalloutTip;
        style.CalloutImportantColor = CalloutImportant;
        style.CalloutWarningColor = CalloutWarning;
        style.CalloutCautionColor = CalloutCaution;
    }

    /// <summary>
    /// Assigns all fifteen colors from other, Background included. A null other leaves this
    /// instance unchanged.
    /// </summary>
    public void CopyFrom(StiMarkdownColors? other)
    {
        if (other == null) return;

        Text = other.Text;
        Heading = other.Heading;
        Link = other.Link;
        Code = other.Code;
        CodeBackground = other.CodeBackground;
        Quote = other.Quote;
        QuoteBar = other.QuoteBar;
        Rule = other.Rule;
        Highlight = other.Highlight;
        Background = other.Background;
        CalloutNote = other.CalloutNote;
        CalloutTip = other.CalloutTip;
        CalloutImportant = other.CalloutImportant;
        CalloutWarning = other.CalloutWarning;
        CalloutCaution = other.CalloutCaution;
    }

    #endregion

    #region Save/Load

    /// <summary>
    /// Returns null instead of an empty object when every color is default, so callers must accept
    /// a missing result. Otherwise each AddPropertyColor call gets the current color plus the same
    /// color from a fresh default instance.
    /// </summary>
    public JObject? SaveToJsonObject()
    {
        if (this.IsDefault) return null;

        var def = new StiMarkdownColors();
        var jObject = new JObject();

        // Each key is the exact property name that LoadFromJsonObject switches on. Renaming a key
        // here without renaming its case there would drop that color on reload.
        jObject.AddPropertyColor("Text", this.Text, def.Text);
        jObject.AddPropertyColor("Heading", this.Heading, def.Heading);
        jObject.AddPropertyColor("Link", this.Link, def.Link);
        jObject.AddPropertyColor("Code", this.Code, def.Code);
        jObject.AddPropertyColor("CodeBackground", this.CodeBackground, def.CodeBackground);
        jObject.AddPropertyColor("Background", this.Background, def.Background);
        jObject.AddPropertyColor("Quote", this.Quote, def.Quote);
        jObject.AddPropertyColor("QuoteBar", this.QuoteBar, def.QuoteBar);
        jObject.AddPropertyColor("Rule", this.Rule, def.Rule);
        jObject.AddPropertyColor("Highlight", this.Highlight, def.Highlight);
        jObject.AddPropertyColor("CalloutNote", this.CalloutNote, def.CalloutNote);
        jObject.AddPropertyColor("CalloutTip", this.CalloutTip, def.CalloutTip);
        jObject.AddPropertyColor("CalloutImportant", this.CalloutImportant, def.CalloutImportant);
        jObject.AddPropertyColor("CalloutWarning", this.CalloutWarning, def.CalloutWarning);
        jObject.AddPropertyColor("CalloutCaution", this.CalloutCaution, def.CalloutCaution);

        return jObject;
    }

    /// <summary>
    /// Walks the JSON properties and sets the color whose name matches exactly. Unknown names are
    /// skipped, and colors without a property keep their current value. For example, an object
    /// holding only "Link" changes Link and leaves the other fourteen as they were. Call it on a
    /// new instance to get defaults for omitted keys, which undoes SaveToJsonObject's omissions.
    /// </summary>
    public void LoadFromJsonObject(JObject jObject)
    {
        foreach (var property in jObject.Properties())
        {
            switch (property.Name)
            {
                case "Text":
                    this.Text = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Heading":
                    this.Heading = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Link":
                    this.Link = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Code":
                    this.Code = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CodeBackground":
                    this.CodeBackground = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Background":
                    this.Background = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Quote":
                    this.Quote = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "QuoteBar":
                    this.QuoteBar = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Rule":
                    this.Rule = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "Highlight":
                    this.Highlight = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CalloutNote":
                    this.CalloutNote = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CalloutTip":
                    this.CalloutTip = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CalloutImportant":
                    this.CalloutImportant = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CalloutWarning":
                    this.CalloutWarning = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
                case "CalloutCaution":
                    this.CalloutCaution = StiJsonReportObjectHelper.DeserializeColor(property);
                    break;
            }
        }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves every color at its initializer. IsDefault, SaveToJsonObject and the style presets
    /// rely on this.
    /// </summary>
    public StiMarkdownColors()
    {
    }

    /// <summary>
    /// Takes all fifteen colors in declaration order, with Background sixth, between CodeBackground
    /// and Quote.
    /// </summary>
    public StiMarkdownColors(Color text, Color heading, Color link, Color code, Color codeBackground, Color background, Color quote, Color quoteBar, Color rule, Color highlight, Color calloutNote, Color calloutTip, Color calloutImportant, Color calloutWarning, Color calloutCaution)
    {
        this.Text = text;
        this.Heading = heading;
        this.Link = link;
        this.Code = code;
        this.CodeBackground = codeBackground;
        this.Background = background;
        this.Quote = quote;
        this.QuoteBar = quoteBar;
        this.Rule = rule;
        this.Highlight = highlight;
        this.CalloutNote = calloutNote;
        this.CalloutTip = calloutTip;
        this.CalloutImportant = calloutImportant;
        this.CalloutWarning = calloutWarning;
        this.CalloutCaution = calloutCaution;
    }

    #endregion
}
