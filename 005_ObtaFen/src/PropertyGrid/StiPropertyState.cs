/*
 * Carries one property editor's context: the shell it belongs to, what the designer must refresh
 * after a change, and flags about previews, evaluation and expressions. The update flags are what
 * PropertyGridV2Shell.UpdateReport(StiPropertyState) reads.
 */
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiPropertyState
    {
        public StiPropertyState(IPropertyGridV2Shell shell)
        {
            // The interface is cast to the concrete shell, so any other IPropertyGridV2Shell
            // implementation makes construction throw InvalidCastException.
            this.Shell = (PropertyGridV2Shell)shell;
        }

        public StiPropertyState(IPropertyGridV2Shell shell, bool isContainPreviews, bool notSupportEvaluation, bool notSupportExpression)
            : this(shell)
        {
            this.IsContainPreviews = isContainPreviews;
            this.NotSupportEvaluation = notSupportEvaluation;
            this.NotSupportExpression = notSupportExpression;
        }

        /// <summary>
        /// This overload sets only the shell and the update flags. The preview, evaluation and
        /// expression flags stay false.
        /// </summary>
        public StiPropertyState(IPropertyGridV2Shell shell, bool updatePage, bool updatePropertyGrid,
            bool updateOnlyComponents, bool updateSelection)
        {
            this.Shell = (PropertyGridV2Shell)shell;
            this.UpdatePage = updatePage;
            this.UpdatePropertyGrid = updatePropertyGrid;
            this.UpdateOnlyComponents = updateOnlyComponents;
            this.UpdateSelection = updateSelection;
        }

        public PropertyGridV2Shell Shell { get; }

        public bool UpdatePage { get; }

        public bool UpdatePropertyGrid { get; }

        /// <summary>
        /// This is the only settable flag, so a caller can switch to the light component redraw
        /// after the state is built.
        /// </summary>
        public bool UpdateOnlyComponents { get; set; }

        public bool UpdateSelection { get; }

        public bool IsContainPreviews { get; }

        public bool NotSupportEvaluation { get; }

        public bool NotSupportExpression { get; }
    }
}
