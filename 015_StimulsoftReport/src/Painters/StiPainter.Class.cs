using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the painters that draw report components. A component names its painter for each
    /// interface by the StiGdiPainter, StiWpfPainter and StiXbapPainter attributes; GetPainter finds
    /// and creates the painter once per component type and interface.
    /// </summary>
    public abstract class StiPainter
    {
        #region Delegates
        /// <summary>
        /// Returns the Wpf painter of the component type, or null when the Wpf assembly has none.
        /// </summary>
        public delegate StiPainter GetWpfComponentPainterDelegate(Type componentType);

        /// <summary>
        /// Returns the Wpf painter of the shape type, or null.
        /// </summary>
        public delegate object GetWpfShapeTypePainterDelegate(Type shapeType);

        /// <summary>
        /// Returns the Wpf painter of the indicator type, or null.
        /// </summary>
        public delegate object GetWpfIndicatorTypePainterDelegate(Type indicatorType);
        #endregion

        #region Fields
        private static Dictionary<StiGuiMode, Dictionary<Type, StiPainter>> painters = new Dictionary<StiGuiMode, Dictionary<Type, StiPainter>>();
        private static object lockObject = new object();
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the Gdi painter of the component type, or null when the type names none.
        /// </summary>
        public static StiPainter GetPainter(Type componentType)
        {
            return GetPainter(componentType, StiGuiMode.Gdi);
        }

        /// <summary>
        /// Returns the painter of the component type for the interface, or null when the type names
        /// none or its painter cannot be loaded. The painter is created once and then shared.
        /// </summary>
        public static StiPainter GetPainter(Type componentType, StiGuiMode guiMode)
        {
            if (componentType == null)
                return null;

            lock (lockObject)
            {
                Dictionary<Type, StiPainter> modePainters;
                if (!painters.TryGetValue(guiMode, out modePainters))
                {
                    modePainters = new Dictionary<Type, StiPainter>();
                    painters[guiMode] = modePainters;
                }

                StiPainter painter;
                if (modePainters.TryGetValue(componentType, out painter))
                    return painter;

                // A type without a painter is remembered as well, so it is looked up only once.
                painter = CreatePainter(componentType, guiMode);
                modePainters[componentType] = painter;

                return painter;
            }
        }

        private static StiPainter CreatePainter(Type componentType, StiGuiMode guiMode)
        {
            if (guiMode == StiGuiMode.Wpf && StiWpfPainterDelegates.ComponentPainter != null)
            {
                var wpfPainter = StiWpfPainterDelegates.ComponentPainter(componentType);
                if (wpfPainter != null)
                    return wpfPainter;
            }

            // Attributes of the type itself come before those it inherits, so a derived component
            // may name another painter than its base.
            foreach (var typeName in GetPainterTypeNames(componentType, guiMode))
            {
                var painterType = GetPainterType(typeName);
                if (painterType != null && typeof(StiPainter).IsAssignableFrom(painterType) && !painterType.IsAbstract)
                    return Activator.CreateInstance(painterType) as StiPainter;
            }

            return null;
        }

        private static IEnumerable<string> GetPainterTypeNames(Type componentType, StiGuiMode guiMode)
        {
            for (var type = componentType; type != null; type = type.BaseType)
            {
                switch (guiMode)
                {
                    case StiGuiMode.Gdi:
                        foreach (StiGdiPainterAttribute attr in type.GetCustomAttributes(typeof(StiGdiPainterAttribute), false))
                            yield return attr.PainterTypeName;
                        break;

                    case StiGuiMode.Wpf:
                        foreach (StiWpfPainterAttribute attr in type.GetCustomAttributes(typeof(StiWpfPainterAttribute), false))
                            yield return attr.PainterTypeName;
                        break;

                    default:
                        foreach (StiXbapPainterAttribute attr in type.GetCustomAttributes(typeof(StiXbapPainterAttribute), false))
                            yield return attr.PainterTypeName;
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the painter type by its name; an assembly that is not loaded yet is loaded by its
        /// simple name, so a painter assembly of another version serves as well.
        /// </summary>
        private static Type GetPainterType(string typeName)
        {
            var type = StiTypeFinder.GetType(typeName);
            if (type != null)
                return type;

            var parts = typeName.Split(',');
            if (parts.Length < 2)
                return null;

            try
            {
                var assembly = Assembly.Load(parts[1].Trim());
                return assembly.GetType(parts[0].Trim(), false);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// Paints the component in the context of the arguments.
        /// </summary>
        public virtual void Paint(StiComponent component, StiPaintEventArgs e)
        {
        }

        /// <summary>
        /// Paints the selection of the component in the designer.
        /// </summary>
        public virtual void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
        }

        /// <summary>
        /// Paints the highlight of the component in the designer.
        /// </summary>
        public virtual void PaintHighlight(StiComponent component, StiPaintEventArgs e)
        {
        }

        /// <summary>
        /// Returns the image of the component at the zoom, or null when the painter draws none.
        /// </summary>
        public virtual Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            return null;
        }

        /// <summary>
        /// Returns the image of the component (GetImage) fitted into a white bitmap of the size,
        /// keeping its proportions; a painter that draws no image gives the white bitmap.
        /// </summary>
        public virtual Bitmap GetThumbnail(StiComponent component, int width, int height, bool isDesignTime)
        {
            var thumbnail = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            var zoom = 1f;

            using (var image = GetImage(component, ref zoom, StiExportFormat.ImagePng))
            using (var g = Graphics.FromImage(thumbnail))
            {
                g.Clear(Color.White);
                if (image != null && image.Width > 0 && image.Height > 0)
                {
                    var scale = Math.Min((float)thumbnail.Width / image.Width, (float)thumbnail.Height / image.Height);
                    var w = image.Width * scale;
                    var h = image.Height * scale;
                    g.DrawImage(image, (thumbnail.Width - w) / 2, (thumbnail.Height - h) / 2, w, h);
                }
            }
            return thumbnail;
        }
        #endregion
    }
}
