/*
 * Marks a class with the type name of its Windows Forms visualizer, which StiVisualizer reads back
 * through reflection. AllowMultiple is set, but the lookup only uses the first instance it finds.
 */
using System;

namespace Stimulsoft.Report.Dashboard.Visualizers
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiGdiVisualizerAttribute : Attribute
    {
        #region Properties

        public string VisualizerTypeName { get; }

        #endregion

        #region Methods

        public StiGdiVisualizerAttribute(string visualizerTypeName)
        {
            this.VisualizerTypeName = visualizerTypeName;
        }

        public StiGdiVisualizerAttribute(Type visualizerType)
        {
            // Stores the assembly-qualified name so that the visualizer type can later be created
            // from this string alone.
            this.VisualizerTypeName = visualizerType.AssemblyQualifiedName;
        }

        #endregion
    }
}
