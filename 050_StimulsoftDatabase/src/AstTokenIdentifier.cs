/*
 * An identifier token that carries a case-sensitivity flag and writes itself to SQL with or
 * without quotation marks, following the syntax provider's rules. Setting IdToken parses the text
 * through the provider, while the three-argument constructor stores the text as given. The
 * identifier can also be saved to and loaded from an XML element through a name attribute and a
 * case attribute.
 */
using System;
namespace Stimulsoft.Database
{
    /// <summary>
    /// Identifier (table name, field name, etc) token node.
    /// </summary>
    public class AstTokenIdentifier : AstToken
    {


        private bool fCaseSensitive;


        public bool CaseSensitive
        {
            get
            {
                return fCaseSensitive;
            }

            set
            {
                fCaseSensitive = value;
            }
        }

        /// <summary>
        /// Reading gives the identifier rendered with quotes only where needed; writing parses the
        /// value through the provider.
        /// </summary>
        public string IdToken
        {
            get
            {
                return GetIdToken();
            }
            set
            {
                SetIdToken(value);
            }
        }

        public AstTokenIdentifier(BaseSyntaxProvider sp) : base(sp)
        {
            fCaseSensitive = false;
        }

        /// <summary>
        /// Goes through the IdToken setter, so the provider parses the text instead of it being
        /// stored verbatim.
        /// </summary>
        public AstTokenIdentifier(BaseSyntaxProvider sp, string AIdentifier) : base(sp)
        {
            IdToken = AIdentifier;
        }

        public AstTokenIdentifier(BaseSyntaxProvider sp, string AIdentifier, bool ACaseSensitive) : base(sp, AIdentifier)
        {
            fCaseSensitive = ACaseSensitive;
        }


        #region Methods

        private string GetIdToken()
        {
            return SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipNothing, null, null);
        }

        /// <summary>
        /// Nothing happens when the value equals the current rendered form. A non-empty value is
        /// parsed by the provider and copied in with Assign, which replaces the token text and the
        /// case flag. An empty value clears both.
        /// </summary>
        private void SetIdToken(string Value)
        {
            if (Value != this.IdToken)
            {
                if (Value != "")
                {
                    var idt = SyntaxProvider.ParseIdentifierQuoteIfNeed(Value);
                    Assign(idt);
                }
                else
                {
                    this.Token = "";
                    fCaseSensitive = false;
                }
            }
        }

        /// <summary>
        /// The case flag is written as "1" or "0", and LoadFromXMLNode reads it back by comparing
        /// with "1".
        /// </summary>
        internal System.Xml.XmlElement GetXMLNode(System.Xml.XmlDocument iDoc, string ANodeName)
        {
            System.Xml.XmlElement node = iDoc.CreateElement(ANodeName);
            node.SetAttribute(Helpers.xmlNameAttr, this.Token);
            node.SetAttribute(Helpers.xmlCaseSensAttr, this.CaseSensitive ? "1" : "0");

            return node;
        }

        internal void LoadFromXMLNode(System.Xml.XmlElement iNode)
        {
            object foo;
            foo = iNode.GetAttribute(Helpers.xmlNameAttr);
            if (foo != null)
                this.Token = (string)foo;
            foo = iNode.GetAttribute(Helpers.xmlCaseSensAttr);
            if (foo != null)
                this.CaseSensitive = (foo.ToString() == "1");
        }
        #endregion

        #region Methods
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is AstTokenIdentifier)
            {
                fCaseSensitive = ((AstTokenIdentifier)Source).CaseSensitive;
            }
        }

        public new AstTokenIdentifier Clone()
        {
            return (AstTokenIdentifier)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (this.Token != "")
                BuildIdentifier(Builder, Format, Builder.QuoteIdentifiers);
        }

        public void Clear()
        {
            this.Token = "";
            CaseSensitive = false;
        }

        /// <summary>
        /// With IfNeed, an identifier that is not valid unquoted is always quoted. A valid one is
        /// quoted only when it is case-sensitive, the provider treats identifiers case-sensitively,
        /// and folding its text to the provider's unquoted case changes it. With upper-case
        /// folding, Orders becomes ORDERS and is quoted, while ORDERS stays unquoted.
        /// </summary>
        private bool NeedQuotation(IdentQuotation AQuoteIdentifiers)
        {
            switch (AQuoteIdentifiers)
            {
                case IdentQuotation.All:
                    return true;
                case IdentQuotation.None:
                    return false;
                case IdentQuotation.IfNeed:
                    if (SyntaxProvider.IsValidIdent(this.Token))
                    {
                        if ((CaseSensitive) && (SyntaxProvider.IsIdentifiersCaseSensitive()))
                        {
                            string strTestIdent;
                            if (SyntaxProvider.IsNonQuotedIdentifiersToUpperCase())
                                strTestIdent = this.Token.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                            else
                                strTestIdent = this.Token.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                            return (strTestIdent != this.Token);
                        }
                        else
                            return (false);
                    }
                    else
                        return (true);
            }
            return false;
        }

        /// <summary>
        /// When an identifier that is not case-sensitive is quoted under a case-sensitive provider,
        /// its text is first folded to the provider's unquoted case. For example, orders with
        /// upper-case folding is written as ORDERS between the provider's quote marks. An empty
        /// token writes nothing.
        /// </summary>
        public void BuildIdentifier(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation AQuote)
        {
            if (this.Token != "")
            {
                string strIdent;
                if (NeedQuotation(AQuote))
                {
                    if (!CaseSensitive && SyntaxProvider.IsIdentifiersCaseSensitive())
                    {
                        if (SyntaxProvider.IsNonQuotedIdentifiersToUpperCase())
                            strIdent = this.Token.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        else
                            strIdent = this.Token.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                        strIdent = SyntaxProvider.GetQuoteBegin() + strIdent + SyntaxProvider.GetQuoteEnd();
                    }
                    else
                        strIdent = SyntaxProvider.GetQuoteBegin() + this.Token + SyntaxProvider.GetQuoteEnd();
                }
                else
                    strIdent = this.Token;

                Builder.WriteIdentifier(strIdent);
            }
        }
        #endregion
    }
}
