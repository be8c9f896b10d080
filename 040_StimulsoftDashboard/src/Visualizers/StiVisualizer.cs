/*
 * Resolves one shared visualizer per element type and GUI mode. GetVisualizer checks a per-mode
 * cache under a lock; on a miss it reads the type's GDI or WPF attribute, creates the named type
 * through StiActivator, caches it and returns it.
 */
using System;
using System.Collections;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Visualizers
{
    #region StiVisualizer
    /// <summary>
    /// Describes the visualizer for rendering dashboard elements.
    /// </summary>
    public abstract class StiVisualizer
    {
        #region Classes.GuiMode
		/// <summary>
		/// Keyed by element Type; one table per GUI mode.
		/// </summary>
		private static Hashtable typeToGdiVisualizer = new Hashtable();
		private static Hashtable typeToWpfVisualizer = new Hashtable();

		/// <summary>
		/// Guards both caches; all cache access happens inside this lock.
		/// </summary>
		private static object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns a dashboard visualizer for dashboard elements.
        /// </summary>
		public static StiVisualizer GetVisualizer(System.Type type, StiGuiMode guiMode)
		{
		    lock (lockObject)
		    {
		        var typeVisualizers = guiMode == StiGuiMode.Gdi ? typeToGdiVisualizer : typeToWpfVisualizer;

		        if (typeVisualizers[type] is StiVisualizer visualizersFromCache)
		            return visualizersFromCache;

		        // A mode other than Gdi or Wpf yields null, which throws below.
		        var visualizer = guiMode switch
		        {
		            StiGuiMode.Gdi => GetGdiVisualizer(type),
		            StiGuiMode.Wpf => GetWpfVisualizer(type),
		            _ => null
		        };

		        // On failure nothing is cached, so later calls retry the lookup.
		        if (visualizer == null)
		            throw new Exception($"StiVisualizer for '{type}' is not found!");

		        typeVisualizers[type] = visualizer;
		        return visualizer;
		    }
		}

		private static StiVisualizer GetGdiVisualizer(System.Type type)
		{
            // Inherited attributes count, so derived element types reuse a base type's visualizer
            // unless they declare their own.
            var attribute = type.GetCustomAttributes(typeof(StiGdiVisualizerAttribute), true).FirstOrDefault() as StiGdiVisualizerAttribute;
            var visualizerType = attribute?.VisualizerTypeName;

            return visualizerType == null ? null : StiActivator.CreateObject(visualizerType, new object[0]) as StiVisualizer;
		}

		private static StiVisualizer GetWpfVisualizer(System.Type type)
		{
            var attribute = type.GetCustomAttributes(typeof(StiWpfVisualizerAttribute), true).FirstOrDefault() as StiWpfVisualizerAttribute;
			var visualizerType = attribute?.VisualizerTypeName;

            return visualizerType == null ? null : StiActivator.CreateObject(visualizerType, new object[0]) as StiVisualizer;
		}
        #endregion
    }
    #endregion
}
