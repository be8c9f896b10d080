/*
 * Extension methods that lazily yield, in collection order, the items of a WPF element collection
 * or item collection that are of type T. Each item is cast to FrameworkElement before the type
 * test.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Extensions {
    public static class ControlCollectionExt {
        #region Methods

        public static IEnumerable<T> GetControlsOfType<T>(this UIElementCollection collection) where T : FrameworkElement {            
            // The foreach casts every item to FrameworkElement, so an item of another type throws
            // InvalidCastException rather than being skipped.
            foreach (FrameworkElement item in collection) {
                var child = item as T;
                if (child != null)
                    yield return child;
            }
        }

        public static IEnumerable<T> GetControlsOfType<T>(this ItemCollection collection) where T : FrameworkElement {
            foreach (FrameworkElement item in collection) {
                var child = item as T;
                if (child != null)
                    yield return child;
            }
        }
        #endregion
    }
}
