using System;

namespace Stimulsoft.Report.Dashboard.Visualizers
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiWpfVisualizerAttribute : Attribute
    {
        #region Properties

        public string VisualizerTypeName { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The name is resolved later when the renderer is created, so it need not be loadable
        /// here.
        /// </summary>
        public StiWpfVisualizerAttribute(string visualizerTypeName)
        {
            this.VisualizerTypeName = visualizerTypeName;
        }

        public StiWpfVisualizerAttribute(Type visualizerType)
        {
            // Stores the assembly-qualified name so the type can be found again outside its own
            // assembly.
            this.VisualizerTypeName = visualizerType.AssemblyQualifiedName;
        }

        #endregion
    }
}
