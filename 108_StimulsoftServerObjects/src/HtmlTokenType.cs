using System;
namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Represents possible types of an HTML token.
    /// </summary>
    internal enum HtmlTokenType
    {
        /// <summary>
        /// The members are ordered by token kind; their values are implicit, so inserting one
        /// shifts the values of all that follow.
        /// </summary>
        OpeningTagStart, // the "<" that opens an HTML opening tag
        ClosingTagStart, // the "</" that opens an HTML closing tag
        TagEnd, // the ">" that closes an HTML tag
        EmptyTagEnd, // the "/>" that closes an empty HTML tag
        EqualSign, // the "=" character
        Name, // HTML Attribute Name
        Atom, // HTML Attribute Value
        Text, // HTML Text Block
        Comment, // HTML Comment Block
        /// <summary>
        /// Callers can loop until EOF; the tokenizer must keep returning it at end of input rather
        /// than throwing.
        /// </summary>
        EOF // End of source; the tokenizer should allways return this type when no character are left to read
    }
}
