/*
 * Declares helper types private to the viewer control: a record tying a bookmarked component to
 * its page and indexes, a holder for search text and match options, a code-built item template
 * showing a 16-pixel image beside text, and an enum of pending scroll-viewer actions.
 */
using Avalonia.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

using ScrollBarVisibility = Avalonia.Controls.Primitives.ScrollBarVisibility;
using TextAlignment = Avalonia.Media.TextAlignment;
using AvaloniaImage = Avalonia.Controls.Image;
using AvaloniaStackPanel = Avalonia.Controls.StackPanel;
using AvaloniaTextBlock = Avalonia.Controls.TextBlock;
using AvaloniaOrientation = Avalonia.Layout.Orientation;
using AvaloniaVerticalAlignment = Avalonia.Layout.VerticalAlignment;
using AvaloniaStretch = Avalonia.Media.Stretch;
using AvaloniaThickness = Avalonia.Thickness;
using AvaloniaBinding = Avalonia.Data.Binding;
using AvaloniaObjectExtensions = Avalonia.AvaloniaObjectExtensions;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer;

public partial class StiViewerControl :

    UserControl,
    IStiViewerControl
    ,IStiAvaloniaInfographicsViewerControl
{

    #region BookmarkComponentInfo
    /// <summary>
    /// Only IndexComp is fixed at construction; Page and IndexList stay settable afterwards.
    /// </summary>
    private class BookmarkComponentInfo
    {
        #region Properties
        public int IndexComp { get; }

        public int IndexList { get; set; }

        public StiPage Page { get; set; }
        #endregion

        #region Methods
        public BookmarkComponentInfo(StiComponent component, int indexList, int indexComp)
        {
            // The page is read from the component once here, so a later change to the component's
            // page isn't seen unless Page is reassigned.
            Page = component.Page;
            IndexList = indexList;
            IndexComp = indexComp;
        }
        #endregion
    }
    #endregion

    #region StiFindData
    /// <summary>
    /// Until set, both match options are false and Text is null.
    /// </summary>
    private class StiFindData
    {
        #region Properties
        public string Text { get; set; }

        public bool MatchCaseSwitch { get; set; }

        public bool MatchWholeWordSwitch { get; set; }
        #endregion

        #region Methods
        public StiFindData()
        {
        }
        #endregion
    }
    #endregion

    #region Templates
    /// <summary>
    /// The template binds to whatever data context it receives, so each item object must expose
    /// Image and Text properties.
    /// </summary>
    private static Control BuildImageTextItemTemplate()
    {
        // With hit testing off, pointer input skips the panel and its children and goes to the
        // element beneath.
        var panel = new AvaloniaStackPanel
        {
            Orientation = AvaloniaOrientation.Horizontal,
            IsHitTestVisible = false
        };

        var image = new AvaloniaImage
        {
            Width = 16d,
            Height = 16d,
            Stretch = AvaloniaStretch.Uniform,
            VerticalAlignment = AvaloniaVerticalAlignment.Center
        };
        AvaloniaObjectExtensions.Bind(image, AvaloniaImage.SourceProperty, new AvaloniaBinding("Image"));
        panel.Children.Add(image);

        // The 8-pixel left margin spaces the text from the 16-pixel image.
        var textBlock = new AvaloniaTextBlock
        {
            Margin = new AvaloniaThickness(8d, 0d, 0d, 0d),
            VerticalAlignment = AvaloniaVerticalAlignment.Center
        };
        AvaloniaObjectExtensions.Bind(textBlock, AvaloniaTextBlock.TextProperty, new AvaloniaBinding("Text"));
        panel.Children.Add(textBlock);

        return panel;
    }
    #endregion

    #region Enums

    /// <summary>
    /// None is the first value, so it is the enum's default.
    /// </summary>
    private enum StiViewerScrollViewerAction
    {
        #region Values
        None,
        SelectLastPage
        #endregion
    }

    #endregion

}
