/*
 * Base snapshot of a report component's shared state, kept as public fields. It covers the name,
 * client rectangle and size limits, grow, shrink and shift behaviour, print and dock settings,
 * conditions, restrictions and style references. Derived classes add their own fields and override
 * ConvertFrom to build the matching component. Only derived classes can be created, because the
 * class is abstract and the constructor protected.
 */
using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public abstract class StiUndoRedoComponentInfo
    {
        #region Methods
        /// <summary>
        /// Calling this on a type that does not override it throws a plain System.Exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual StiComponent ConvertFrom()
        {
            throw new System.Exception();
        }
        #endregion

        /// <summary>
        /// Enabled starts true here, like Printable and UseParentStyles, which start true through
        /// their initializers.
        /// </summary>
        protected StiUndoRedoComponentInfo()
        {
            this.Enabled = true;
        }

        static StiUndoRedoComponentInfo()
        {
            LicenseManager.Validate(typeof(StiUndoRedoComponentInfo));
        }

        #region Fields
        public string Name;
        public bool Shift;
        public StiShiftMode ShiftMode;
        public string Guid;
        public StiPrintOnType PrintOn;
        public bool CanShrink;
        public bool CanGrow;
        public bool GrowToHeight;
        public bool Inherited = false;
        public StiConditionBaseInfo[] Conditions;
        public bool Printable = true;
        public bool IsRendered;
        public int RenderedCount;
        public StiDockStyle DockStyle;
        public SizeD MinSize;
        public SizeD MaxSize;
        public RectangleD ClientRectangle;
        public string Alias;
        public StiRestrictions Restrictions;
        public string ComponentPlacement;
        public string ComponentStyle;
        public bool Locked;
        public bool Linked;
        public bool Enabled;
        public bool UseParentStyles = true;
        #endregion
    }
}
