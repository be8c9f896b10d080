/*
 * Whether a cards column is shown: always, never, or by an expression.
 */
namespace Stimulsoft.Base;

public enum StiCardsColumnVisibility
{
    True,
    False,
    Expression
}
