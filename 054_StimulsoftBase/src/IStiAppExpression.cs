/*
 * An object that carries one expression as a settable string Value.
 */
namespace Stimulsoft.Base;

public interface IStiAppExpression
{
    string Value { get; set; }
}
