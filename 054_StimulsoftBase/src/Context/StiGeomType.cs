namespace Stimulsoft.Base.Context
{
    /// <summary>
    /// The kind of a drawing step that a StiContext records and a StiContextPainter replays.
    /// </summary>
    public enum StiGeomType
    {
        Border,
        CachedShadow,
        Curve,
        Ellipse,
        Font,
        Line,
        Lines,
        Path,
        Pen,
        PopSmothingMode,
        PopTextRenderingHint,
        PopTransform,
        PushRotateTransform,
        PushSmothingModeToAntiAlias,
        PushTextRenderingHintToAntiAlias,
        PushTranslateTransform,
        Segment,
        Shadow,
        StringFormat,
        Text,
        Translate,
        PushClip,
        PopClip,
        Image
    }
}
