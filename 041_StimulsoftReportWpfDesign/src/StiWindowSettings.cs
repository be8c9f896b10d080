/*
 * Saves and restores a WPF window's position and size under a settings name. The name is either
 * passed in or taken from StiWindowHelper.GetName. When StiOptions.Designer.DontSaveFormsSettings
 * is set, both directions do nothing. Save writes four values, and Load reads them back under the
 * same keys.
 */
using System;

using Stimulsoft.Report;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using Stimulsoft.Report.Wpf;


namespace Stimulsoft.Report.WpfDesign
{
    #region StiWindowSettings
    public class StiWindowSettings
    {
        public static void Save(Window form)
        {
            StiWindowSettings.Save(StiWindowHelper.GetName(form), form);
        }

        public static void Save(string name, Window form)
        {    
            // The keys "left", "top", "width" and "height" written here must match the ones Load
            // reads.
            if (!StiOptions.Designer.DontSaveFormsSettings)
            {
                StiSettings.Set(name, "left", form.Left);
                StiSettings.Set(name, "top", form.Top);
                StiSettings.Set(name, "width", form.Width);
                StiSettings.Set(name, "height", form.Height);
            }    
        }
        public static void Load(Window form)
        {
            StiWindowSettings.Load(StiWindowHelper.GetName(form), form);
        }

        public static void Load(string name,Window form)
        {            
            if (!StiOptions.Designer.DontSaveFormsSettings)
            {
                double left = StiSettings.GetDouble(name, "left");
                double top = StiSettings.GetDouble(name, "top");
                double width = StiSettings.GetDouble(name, "width");
                double height = StiSettings.GetDouble(name, "height");

                // -1 is treated as the marker for a missing value. If any of the four is -1, the
                // window keeps all of its current bounds rather than getting a partial restore.
                if (left == -1 || top == -1 || width == -1 || height == -1) return;
                // Only the size is clamped. For example, a stored width of 2500 on a primary
                // screen 1920 wide becomes 1920. Left and top are applied unchanged.
                width = Math.Min(width,Screen.PrimaryScreen.Bounds.Width);
                height = Math.Min(height, Screen.PrimaryScreen.Bounds.Height);
                form.Left = left;
                form.Top = top;
                form.Width = width;
                form.Height = height;
            }
        }
    }
    #endregion
}
