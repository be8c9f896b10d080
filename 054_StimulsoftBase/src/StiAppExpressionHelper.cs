using System;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads and writes the expressions that objects keep for their properties through
    /// IStiAppExpressionCollection. For an array, the getters read the first element that has an
    /// entry and the setters change every element.
    /// </summary>
    public static class StiAppExpressionHelper
    {
        /// <summary>
        /// True when the object has a non-blank expression for the property.
        /// </summary>
        public static bool IsExpressionSpecified(object component, string propName)
        {
            return !string.IsNullOrWhiteSpace(GetExpressionValue(component, propName));
        }

        private static StiAppExpression GetExpression(object component, string propName)
        {
            if (component is Array array)
            {
                return GetExpression(
                    array.Cast<object>().FirstOrDefault(e => GetExpression(e, propName) != null),
                    propName);
            }

            if (component is IStiAppExpressionCollection expressionCollection && expressionCollection.Expressions != null)
            {
                return expressionCollection.Expressions[propName];
            }

            return null;
        }

        /// <summary>
        /// The expression text for the property, or null when there is none.
        /// </summary>
        public static string GetExpressionValue(object component, string propName)
        {
            return GetExpression(component, propName)?.Expression;
        }

        public static void SetExpression(object component, string propName, string expression)
        {
            if (component is Array array)
            {
                foreach (object item in array)
                {
                    SetExpression(item, propName, expression);
                }
            }
            else if (component is IStiAppExpressionCollection expressionCollection)
            {
                // The collection is created on first use.
                if (expressionCollection.Expressions == null)
                {
                    expressionCollection.Expressions = new StiAppExpressionCollection();
                }

                expressionCollection.Expressions[propName] = new StiAppExpression(propName, expression);
            }
        }

        public static void RemoveExpression(object component, string propName)
        {
            if (component is Array array)
            {
                foreach (object item in array)
                {
                    RemoveExpression(item, propName);
                }
            }
            else if (component is IStiAppExpressionCollection expressionCollection)
            {
                expressionCollection.Expressions?.Remove(propName);
            }
        }

        /// <summary>
        /// The non-blank expression of the property that the context describes, or null.
        /// </summary>
        public static string GetExpressionFromInstance(ITypeDescriptorContext context)
        {
            var instance = context?.Instance;
            var propertyName = context?.PropertyDescriptor?.Name;

            if (instance == null || string.IsNullOrEmpty(propertyName))
                return null;

            var expression = GetExpressionValue(instance, propertyName);
            return string.IsNullOrWhiteSpace(expression) ? null : expression;
        }
    }
}
