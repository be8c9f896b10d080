/*
 * Holds the text of a single SQL token as a leaf node. The text starts empty, Assign copies it,
 * and IsEmpty reports whether it is still empty.
 */
namespace Stimulsoft.Database
{
    /// <summary>
    /// Base class for nodes which represents single term (token) in SQL string.
    /// </summary>
    public class AstToken : AstNode
    {

        private string fToken = "";

        public string Token
        {
            get
            {
                return fToken;
            }

            set
            {
                fToken = value;
            }
        }

        public AstToken(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public AstToken(BaseSyntaxProvider sp, string AToken) : base(sp)
        {
            fToken = AToken;
        }

        #region Methods
        /// <summary>
        /// The text is copied only from another token; any other kind of source leaves it
        /// unchanged.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is AstToken)
            {
                fToken = ((AstToken)Source).Token;
            }
        }

        public new AstToken Clone()
        {
            return ((AstToken)base.Clone());
        }

        public bool IsEmpty()
        {
            return this.Token == "";
        }
        #endregion
    }
}
