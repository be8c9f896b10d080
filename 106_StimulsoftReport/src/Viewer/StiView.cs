using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Represents a class that used as container for visuals.
    /// </summary>
    public class StiView : Canvas
    {
        #region Properties
        /// <summary>
        /// Tracks visuals separately from Children so ClearVisuals removes only visuals and leaves
        /// editor controls in place.
        /// </summary>
        private List<StiVisual> visuals = new List<StiVisual>();
        /// <summary>
        /// Gets a collection of visuals.
        /// </summary>
        public List<StiVisual> Visuals
        {
            get
            {
                return visuals;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new visual.
        /// </summary>
        /// <param name="visual">Visual.</param>
        public virtual void AddVisual(StiVisual visual)
        {
            Visuals.Add(visual);
            this.Children.Add(visual);
            // Names are registered on this canvas so storyboards can reach the visual and its
            // transform by name. RegisterName throws on a duplicate name, so each visual needs
            // unique names.
            this.RegisterName(visual.TranslateTransformName, visual.TranslateTransform);
            this.RegisterName(visual.Name, visual);
        }

        /// <summary>
        /// Removes a visual.
        /// </summary>
        /// <param name="visual">Visual.</param>
        public virtual void RemoveVisual(StiVisual visual)
        {
            // The visual is cleared before its names are unregistered.
            visual.Clear();
            Visuals.Remove(visual);
            this.Children.Remove(visual);
            this.UnregisterName(visual.TranslateTransformName);
            this.UnregisterName(visual.Name);
        }

        /// <summary>
        /// Adds a new control.
        /// </summary>
        /// <param name="control">Control.</param>
        public void AddControl(IStiEditorControl control)
        {
            // Both transforms are registered alongside the control so the editor's animations can
            // find them by name. Adding the same control twice throws.
            this.Children.Add(control as Control);
            this.RegisterName(control.TranslateTransformName, control.TranslateTransform);
            this.RegisterName(control.ScaleTransformName, control.ScaleTransform);
            this.RegisterName(control.Name, control);
        }

        public void RemoveControl(IStiEditorControl control)
        {
            this.Children.Remove(control as Control);
            // Every name registered in AddControl is released here, so the same names can be
            // registered again for the next editor.
            this.UnregisterName(control.ScaleTransformName);
            this.UnregisterName(control.TranslateTransformName);
            this.UnregisterName(control.Name);
        }

        /// <summary>
        /// Clears all visuals.
        /// </summary>
        public void ClearVisuals()
        {
            // Always removes the first item, because RemoveVisual shrinks the list while it runs.
            while (Visuals.Count > 0)
            {
                RemoveVisual(Visuals[0]);
            }
        }
        #endregion
    }
}
