/*
 * Finds the Window that owns a WPF element, either by walking up the visual tree or through a
 * template's parent, and reads a window's native handle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace Stimulsoft.App.Setup
{
    internal static class LocalExtensions
    {
        public static void ForWindowFromChild(this object childDependencyObject, Action<Window> action)
        {
            // Any object that is not a DependencyObject gives null here, so the loop never runs
            // and the action is not called. The walk starts at the parent, never tests the element
            // itself, and stops at the first Window or at the tree root.
            DependencyObject depObj = childDependencyObject as DependencyObject;
            while (depObj != null)
            {
                depObj = VisualTreeHelper.GetParent(depObj);
                if (depObj is Window)
                {
                    action((depObj as Window));
                    break;
                }
            }
        }
        public static void ForWindowFromTemplate(this object templateFrameworkElement, Action<Window> action)
        {
            // The direct cast throws for anything that is not a FrameworkElement. The action runs
            // only when the templated parent is itself a Window.
            if (((FrameworkElement)templateFrameworkElement).TemplatedParent is Window w)
                action(w);
        }

        public static IntPtr GetWindowHandle(this Window window)
        {
            // The handle is zero until the window's native handle has been created.
            WindowInteropHelper wih = new WindowInteropHelper(window);
            return wih.Handle;
        }
    }
}
