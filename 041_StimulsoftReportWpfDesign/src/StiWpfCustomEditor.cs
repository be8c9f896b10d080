/*
 * Base class for a component's custom editor. It keeps the component passed at construction,
 * InvokeEditor does nothing unless a subclass overrides it, and GetComponentString returns the
 * component's Name by default.
 */
#region Usings
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfCustomEditor
    {
        #region Properties
        private StiComponent component;

        protected StiComponent Component
        {
            get
            {
                return this.component;
            }
        }
        #endregion

        #region Methods
        public virtual void InvokeEditor()
        { }

        public virtual string GetComponentString()
        {
            return this.component.Name;
        }
        #endregion

        #region  Constructors
        public StiWpfCustomEditor(StiComponent component)
        {
            this.component = component;
        }
        #endregion
    }
}
