/*
 * Internal contract: a switch for binding compatibility filtering and a per-value compatibility
 * test.
 */
namespace Stimulsoft.Base.Drawing.Design
{
    internal interface IStiBindingValueCompatibilityProvider
    {
        bool IsBindingCompatibilityFilterEnabled();
        bool IsBindingValueCompatible(object value);
    }
}
