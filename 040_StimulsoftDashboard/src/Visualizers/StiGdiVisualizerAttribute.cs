using System;

namespace Stimulsoft.Dashboard.Visualizers
{
    #region StiGdiVisualizerAttribute
    /// <summary>
    /// Packages and associates a StiGdiVisualizer with the elements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StiGdiVisualizerAttribute : Attribute
    {   
        /// <summary>
        /// Gets type name of the StiVisualizer object to assign to elements type. 
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        public string VisualizerTypeName
        {
            // Read-only after construction; GetVisualizer treats a null value the same as a
            // missing attribute and throws.
            get;
        }

        /// <summary>
        /// Initializes a new instance of the StiGdiVisualizerAttribute class with the visualizer type name to assign to elements type.  
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        /// <param name="visualizerTypeName">Type name of the StiVisualizer object to assign to elements type.</param>  
        public StiGdiVisualizerAttribute(string visualizerTypeName)
        {
            // The name is kept as given and only resolved when a visualizer is first requested, so
            // a bad name surfaces there, not here.
            this.VisualizerTypeName = visualizerTypeName;
        }

        /// <summary>
        /// Initializes a new instance of the StiGdiVisualizerAttribute class with the visualizer type to assign to elements type.
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        /// <param name="visualizerType">Type of the StiVisualizer object to assign to elements type.</param>
        public StiGdiVisualizerAttribute(Type visualizerType)
        {
            // Throws NullReferenceException for a null type; an assembly-qualified name lets the
            // type be created from any loaded assembly.
            this.VisualizerTypeName = visualizerType.AssemblyQualifiedName;
        }
    }
    #endregion
}
