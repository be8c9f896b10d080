/*
 * Base for form items that keep their state in a list of components instead of fields. Derived
 * constructors register at most one component per type, and properties reach those components
 * through Component or ComponentOrDefault. The base constructor registers a
 * StiTransactionAccessComponent before any derived registration, and GetSingleChange uses it to
 * hand out a change transaction. Cloning rebuilds the component list so that a copy's components
 * are separate objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Items
{
    public abstract class StiFormItem : StiFormObject
    {
        private List<IStiComponent> components = new List<IStiComponent>();
        
        public override object Clone()
        {
            var clone = (StiFormItem)base.Clone();
            
            // A new list, so the clone does not keep whatever list base.Clone left in this field;
            // the components are then cloned one by one in their original order.
            clone.components = new List<IStiComponent>();

            foreach (var originalComponent in components)
            {
                var clonedComponent = (IStiComponent)originalComponent.Clone();

                if (clonedComponent is IStiComponentWithChildren clonedComponentWithChildren)
                {
                    // Components that carry children are given the clone as their owner, so they
                    // refer to the copy and not to the original item.
                    clonedComponentWithChildren.SetOwnerDuringCloning(clone);
                }

                clone.components.Add(clonedComponent);
            }

            return clone;
        }

        public StiFormChangeTransaction GetSingleChange()
        {
            var componentTransactionWrapper = Component<StiTransactionAccessComponent>();
            var changeTransaction = componentTransactionWrapper.GetTransaction();

            return changeTransaction;
        }

        private protected void Register<TComponent>(TComponent newComponent, [CallerMemberName] string callerName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) where TComponent : IStiComponent
        {
            // Register depends on the caller attributes. From an instance constructor,
            // CallerMemberName is ".ctor", so a call from any other method throws, including a
            // helper that the constructor calls.
            CheckRegistrationPossibility<TComponent>(callerName, sourceFilePath, sourceLineNumber);
            
            components.Add(newComponent);
        }
        
        private void CheckRegistrationPossibility<TComponent>(string callerName, string sourceFilePath, int sourceLineNumber) where TComponent : IStiComponent
        {
            if (".ctor" != callerName)
            {
                throw new Exception($"\"{GetType().Name}\" should call \"{nameof(Register)}\" from .ctor only, not from \"{callerName}\".{Environment.NewLine}{sourceFilePath}, line {sourceLineNumber}.");
            }
            
            
            // The check compares against the static type argument, so registering the same
            // component type twice fails here instead of later making SingleOrDefault throw.
            if (components.Any(component => component is TComponent))
            {
                throw new Exception($"\"{GetType().Name}\" already has \"{typeof(TComponent).Name}\".{Environment.NewLine}{sourceFilePath}, line {sourceLineNumber}.");
            }
        }

        /// <summary>
        /// The item's name led by the names of the named items that hold it, joined by dots (a text
        /// box in panel "Panel1" is "Panel1.TextBox1"); items without a name add nothing, as they
        /// open no name scope.
        /// </summary>
        public string GetFullName()
        {
            var name = ComponentOrDefault<StiNameComponent>()?.Name;
            var parentName = ComponentOrDefault<StiParentComponent>()?.Parent?.GetFullName();

            // When there is no named ancestor, the result is the item's own name, which is null
            // for an item without a StiNameComponent.
            if (string.IsNullOrEmpty(parentName))
                return name;

            return string.IsNullOrEmpty(name) ? parentName : $"{parentName}.{name}";
        }

        internal TComponent Component<TComponent>() where TComponent : IStiComponent
        {
            var result = ComponentOrDefault<TComponent>();
            if (result == null)
            {
                throw new Exception($"Component \"{typeof(TComponent).Name}\" not found in \"{GetType().Name}\"");
            }
            return result;
        }

        internal TComponent ComponentOrDefault<TComponent>() where TComponent : IStiComponent
        {
            // SingleOrDefault gives null when no component matches and throws when more than one
            // does.
            return components.OfType<TComponent>().SingleOrDefault();
        }

        internal IEnumerable<TComponent> All<TComponent>() where TComponent : IStiComponent
        {
            return components.OfType<TComponent>();
        }

        private protected StiFormItem()
        {
            Register(new StiTransactionAccessComponent());
        }
    }
}
