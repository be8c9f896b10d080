using ObtaFen.Visuals;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's redraws of the page view that the tools ask for: the selection raised above the
    /// other components while it moves, the move's preview, and a rebuild after components were added.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Methods.PageViewRedraw
        /// <summary>Redraws the selected components (raised above the others while they move when bringToTop is true) and the components that stay.</summary>
        public void RedrawSelectedItemsAndMovesRemaining(bool bringToTop = false)
        {
            StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining(this, bringToTop);
        }

        /// <summary>Redraws the selection while a drag moves it (the page's OffsetRectangle).</summary>
        public void SimpleRedrawMovingItems()
        {
            StiVisualUpdater.SimpleUpdateOnlySelection(this);
        }

        /// <summary>Rebuilds the page view after components were added (they have no visuals yet).</summary>
        public void SimpleRedrawAddedComponents()
        {
            StiVisualUpdater.Update(this);
        }
        #endregion
    }
}
