/*
 * Reads and writes per-property bindings on components that expose an IStiAppBindingCollection,
 * and also accepts arrays of such components as a multi-selection. Reads on an array use the first
 * element that yields a result, while writes and removals are applied to every element
 * recursively. A component's Bindings collection is created only when a binding is first set, so
 * the readers check for a null collection and return null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    public static class StiAppBindingHelper
    {
        public static bool IsDataBindingAllowed(PropertyDescriptor descriptor)
        {
            // A null descriptor gives false, since the conditional access yields null.
            return descriptor?.Attributes[typeof(StiDataBindingAllowedAttribute)] != null;
        }

        public static bool IsBindingSpecified(object component, string propName)
        {
            var app = GetBinding(component, propName);
            // A binding whose text is null, empty or only whitespace counts as not specified.
            return !string.IsNullOrWhiteSpace(app?.Binding);
        }

        public static IEnumerable<StiAppBinding> GetBindings(object component)
        {
            if (component is Array array)
            {
                // Finds the first element with a non-null result and recurses on it; when no
                // element has one, the recursion receives null and returns null.
                return GetBindings(array.Cast<object>().FirstOrDefault(e => GetBindings(e) != null));
            }

            if (component is IStiAppBindingCollection bindingCollection && bindingCollection.Bindings != null)
            {
                // The returned sequence is a lazy cast over the live list, so later changes to the
                // collection show through it.
                return bindingCollection.Bindings.ToList();
            }

            return null;
        }

        public static StiAppBinding GetBinding(object component, string propName)
        {
            if (component is Array array)
            {
                // For a selection, the binding comes from the first element that holds one for
                // this property name.
                return GetBinding(
                    array.Cast<object>().FirstOrDefault(e => GetBinding(e, propName) != null),
                    propName);
            }

            if (component is IStiAppBindingCollection bindingCollection && bindingCollection.Bindings != null)
            {
                return bindingCollection.Bindings[propName];
            }

            return null;
        }

        public static string GetBindingValue(object component, string propName)
        {
            var app = GetBinding(component, propName);
            return app?.Binding;
        }

        public static void SetBinding(object component, string propName, string field)
        {
            if (component is Array array)
            {
                foreach (object t in array)
                {
                    SetBinding(t, propName, field);
                }
            }
            else if (component is IStiAppBindingCollection bindingCollection)
            {
                if (bindingCollection.Bindings == null)
                {
                    // Created on demand, so components without bindings carry no collection.
                    bindingCollection.Bindings = new StiAppBindingCollection();
                }

                // Through the collection's string indexer, this replaces an existing binding with
                // the same name or appends a new one.
                bindingCollection.Bindings[propName] = new StiAppBinding(propName, field);
            }
        }

        public static void RemoveBinding(object component, string propName)
        {
            if (component is Array array)
            {
                foreach (object t in array)
                {
                    RemoveBinding(t, propName);
                }
            }
            else if (component is IStiAppBindingCollection bindingCollection)
            {
                bindingCollection.Bindings?.Remove(propName);
            }
        }

        public static string GetBindingFromInstance(ITypeDescriptorContext context)
        {
            // Unpacks the designer context; a null context or a missing descriptor ends as a null
            // result in the overload below.
            return GetBindingFromInstance(context?.Instance, context?.PropertyDescriptor?.Name);
        }

        public static string GetBindingFromInstance(object instance, string propertyName)
        {
            if (instance == null || string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            if (instance is Array array)
            {
                return GetBindingFromInstance(
                    array.Cast<object>().FirstOrDefault(e => GetBindingFromInstance(e, propertyName) != null),
                    propertyName);
            }

            if (instance is IStiAppBindingCollection bindingCollection && bindingCollection.Bindings != null && bindingCollection.Bindings[propertyName] != null)
            {
                var app = bindingCollection.Bindings[propertyName];
                // Whitespace-only binding text is reported as null, so callers see a single "no
                // binding" value.
                if (string.IsNullOrWhiteSpace(app?.Binding))
                {
                    return null;
                }

                return app.Binding;
            }

            return null;
        }
    }
}
