/*
 * Marks objects that carry a settable collection of app bindings.
 */
namespace Stimulsoft.Base;

public interface IStiAppBindingCollection
{
    StiAppBindingCollection Bindings { get; set; }
}
