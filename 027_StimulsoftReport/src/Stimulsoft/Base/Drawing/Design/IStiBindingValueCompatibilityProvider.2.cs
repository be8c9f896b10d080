/*
 * Internal contract with two checks: whether the binding compatibility filter is enabled, and
 * whether a given value is compatible.
 */
namespace Stimulsoft.Base.Drawing.Design
{
	internal interface IStiBindingValueCompatibilityProvider
	{
		bool IsBindingCompatibilityFilterEnabled();

		bool IsBindingValueCompatible(object value);
	}
}
