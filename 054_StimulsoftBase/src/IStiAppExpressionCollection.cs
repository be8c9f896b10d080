/*
 * Marks objects that carry a settable collection of expressions.
 */
namespace Stimulsoft.Base;

public interface IStiAppExpressionCollection
{
    StiAppExpressionCollection Expressions { get; set; }
}
