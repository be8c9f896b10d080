/*
 * Builds small WPF visuals for toolbox and node displays. Two methods turn an image name into a
 * type under the ToolBox image namespace and instantiate it as a Viewbox, returning null when the
 * name is null or no type is found. Two overloads build a horizontal StackPanel holding an image
 * followed by a text block. All methods are static and share no state.
 */
using System;

namespace Stimulsoft.Report.Wpf
{
    public class StiWpfXamlHelper
    {

        public static System.Windows.Controls.Viewbox GetToolBoxImage(string image)
        {
            if (image != null)
            {
                // The type is found by its full name without an assembly name, so it must be
                // reachable by Type.GetType from this code and have a public parameterless
                // constructor; if it is not a Viewbox, the as cast gives null.
                System.Type type = System.Type.GetType("Stimulsoft.Report.Wpf.XamlImages.ToolBox." + image);
                if (type != null)
                {
                    return Activator.CreateInstance(type) as System.Windows.Controls.Viewbox;
                }
            }

            return null;
        }

        public static System.Windows.Controls.Viewbox GetToolBoxCategoryImage(string image)
        {
            if (image != null)
            {
                // Only the segment after the last dot is used, e.g. "Components.StiText" gives
                // "StiText"; with no dot, LastIndexOf returns -1, so Substring(0) keeps the whole
                // name.
                int index = image.LastIndexOf(".");
                System.Type type = System.Type.GetType("Stimulsoft.Report.Wpf.XamlImages.ToolBox." + image.Substring(index + 1));
                if (type != null)
                {
                    return Activator.CreateInstance(type) as System.Windows.Controls.Viewbox;
                }
            }

            return null;
        }

        public static System.Windows.Controls.StackPanel GetNodeContent(string text, System.Windows.Controls.Image image)
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            // With hit testing off, mouse input passes to the element underneath rather than to
            // this panel or its children.
            panel.IsHitTestVisible = false;
            panel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            //bitmap
            panel.Children.Add(image);

            //text
            System.Windows.Controls.TextBlock txt = new System.Windows.Controls.TextBlock();
            txt.Margin = new System.Windows.Thickness(4, 1, 1, 1);
            txt.Text = text;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            panel.Children.Add(txt);

            return panel;
        }

        public static System.Windows.Controls.StackPanel GetNodeContent(string textBefore, string textBold, string textAfter, System.Windows.Controls.Image bitmap)
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            panel.IsHitTestVisible = false;
            panel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            //bitmap
            panel.Children.Add(bitmap);

            // Plain Text is used only when both surrounding strings are null; otherwise three
            // inlines are added and only the middle one is bold, e.g. "Sum(" + "Total" + ")".
            if (textBefore == null && textAfter == null)
            {
                System.Windows.Controls.TextBlock txt1 = new System.Windows.Controls.TextBlock();
                txt1.Margin = new System.Windows.Thickness(2, 0, 0, 0);
                txt1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt1.Text = textBold;
                panel.Children.Add(txt1);
            }
            else
            {
                System.Windows.Controls.TextBlock txt2 = new System.Windows.Controls.TextBlock();
                txt2.Margin = new System.Windows.Thickness(2, 0, 0, 0);
                txt2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt2.Inlines.Add(new System.Windows.Documents.Run(textBefore));
                txt2.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(textBold)));
                txt2.Inlines.Add(new System.Windows.Documents.Run(textAfter));
                panel.Children.Add(txt2);
            }

            return panel;
        }
    }
}
