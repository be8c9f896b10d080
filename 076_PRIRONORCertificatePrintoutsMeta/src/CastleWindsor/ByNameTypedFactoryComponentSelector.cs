using System;
using System.Reflection;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;

namespace PRIRONOR.CastleWindsor.Extensions
{
    /// <summary>
    /// A typed factory's component selector that takes the component's name from the factory method's first argument (a
    /// string); the other arguments go to the component by their names. A name that no component has gives null.
    /// </summary>
    public class ByNameTypedFactoryComponentSelector : DefaultTypedFactoryComponentSelector
    {
        public ByNameTypedFactoryComponentSelector() : base(false, false)
        {
        }

        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            return arguments.Length > 0 && arguments[0] is string name ? name : base.GetComponentName(method, arguments);
        }

        protected override Func<IKernelInternal, IReleasePolicy, object> BuildFactoryComponent(MethodInfo method, string componentName, Type componentType, Arguments additionalArguments)
        {
            var resolve = base.BuildFactoryComponent(method, componentName, componentType, additionalArguments);
            return (kernel, releasePolicy) => componentName != null && !kernel.HasComponent(componentName) ? null : resolve(kernel, releasePolicy);
        }
    }
}
