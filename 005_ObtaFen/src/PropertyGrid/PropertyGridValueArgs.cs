/*
 * Carries one property change from the property grid shell to ValueChanged handlers: the property
 * name, the old and new value, and the changed objects, which may be null.
 */
using System;

namespace ObtaFen.PropertyGrid
{
    public class PropertyGridValueArgs : EventArgs
    {
        public readonly string PropertyName;

        public readonly object OldValue;

        public readonly object NewValue;

        public readonly object[] Objs;

        public PropertyGridValueArgs(string propertyName, object oldValue, object newValue, object[] objs)
        {
            this.PropertyName = propertyName;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.Objs = objs;
        }
    }
}
