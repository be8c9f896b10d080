/*
 * Declarations shared by the V3 WPF controls, with no behavior of their own: three event-handler
 * delegate types, six small interfaces and nine enums. The interfaces let other code reach a color
 * button, a popup's owning button, a tree item's depth or a window's restore bounds without
 * knowing the concrete control class. StiWpfV3ControlID lists the control kinds that a control
 * reports through IStiWpfV3Control.GetV3ID. None of these types holds state or requires any order
 * of calls.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3;

/// <summary>
/// Any method that takes the sender as object plus a DateSelectedChangedRoutedEventArgs can be
/// attached to events declared with this type.
/// </summary>
public delegate void DateSelectedChangedEventHandler(object sender, DateSelectedChangedRoutedEventArgs e);
/// <summary>
/// The popup exposes its button only as object, so any value can be stored and readers must cast or
/// type-check it before use.
/// </summary>
public interface IDropDownPopup
{
    object DropDownButton { get; set; }

}
/// <summary>
/// The content parameter is typed object, so the interface itself puts no limit on what may be
/// passed in.
/// </summary>
public interface IPropertyGridV2Shell
{
    void SetContent(object content);
}
/// <summary>
/// Pairs a color setter and getter with a way to close the popup. System.Windows.Media.Color is a
/// struct, so GetCurrentColor hands back a copy, and changing that copy does not change the button.
/// </summary>
public interface IStiColorButton
{
    void SetNewColor(System.Windows.Media.Color color);

    System.Windows.Media.Color GetCurrentColor();
    void ClosePopup();
}
/// <summary>
/// Read-only from this interface; implementers decide where the rectangle comes from, and callers
/// cannot set it through this member.
/// </summary>
public interface IStiRestoreBoundsWindow
{
    System.Windows.Rect RestoreBoundsInternal { get; }

}
/// <summary>
/// Read-only depth of a tree item; the interface sets no range, so callers should not assume it
/// starts at 0 or 1.
/// </summary>
public interface IStiTreeViewItemLevel
{
    int Level { get; }
}
/// <summary>
/// Lets code ask a control which StiWpfV3ControlID it is through the interface alone, without
/// casting to the concrete control class.
/// </summary>
public interface IStiWpfV3Control
{
    StiWpfV3ControlID GetV3ID();
}
/// <summary>
/// Message is the first member and so has the value 0, which makes it the default for an unset
/// field of this type.
/// </summary>
public enum MessageControlType
{
    Message,
    Error,
}
public delegate void StiColorChangedEventHandler(object sender, StiColorChangedEventArgs e);
/// <summary>
/// Members are numbered implicitly from 0 in order, so String is 0 and is the default, and Object
/// is 6.
/// </summary>
public enum StiDataViewColumnType
{
    String,
    Numeric,
    Boolean,
    DateTime,
    ImageByteArray,
    ImageBase64,
    Object,
}
/// <summary>
/// Numbered implicitly: Long is 0 and the default, and DateTime is 4.
/// </summary>
public enum StiDateTimeFormat
{
    Long,
    Short,
    Time,
    ShortTime,
    /// <summary>
    /// Date and time of day (the general pattern).
    /// </summary>
    DateTime
}
/// <summary>
/// Left is 0 and is therefore the default alignment of an unset value.
/// </summary>
public enum StiErrorAlignment
{
    Left,
    Right,
    Bottom
}
/// <summary>
/// Unknown is 0, so a field of this type that was never assigned reads as Unknown rather than as
/// Correct or Error.
/// </summary>
public enum StiErrorState
{
    Unknown,
    Correct,
    Error
}
/// <summary>
/// Default is 0, Transparent is 2.
/// </summary>
public enum StiListBoxItemMode
{
    Default,
    WithSeparator,
    Transparent,
}
/// <summary>
/// Box is 0 and the default, Bottom is 2.
/// </summary>
public enum StiOffsetMode
{
    Box,
    Shift,
    Bottom,
}
/// <summary>
/// Values start at 1, so default(StiRtfSelectionAlign) is 0, which names no member; code that reads
/// an unset value or casts an integer must handle an undefined 0. For example, Center is 3, and
/// casting 3 back gives Center, but casting 0 gives an unnamed value.
/// </summary>
public enum StiRtfSelectionAlign
{
    Left = 1,
    Right = 2,
    Center = 3,
    Justify = 4
}
/// <summary>
/// Members are numbered implicitly from 0 in declaration order. Inserting or removing a member
/// anywhere but at the end renumbers every later member, which changes the meaning of any stored or
/// compared numeric value.
/// </summary>
public enum StiWpfV3ControlID
{
    /// <summary>
    /// StiWindow is 0 and is therefore the default StiWpfV3ControlID.
    /// </summary>
    StiWindow,
    StiButton,
    StiButton2,
    StiButton3,
    StiButton4,
    StiStatusBarButton,
    StiStatusBarToggleButton,
    ProductButton,
    PurchaseButton,
    PublishButtonMore,
    StiButtonColor,
    ResourceRadioButton,
    StiQuickToggleButton,
    PublishTextEditorStyle,
    GlyphToggleButton,
    MapIconButton,
    DemoToggleButton,
    LoginItemButton,
    LoginSocialButton,
    Notification,
    RibbonStateRect,
    DropDownStyleButton,
    DatabaseButtonWithFavorite,
    DatabaseButtonWithPin,
    PublishThemeRadioButton,
    RibbonWindowContent,
    LoginTextBox,
    DropDownButton,
    DropDownButton2,
    DropDownButtonWhite,
    StiToggleButton,
    StiToggleButton2,
    StiToggleButton3,
    StiToggleButton4,
    StiColorButton,
    StiColorButton2,
    StiColorButtonWithIcon,
    StiColorButtonAll,
    StiColorButtonTop,
    StiColorButtonCenter,
    StiColorButtonBottom,
    StiColorButtonTransparent,
    StiColorButtonMoreColors,
    StiLinkButton2,
    StiLinkButtonWithoutDecorations,
    StiThemeButton,
    DesktopLeftTabControl,
    StiLinkButton,
    StiSchedulerLogButton,
    DesktopLeftTabItem,
    StiSignatureCacheButton,
    StiTabControl,
    StiTabItem,
    StiWizardTabControl,
    StiWizardTabItem,
    StiTopTabControl,
    StiTopTabItem,
    StiRightTabControl,
    StiRightTabItem,
    StiVerticalSeparator,
    StiHorizontalSeparator,
    TrendLinesListBox,
    TrendLinesListBoxItem,
    ButtonSettings,
    AccountDropDownButton,
    DesktopReportsListBoxItemCustom,
    StiScrollViewer,
    StiSimpleScrollViewer,
    StiReportStoreListBox,
    StiReportStoreListBoxItem,
    StiSchedulerListBoxItem,
    DesktopReportsListBox,
    StiDragDropArea,
    StiPanel,
    StiPanel2,
    StiPanel3,
    StiViewerPanel,
    StiTransparentPanelWithBorder,
    StiComboBox,
    StiComboBoxItem,
    StiComboBoxSeparatorItem,
    StiChartermapListBox,
    StiChartermapListBoxItem,
    StiCategoryComboBoxItem,
    StiCategoryListBoxItem,
    AccountListView,
    AccountListViewItem,
    DemoOpenWhiteButton,
    DesktopStarButton,
    BigProgressWithoutDelayControl,
    RadioButtonInfo,
    PublishRadioButtonLanguage,
    FontBox,
    FontBoxItem,
    FontBoxHeaderItem,
    StiThumbnailButton,
    StiDatePicker,
    DesktopListBoxItem,
    StiRichTextBox,
    PropertyGridV2ColorButton,
    RibbonWindowBorder,
    TextBlockInfo,
    DesktopListBox,
    RibbonPinButton2016,
    StiCheckBox,
    StiSwitchBox,
    StiExpander,
    StiCodeGroupPanel,
    StiExpander2,
    StiDialogsLookUpBox,
    BigProgressControl,
    StiRadioButton,
    StiItemRadioButton,
    DownloadResourceButton,
    WizardHeaderCheckBox,
    StiSimpleTextBox,
    PasswordBoxStyle,
    LoginPasswordBoxStyle,
    StiGridSplitter,
    StiDashboardDataListBox,
    StiDashboardDataListBoxItem,
    MapRadioButton,
    PublishRadioButton,
    PublishRadioButtonCodeTab,
    StatusBarButton,
    SmallDropDownRightArrow,
    StiDesignerEmptyTabControlV2,
    StiDesignerEmptyTabItemV2,
    StiRibbonPageNavigatorV2,
    RibbonPageButtonV2,
    CheckBoxInfo,
    PropertyGridV2,
    TimeSpanPicker,
    DemoDropDownButton,
    StiDropDownButtonV2,
    RibbonGroupOverflow,
    StiDataGrid,
    ProgressWithoutDelayControl,
    CheckBoxFavorite,
    CheckBoxFavorite1,
    RibbonRunDialogButton,
    ProgressControl,
    StiProgressBar,
    StiWithoutTransparencyWindowBorder,
    DemoHeaderButton,
    DemoHamburgerToggleButton,
    DemoReportsListBox,
    DemoReportsListBoxItem1,
    DemoReportsListBoxItem2,
    DemoReportsListBoxItemCustom,
    DemoShowMoreToggleButton,
    ProgressWhiteControl,
    MaskedTextBox,
    TimePicker,
    StiColorMenuItem,
    StiToolBar,
    StiViewerToolBar,
    StiToolTip,
    StiSuperToolTip,
    PropertyGridV2Expander,
    PropertyGridV2Expander2,
    PropertyGridV2BrushExpander,
    PropertyGridV2ExpanderEx,
    RibbonWindowContentSimple,
    RibbonWindowContentHeaderSimple,
    StiRibbonTabControl,
    StiRibbonTabItem,
    StiRibbonAppBackgroundToggleButton,
    StiRibbonAppWindowBorder,
    StiRibbonGroup,
    StiRibbonMainMenuBackground,
    StiRibbonAppBackToggleButton,
    StiRibbonAppGroupToggleButton,
    StiRibbonAppSeparator,
    StiRibbonAppButton,
    StiRibbonAppCloseButton,
    StiRibbonAppCloseDarkButton,
    StiRibbonAppMaximizeButton,
    StiRibbonAppMaximizeDarkButton,
    StiRibbonAppMinimizeToWindowButton,
    StiRibbonAppMinimizeToWindowDarkButton,
    StiRibbonAppMinimizeButton,
    StiRibbonAppMinimizeDarkButton,
    StiRibbonAppPanel,
    StiWindowBorderV2,
    RibbonCustomMenuItem,
    Ribbon22LeftTabControl,
    Ribbon22LeftTabItem,
    Ribbon22LeftTabButton,
    Ribbon22LeftPanelTabItem,
    Ribbon22TabControlTop,
    Ribbon22TabItemTop,
    Ribbon22FileStructureListBox,
    Ribbon22FileStructureListBoxItem,
    Ribbon22RecentDocumentGroupListBoxItem,
    Ribbon22RecentDocumentListBoxItem,
    Ribbon22ImportListBoxItem,
    Ribbon22Separator,
    Ribbon22ColumnHeader,
    Ribbon22ButtonWithoutBorder,
    Ribbon22SearchBox,
    RibbonNavigatorHeaderPanel,
    Ribbon22TextBox,
    Ribbon22Label,
    Ribbon22FilterComboBox,
    Ribbon22ChooseLocationToggleButton,
    Ribbon22ChildFooter,
    Ribbon22LinkButton,
    Ribbon22ButtonColor,
    Ribbon22SaveAsListBoxItem,
    Ribbon22SaveAsPinButton,
    Ribbon22SaveAsDefaultButton,
    Ribbon22SaveAsMoreLocationsButton,
    Ribbon22RecentDocumentPinButton,
    HeaderMenuItem,
    DropDownStyleItem,
    StiRibbonSliderV2,
    StiRibbonSliderWhiteV2,
    ErrorControl,
    StiDataGridV2,
    StiDataViewCell,
    StiDataViewToggleButton,
    StiDockingPanel,
    StiDockingPanelItem,
    StiDockingItemContainer,
    ErrorMessageControl,
    ErrorMessageWhiteControl,
    OfficeContextMenu,
    StiTreeView,
    StiTreeViewItem,
    StiTreeViewItemWithCheckBox,
    NodeTreeViewItem,
    StiEmptyTreeViewItem,
    StiTreeViewItemWithDelete,
    StiListBox,
    StiListBoxItem,
    StiListBoxItemTransparent,
    StiListBoxInternal,
    StiListBoxItemInternal,
    StiRelationListBoxItem,
    StiListBoxItemWithDelete,
    StiListBoxItemWithSeparator,
    StiDynamicColumnListBox,
    StiDynamicListBoxItem,
    StiContextMenu,
    StiMenu,
    StiMenuItem,
    StiMenuItemSeparator,
    StiLineColorPickerMenuItemInternal,
    RibbonMenuItem,
    RibbonMenuItem2,
    StiCheckableColorMenuItem,
    StiSlider,
    StiChildFooter,
    StiDropAreaControl,
    StiDrawAreaControl,
    StiGroupBox,
    StiRibbonStatusBar,
    StiTextBox,
    StiNullableTextBox,
    StiTimeSpanPicker,
    TextBoxFind,
    StiTextBoxWithWatermark,
    DoubleUpDown,
    IntUpDown,
    DropDownArrow,
    DropDownArrowWhite,
    DropDownRun,
    StiLabel,
    StiLabelColor,
    StiLabelRibbonCategory,
    StiLabelDefault,
    StiLabelDescription,
    StiLabelWizard,
    StiGlyphTextBlock,
    StiSampleLabelButton,
    DesktopBackButton,
    DesktopGridHeaderButton,
    DesktopLeftTabItemButton,
    DesktopNavigationButton,
    PropertyGridTextBoxV1,
    PropertyGridComboBoxV1,
    PropertyGridExpanderV1,
    PropertyGridCategoryExpanderV1,
    PropertyGridCategoryListBoxV1,
    PropertyGridColorButtonV1,
    RibbonApplicationButton2010,
    RibbonTabControl,
    RibbonTabItem,
    RibbonDarkStatusBar,
    DockingTabControl,
    DockingTabItem,
    MainTabControl,
    MainTabItem,
    StiFormsIntUpDown,
    StiFormsErrorDisplayingTextBox,
    StiRibbonTabContextualItem,
    StiRibbonTabItemAccount,
    StiPasswordBox,
    LoginPasswordBox,
    Ribbon22Button,
    Fonts,
    /// <summary>
    /// SignatureFonts is the last member, so a member added after it keeps every existing number
    /// unchanged.
    /// </summary>
    SignatureFonts
}
/// <summary>
/// Any method that takes the sender as object plus a TimeSelectedChangedRoutedEventArgs can be
/// attached to events declared with this type.
/// </summary>
public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
