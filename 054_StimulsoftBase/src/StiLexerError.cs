/*
 * Lexer errors, each naming a punctuation token that was expected but not found.
 */
namespace Stimulsoft.Base;

public enum StiLexerError
{
    LParenNotFound,
    CommaNotFound,
    AssignNotFound,
    RParenNotFound,
    LBraceNotFound,
    SemicolonNotFound,
    RBraceNotFound
}
