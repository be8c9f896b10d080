namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush means that the brush of the owner (style or theme) is used.
    /// </summary>
    public class StiDefaultBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Default;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiDefaultBrush;
        }

        public override int GetHashCode()
        {
            return (int)Ident;
        }
        #endregion
    }
}
