using System.Windows;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// A control of a ribbon group that stays collapsed until the group's show-more button reveals it, group by group.
    /// </summary>
    public class StiRibbonRelatedControl
    {
        #region Properties
        public UIElement Control { get; }

        /// <summary>The order of the group the control belongs to.</summary>
        public int GroupIndex { get; }

        /// <summary>True for the first control of its group.</summary>
        public bool IsOpenNewGroup { get; }
        #endregion

        #region Methods
        public void UnlockCollapsedControl()
        {
            this.Control.Visibility = Visibility.Visible;
        }
        #endregion

        public StiRibbonRelatedControl(UIElement control, int groupIndex, bool isOpenNewGroup)
        {
            this.Control = control;
            this.GroupIndex = groupIndex;
            this.IsOpenNewGroup = isOpenNewGroup;
        }
    }
}
