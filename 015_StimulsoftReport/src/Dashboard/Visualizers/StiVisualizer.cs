/*
 * Finds and caches one visualizer per element type and GUI mode. GetVisualizer picks a cache table
 * by mode, checks it, and on a miss reads the matching attribute from the type and instantiates
 * the named class through StiActivator. The static tables are shared by every caller, and one lock
 * guards both of them. A successfully created instance is stored and reused by later callers, so
 * visualizers must tolerate being shared.
 */
using System;
using System.Collections;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard.Visualizers
{
    public abstract class StiVisualizer
    {
        #region Class Members

        private static Hashtable typeToGdiVisualizer = new Hashtable();
        private static Hashtable typeToWpfVisualizer = new Hashtable();
        private static object lockObject = new object();

        #endregion

        #region Methods

        public static StiVisualizer GetVisualizer(Type type, StiGuiMode guiMode)
        {
            lock (lockObject)
            {
                // Any mode other than Gdi reads and writes the WPF table.
                var table = guiMode == StiGuiMode.Gdi ? typeToGdiVisualizer : typeToWpfVisualizer;
                var visualizer = table[type] as StiVisualizer;

                if (visualizer != null)
                    return visualizer;
                
                // For a mode that is neither Gdi nor Wpf, no case matches, so visualizer stays
                // null and the exception below is thrown.
                switch (guiMode)
                {
                    case StiGuiMode.Gdi:
                        visualizer = GetGdiVisualizer(type);
                        break;
                        
                    case StiGuiMode.Wpf:
                        visualizer = GetWpfVisualizer(type);
                        break;
                }

                if (visualizer == null)
                    throw new Exception($"StiVisualizer for '{type}' is not found!");

                // A failed lookup throws before this line, so failures are never cached and are
                // retried on every later call.
                table[type] = visualizer;

                return visualizer;
            }
        }

        private static StiVisualizer GetGdiVisualizer(Type type)
        {
            // The true argument makes the lookup also see attributes declared on base classes.
            var attr = type.GetCustomAttributes(typeof(StiGdiVisualizerAttribute), true).FirstOrDefault() as StiGdiVisualizerAttribute;
            return StiActivator.CreateObject(attr?.VisualizerTypeName) as StiVisualizer;
        }

        private static StiVisualizer GetWpfVisualizer(Type type)
        {
            var attr = type.GetCustomAttributes(typeof(StiWpfVisualizerAttribute), true).FirstOrDefault() as StiWpfVisualizerAttribute;
            return StiActivator.CreateObject(attr?.VisualizerTypeName) as StiVisualizer;
        }

        #endregion

    }
}
