namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush means that the brush is taken from the style of the component.
    /// </summary>
    public class StiStyleBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Style;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiStyleBrush;
        }

        public override int GetHashCode()
        {
            return (int)Ident;
        }
        #endregion
    }
}
