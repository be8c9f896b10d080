using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// What the property grid hands a property's editor: the object shown and the property edited.
    /// </summary>
    internal sealed class EditorContext : ITypeDescriptorContext
    {
        public EditorContext(object instance, PropertyDescriptor property)
        {
            Instance = instance;
            PropertyDescriptor = property;
        }

        public object Instance { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public IContainer Container => null;
        public object GetService(Type serviceType) => null;
        public bool OnComponentChanging() => true;
        public void OnComponentChanged() { }
    }
}
