/*
 * Exposes a window's ribbon border, its ribbon tab control and three tab items, a title that can
 * only be written, and a switch for the state of its quick buttons.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen {
    public interface IStiNavigatorWindow
    {
        #region Properties
        StiRibbonAppWindowBorder RibbonWindowBorder { get; }

        StiRibbonTabControl RibbonTabControl { get; }

        string WindowTitle { set; }

        StiDesignerEmptyTabItemV2 TabItemDesigner { get; }

        StiDesignerEmptyTabItemV2 TabItemCode { get; }

        StiDesignerEmptyTabItemV2 TabItemViewer { get; }
        #endregion

        void UpdateQuickButtonsState (bool show);
    }
}
