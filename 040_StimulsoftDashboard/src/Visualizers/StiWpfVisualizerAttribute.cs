using System;

namespace Stimulsoft.Dashboard.Visualizers
{
    #region StiWpfVisualizerAttribute
    /// <summary>
    /// Packages and associates a StiWpfVisualizer with the elements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StiWpfVisualizerAttribute : Attribute
    {   
        /// <summary>
        /// Gets type name of the StiVisualizer object to assign to elements type. 
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        public string VisualizerTypeName
        {
            // Read-only after construction; a null value makes GetVisualizer throw for the element
            // type.
            get;
        }

        /// <summary>
        /// Initializes a new instance of the StiWpfVisualizerAttribute class with the visualizer type name to assign to elements type.  
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        /// <param name="visualizerTypeName">Type name of the StiVisualizer object to assign to elements type.</param>  
        public StiWpfVisualizerAttribute(string visualizerTypeName)
        {
            // The name is not checked here; it is resolved only on the first visualizer request.
            this.VisualizerTypeName = visualizerTypeName;
        }

        /// <summary>
        /// Initializes a new instance of the StiWpfVisualizerAttribute class with the visualizer type to assign to elements type.
        /// This type must inherit from the StiVisualizer.
        /// </summary>
        /// <param name="visualizerType">Type of the StiVisualizer object to assign to elements type.</param>
        public StiWpfVisualizerAttribute(Type visualizerType)
        {
            // Throws NullReferenceException for a null type; an assembly-qualified name allows
            // creation from another assembly.
            this.VisualizerTypeName = visualizerType.AssemblyQualifiedName;
        }
    }
    #endregion
}
