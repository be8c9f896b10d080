namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills nothing.
    /// </summary>
    public class StiEmptyBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Empty;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiEmptyBrush;
        }

        public override int GetHashCode()
        {
            return (int)Ident;
        }
        #endregion
    }
}
