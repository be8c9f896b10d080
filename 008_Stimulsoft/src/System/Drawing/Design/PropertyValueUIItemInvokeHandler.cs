using System.ComponentModel;

namespace Stimulsoft.System.Drawing.Design
{
    public delegate void PropertyValueUIItemInvokeHandler(ITypeDescriptorContext context, PropertyDescriptor descriptor, PropertyValueUIItem invokedItem);
}
