#pragma warning disable 1591

namespace Stimulsoft.Report.WpfDesign {
    
    
    /// <summary>
    /// StiWpfDesignerControl
    /// </summary>
    public partial class StiWpfDesignerControl : System.Windows.Controls.UserControl, Stimulsoft.Report.Wpf.IStiThemeCustom, Stimulsoft.Report.Wpf.Designer.IStiWpfDesignerControl, Stimulsoft.Report.Design.IStiDesignerBase, System.Windows.Markup.IComponentConnector {
        
        
        #line 37 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Report.WpfDesign.StiWpfDesignerControl designerControl;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu menuDesigner;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel ribbonControl;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.StackPanel gridQuickAccessToolBar2010;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biQuickReportSave2010;
        
        #line default
        #line hidden
        
        
        #line 81 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biQuickUndo2010;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biQuickRedo2010;
        
        #line default
        #line hidden
        
        
        #line 95 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonApplicationButton2010 ribbonApplicationButton2010;
        
        #line default
        #line hidden
        
        
        #line 108 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.StackPanel RightPanel;
        
        #line default
        #line hidden
        
        
        #line 110 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonPublish;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biSelectLanguage;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biSelectLanguageMenuItem;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabControl ribbonTabControl;
        
        #line default
        #line hidden
        
        
        #line 142 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem ribbonTabHome;
        
        #line default
        #line hidden
        
        
        #line 144 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarActions;
        
        #line default
        #line hidden
        
        
        #line 146 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonSave;
        
        #line default
        #line hidden
        
        
        #line 147 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageButtonSave;
        
        #line default
        #line hidden
        
        
        #line 151 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock buttonSaveLabel;
        
        #line default
        #line hidden
        
        
        #line 152 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonUndo;
        
        #line default
        #line hidden
        
        
        #line 157 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonRedo;
        
        #line default
        #line hidden
        
        
        #line 161 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarClipboard;
        
        #line default
        #line hidden
        
        
        #line 163 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biPaste;
        
        #line default
        #line hidden
        
        
        #line 164 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigPaste;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biPasteLabel;
        
        #line default
        #line hidden
        
        
        #line 171 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biCut;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageCut;
        
        #line default
        #line hidden
        
        
        #line 173 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biCutLabel;
        
        #line default
        #line hidden
        
        
        #line 174 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biCopy;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageCopy;
        
        #line default
        #line hidden
        
        
        #line 176 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biCopyLabel;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biDelete;
        
        #line default
        #line hidden
        
        
        #line 178 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageDelete;
        
        #line default
        #line hidden
        
        
        #line 179 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biDeleteLabel;
        
        #line default
        #line hidden
        
        
        #line 186 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarFont;
        
        #line default
        #line hidden
        
        
        #line 188 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.FontBox cbFont;
        
        #line default
        #line hidden
        
        
        #line 189 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox cbFontSize;
        
        #line default
        #line hidden
        
        
        #line 190 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biFontBold;
        
        #line default
        #line hidden
        
        
        #line 191 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biFontItalic;
        
        #line default
        #line hidden
        
        
        #line 192 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biFontUnderline;
        
        #line default
        #line hidden
        
        
        #line 193 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon biTextBrush;
        
        #line default
        #line hidden
        
        
        #line 194 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biFontGrow;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biFontShrink;
        
        #line default
        #line hidden
        
        
        #line 196 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biClearContents;
        
        #line default
        #line hidden
        
        
        #line 200 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarAlignment;
        
        #line default
        #line hidden
        
        
        #line 202 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignTop;
        
        #line default
        #line hidden
        
        
        #line 203 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignMiddle;
        
        #line default
        #line hidden
        
        
        #line 204 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignBottom;
        
        #line default
        #line hidden
        
        
        #line 208 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biRotateText;
        
        #line default
        #line hidden
        
        
        #line 210 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biRotateTextMenu;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageRotateText;
        
        #line default
        #line hidden
        
        
        #line 222 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmRotateAngle0;
        
        #line default
        #line hidden
        
        
        #line 229 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmRotateAngle45;
        
        #line default
        #line hidden
        
        
        #line 236 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmRotateAngle90;
        
        #line default
        #line hidden
        
        
        #line 243 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmRotateAngle180;
        
        #line default
        #line hidden
        
        
        #line 250 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmRotateAngle270;
        
        #line default
        #line hidden
        
        
        #line 259 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biWordWrap;
        
        #line default
        #line hidden
        
        
        #line 262 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignLeft;
        
        #line default
        #line hidden
        
        
        #line 264 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignCenter;
        
        #line default
        #line hidden
        
        
        #line 266 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignRight;
        
        #line default
        #line hidden
        
        
        #line 268 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biContentAlignWidth;
        
        #line default
        #line hidden
        
        
        #line 273 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biLineSpacing;
        
        #line default
        #line hidden
        
        
        #line 276 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageLineSpacing;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing1;
        
        #line default
        #line hidden
        
        
        #line 280 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing115;
        
        #line default
        #line hidden
        
        
        #line 282 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing15;
        
        #line default
        #line hidden
        
        
        #line 284 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing2;
        
        #line default
        #line hidden
        
        
        #line 286 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing25;
        
        #line default
        #line hidden
        
        
        #line 288 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem cmLineSpacing3;
        
        #line default
        #line hidden
        
        
        #line 290 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator separatorLineSpacingCustom;
        
        #line default
        #line hidden
        
        
        #line 291 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonCustomMenuItem cmLineSpacingCustom;
        
        #line default
        #line hidden
        
        
        #line 295 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxLineSpacingCustom;
        
        #line default
        #line hidden
        
        
        #line 302 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarBorders;
        
        #line default
        #line hidden
        
        
        #line 304 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderAll;
        
        #line default
        #line hidden
        
        
        #line 306 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderNone;
        
        #line default
        #line hidden
        
        
        #line 308 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderTop;
        
        #line default
        #line hidden
        
        
        #line 310 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderLeft;
        
        #line default
        #line hidden
        
        
        #line 312 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderBottom;
        
        #line default
        #line hidden
        
        
        #line 314 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderRight;
        
        #line default
        #line hidden
        
        
        #line 316 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biBorderShadow;
        
        #line default
        #line hidden
        
        
        #line 318 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon biFillBrush;
        
        #line default
        #line hidden
        
        
        #line 322 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon biBorderColor;
        
        #line default
        #line hidden
        
        
        #line 324 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biBorderStyle;
        
        #line default
        #line hidden
        
        
        #line 326 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biBorderStyleMenu;
        
        #line default
        #line hidden
        
        
        #line 327 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ContentControl biBorderStyleImage;
        
        #line default
        #line hidden
        
        
        #line 343 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleSolid;
        
        #line default
        #line hidden
        
        
        #line 358 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleDash;
        
        #line default
        #line hidden
        
        
        #line 374 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleDashDot;
        
        #line default
        #line hidden
        
        
        #line 389 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleDashDotDot;
        
        #line default
        #line hidden
        
        
        #line 404 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleDot;
        
        #line default
        #line hidden
        
        
        #line 430 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleDouble;
        
        #line default
        #line hidden
        
        
        #line 448 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biBorderStyleNone;
        
        #line default
        #line hidden
        
        
        #line 464 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarTextFormat;
        
        #line default
        #line hidden
        
        
        #line 466 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biTextFormat;
        
        #line default
        #line hidden
        
        
        #line 468 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biTextFormatMenuItem;
        
        #line default
        #line hidden
        
        
        #line 475 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biTextFormatLabel;
        
        #line default
        #line hidden
        
        
        #line 484 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatGeneral;
        
        #line default
        #line hidden
        
        
        #line 488 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatNumber;
        
        #line default
        #line hidden
        
        
        #line 492 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatCurrency;
        
        #line default
        #line hidden
        
        
        #line 498 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatDate;
        
        #line default
        #line hidden
        
        
        #line 502 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatTime;
        
        #line default
        #line hidden
        
        
        #line 506 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatPercentage;
        
        #line default
        #line hidden
        
        
        #line 512 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biFormatBoolean;
        
        #line default
        #line hidden
        
        
        #line 520 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biCurrencySymbol;
        
        #line default
        #line hidden
        
        
        #line 522 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biCurrencySymbolMenuItem;
        
        #line default
        #line hidden
        
        
        #line 523 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageCurrency;
        
        #line default
        #line hidden
        
        
        #line 529 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biDateTimeFormat;
        
        #line default
        #line hidden
        
        
        #line 531 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biDateTimeFormatMenuItem;
        
        #line default
        #line hidden
        
        
        #line 532 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageDateAndTime;
        
        #line default
        #line hidden
        
        
        #line 539 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarStyle;
        
        #line default
        #line hidden
        
        
        #line 541 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biConditions;
        
        #line default
        #line hidden
        
        
        #line 542 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigConditions;
        
        #line default
        #line hidden
        
        
        #line 546 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biConditionsLabel;
        
        #line default
        #line hidden
        
        
        #line 547 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biCopyStyle;
        
        #line default
        #line hidden
        
        
        #line 548 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigCopyStyle;
        
        #line default
        #line hidden
        
        
        #line 550 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biCopyStyleLabel;
        
        #line default
        #line hidden
        
        
        #line 551 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biStyleDesigner;
        
        #line default
        #line hidden
        
        
        #line 552 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigStyleDesigner;
        
        #line default
        #line hidden
        
        
        #line 553 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biStyleDesignerLabel;
        
        #line default
        #line hidden
        
        
        #line 557 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.DropDownStyleButton buttonStyles;
        
        #line default
        #line hidden
        
        
        #line 563 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image buttonStylesCurrentImage;
        
        #line default
        #line hidden
        
        
        #line 568 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid panelGalleryStyles;
        
        #line default
        #line hidden
        
        
        #line 570 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.WrapPanel galleryStylesCollection;
        
        #line default
        #line hidden
        
        
        #line 579 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiHorizontalSeparator separatorGalleryStyles;
        
        #line default
        #line hidden
        
        
        #line 581 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.WrapPanel galleryStyles;
        
        #line default
        #line hidden
        
        
        #line 588 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem ribbonTabPage;
        
        #line default
        #line hidden
        
        
        #line 589 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarPageSetup;
        
        #line default
        #line hidden
        
        
        #line 591 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biMargins;
        
        #line default
        #line hidden
        
        
        #line 593 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biMarginsMenuItem;
        
        #line default
        #line hidden
        
        
        #line 594 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigMargins;
        
        #line default
        #line hidden
        
        
        #line 597 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsLabel;
        
        #line default
        #line hidden
        
        
        #line 598 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMarginsNormal;
        
        #line default
        #line hidden
        
        
        #line 600 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNormalLabel1;
        
        #line default
        #line hidden
        
        
        #line 601 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNormalLabel2;
        
        #line default
        #line hidden
        
        
        #line 602 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNormalLabel3;
        
        #line default
        #line hidden
        
        
        #line 604 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMarginsNarrow;
        
        #line default
        #line hidden
        
        
        #line 606 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNarrowLabel1;
        
        #line default
        #line hidden
        
        
        #line 607 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNarrowLabel2;
        
        #line default
        #line hidden
        
        
        #line 608 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsNarrowLabel3;
        
        #line default
        #line hidden
        
        
        #line 610 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMarginsWide;
        
        #line default
        #line hidden
        
        
        #line 612 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsWideLabel1;
        
        #line default
        #line hidden
        
        
        #line 613 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsWideLabel2;
        
        #line default
        #line hidden
        
        
        #line 614 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMarginsWideLabel3;
        
        #line default
        #line hidden
        
        
        #line 622 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biOrientation;
        
        #line default
        #line hidden
        
        
        #line 624 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biOrientationMenuItem;
        
        #line default
        #line hidden
        
        
        #line 625 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigOrientation;
        
        #line default
        #line hidden
        
        
        #line 626 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biOrientationLabel;
        
        #line default
        #line hidden
        
        
        #line 627 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biOrientationPortrait;
        
        #line default
        #line hidden
        
        
        #line 628 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biOrientationLandscape;
        
        #line default
        #line hidden
        
        
        #line 635 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biPageSize;
        
        #line default
        #line hidden
        
        
        #line 637 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biPageSizeMenuItem;
        
        #line default
        #line hidden
        
        
        #line 638 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigSize;
        
        #line default
        #line hidden
        
        
        #line 639 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biPageSizeLabel;
        
        #line default
        #line hidden
        
        
        #line 641 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biColumns;
        
        #line default
        #line hidden
        
        
        #line 643 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biColumnsMenuItem;
        
        #line default
        #line hidden
        
        
        #line 644 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigColumns;
        
        #line default
        #line hidden
        
        
        #line 645 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biColumnsLabel;
        
        #line default
        #line hidden
        
        
        #line 647 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biColumnsOne;
        
        #line default
        #line hidden
        
        
        #line 649 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biColumnsTwo;
        
        #line default
        #line hidden
        
        
        #line 651 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biColumnsThree;
        
        #line default
        #line hidden
        
        
        #line 657 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biWatermark;
        
        #line default
        #line hidden
        
        
        #line 658 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigWatermark;
        
        #line default
        #line hidden
        
        
        #line 659 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biWatermarkLabel;
        
        #line default
        #line hidden
        
        
        #line 664 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarViewOptions;
        
        #line default
        #line hidden
        
        
        #line 668 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biViewShowGrid;
        
        #line default
        #line hidden
        
        
        #line 669 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage biViewShowGridImage;
        
        #line default
        #line hidden
        
        
        #line 670 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biViewShowGridLabel;
        
        #line default
        #line hidden
        
        
        #line 671 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biViewAlignToGrid;
        
        #line default
        #line hidden
        
        
        #line 672 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage biViewAlignToGridImage;
        
        #line default
        #line hidden
        
        
        #line 673 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biViewAlignToGridLabel;
        
        #line default
        #line hidden
        
        
        #line 674 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biGridMode;
        
        #line default
        #line hidden
        
        
        #line 675 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage biGridModeImage;
        
        #line default
        #line hidden
        
        
        #line 676 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biGridModeLabel;
        
        #line default
        #line hidden
        
        
        #line 678 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biGridModeLines;
        
        #line default
        #line hidden
        
        
        #line 680 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biGridModeDotes;
        
        #line default
        #line hidden
        
        
        #line 682 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biViewShowHeaders;
        
        #line default
        #line hidden
        
        
        #line 683 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageShowHeaders;
        
        #line default
        #line hidden
        
        
        #line 684 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biViewShowHeadersLabel;
        
        #line default
        #line hidden
        
        
        #line 685 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biViewShowOrder;
        
        #line default
        #line hidden
        
        
        #line 686 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageShowOrder;
        
        #line default
        #line hidden
        
        
        #line 687 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biViewShowOrderLabel;
        
        #line default
        #line hidden
        
        
        #line 688 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biViewShowRulers;
        
        #line default
        #line hidden
        
        
        #line 689 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageShowRulers;
        
        #line default
        #line hidden
        
        
        #line 690 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biViewShowRulersLabel;
        
        #line default
        #line hidden
        
        
        #line 691 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biQuickInfo;
        
        #line default
        #line hidden
        
        
        #line 693 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2 biQuickInfoMenuItem;
        
        #line default
        #line hidden
        
        
        #line 694 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigQuickInfo;
        
        #line default
        #line hidden
        
        
        #line 695 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biQuickInfoLabel;
        
        #line default
        #line hidden
        
        
        #line 697 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoNone;
        
        #line default
        #line hidden
        
        
        #line 698 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowComponentsNames;
        
        #line default
        #line hidden
        
        
        #line 699 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowAliases;
        
        #line default
        #line hidden
        
        
        #line 700 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowContent;
        
        #line default
        #line hidden
        
        
        #line 701 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowFields;
        
        #line default
        #line hidden
        
        
        #line 702 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowFieldsOnly;
        
        #line default
        #line hidden
        
        
        #line 703 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoShowEvents;
        
        #line default
        #line hidden
        
        
        #line 705 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biQuickInfoOverlay;
        
        #line default
        #line hidden
        
        
        #line 710 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem ribbonTabLayout;
        
        #line default
        #line hidden
        
        
        #line 712 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup ribbonBarArrange;
        
        #line default
        #line hidden
        
        
        #line 714 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biAlignToGrid;
        
        #line default
        #line hidden
        
        
        #line 715 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigAlignToGrid;
        
        #line default
        #line hidden
        
        
        #line 716 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biAlignToGridLabel;
        
        #line default
        #line hidden
        
        
        #line 717 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biAlign;
        
        #line default
        #line hidden
        
        
        #line 718 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigAlign;
        
        #line default
        #line hidden
        
        
        #line 719 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biAlignLabel;
        
        #line default
        #line hidden
        
        
        #line 721 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignLeft;
        
        #line default
        #line hidden
        
        
        #line 723 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignCenter;
        
        #line default
        #line hidden
        
        
        #line 725 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignRight;
        
        #line default
        #line hidden
        
        
        #line 727 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignTop;
        
        #line default
        #line hidden
        
        
        #line 729 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignMiddle;
        
        #line default
        #line hidden
        
        
        #line 731 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biAlignBottom;
        
        #line default
        #line hidden
        
        
        #line 733 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMakeHorizontalSpacingEqual;
        
        #line default
        #line hidden
        
        
        #line 735 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMakeVerticalSpacingEqual;
        
        #line default
        #line hidden
        
        
        #line 737 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biCenterHorizontally;
        
        #line default
        #line hidden
        
        
        #line 739 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biCenterVertically;
        
        #line default
        #line hidden
        
        
        #line 741 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biBringToFront;
        
        #line default
        #line hidden
        
        
        #line 742 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigBringToFront;
        
        #line default
        #line hidden
        
        
        #line 743 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biBringToFrontLabel;
        
        #line default
        #line hidden
        
        
        #line 744 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biSendToBack;
        
        #line default
        #line hidden
        
        
        #line 745 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigSendToBack;
        
        #line default
        #line hidden
        
        
        #line 746 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biSendToBackLabel;
        
        #line default
        #line hidden
        
        
        #line 747 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biMoveForward;
        
        #line default
        #line hidden
        
        
        #line 748 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigMoveForward;
        
        #line default
        #line hidden
        
        
        #line 749 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMoveForwardLabel;
        
        #line default
        #line hidden
        
        
        #line 750 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 biMoveBackward;
        
        #line default
        #line hidden
        
        
        #line 751 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageBigMoveBackward;
        
        #line default
        #line hidden
        
        
        #line 752 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biMoveBackwardLabel;
        
        #line default
        #line hidden
        
        
        #line 753 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu biSize;
        
        #line default
        #line hidden
        
        
        #line 754 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageLayoutBigSize;
        
        #line default
        #line hidden
        
        
        #line 755 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biSizeLabel;
        
        #line default
        #line hidden
        
        
        #line 757 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMakeSameSize;
        
        #line default
        #line hidden
        
        
        #line 759 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMakeSameWidth;
        
        #line default
        #line hidden
        
        
        #line 761 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem biMakeSameHeight;
        
        #line default
        #line hidden
        
        
        #line 763 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biLock;
        
        #line default
        #line hidden
        
        
        #line 764 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageLock;
        
        #line default
        #line hidden
        
        
        #line 765 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biLockLabel;
        
        #line default
        #line hidden
        
        
        #line 767 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 biLink;
        
        #line default
        #line hidden
        
        
        #line 768 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageLink;
        
        #line default
        #line hidden
        
        
        #line 769 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biLinkLabel;
        
        #line default
        #line hidden
        
        
        #line 775 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel dockPanelStatusBar;
        
        #line default
        #line hidden
        
        
        #line 778 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonDarkStatusBar statusBarDark;
        
        #line default
        #line hidden
        
        
        #line 779 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.RibbonDarkStatusBar statusBar;
        
        #line default
        #line hidden
        
        
        #line 778 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid panelUpdateLicense;
        
        #line default
        #line hidden
        
        
        #line 782 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonCloseUpdateLicense;
        
        #line default
        #line hidden
        
        
        #line 788 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock labelSubscriptionRequired;
        
        #line default
        #line hidden
        
        
        #line 791 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton buttonUpdate;
        
        #line default
        #line hidden
        
        
        #line 799 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel designerControlContent;
        
        #line default
        #line hidden
        
        
        #line 800 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ToolBarTray toolBarTrayTop;
        
        #line default
        #line hidden
        
        
        #line 801 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ToolBarTray toolBarTrayBottom;
        
        #line default
        #line hidden
        
        
        #line 802 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ToolBarTray toolBarTrayLeft;
        
        #line default
        #line hidden
        
        
        #line 803 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ToolBarTray toolBarTrayRight;
        
        #line default
        #line hidden
        
        
        #line 804 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel dockPanelBottom;
        
        #line default
        #line hidden
        
        
        #line 852 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ColumnDefinition columnSplitterRight;
        
        #line default
        #line hidden
        
        
        #line 853 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ColumnDefinition columnPanels;
        
        #line default
        #line hidden
        
        
        #line 857 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiGridSplitter gridSplitterRight;
        
        #line default
        #line hidden
        
        
        #line 860 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.DockingTabControl tabControlPanels;
        
        #line default
        #line hidden
        
        
        #line 864 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.MainTabControl tabControlDesigner;
        
        #line default
        #line hidden
        
        
        #line 883 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonMainMenuBackground ribbonMainMenu2010Background;
        
        #line default
        #line hidden
        
        
        #line 905 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppBackToggleButton ribbonApplicationBackButton2013;
        
        #line default
        #line hidden
        
        
        #line 918 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton biGroupInfo2010;
        
        #line default
        #line hidden
        
        
        #line 934 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image biGroupInfoIcon;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biGroupInfo2010Label;
        
        
        #line 950 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton biGroupNew2010;
        
        #line default
        #line hidden
        
        
        #line 963 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image biGroupNewIcon;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biGroupNew2010Label;
        
        
        #line 982 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton biGroupOpen2010;
        
        #line default
        #line hidden
        
        
        #line 993 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image biGroupOpenIcon;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biGroupOpen2010Label;
        
        
        #line 1066 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biReportSave2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biReportSave2010Label;
        
        
        #line 1096 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton biGroupReportSaveAs2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biGroupReportSaveAs2010Label;
        
        
        #line 1129 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biReportPreview2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biReportPreview2010Label;
        
        
        #line 1156 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biShare2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biShare2010Label;
        
        
        #line 1183 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biPublish2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biPublish2010Label;
        
        
        #line 1194 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biClose2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biClose2010Label;
        
        
        #line 1211 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppSeparator separatorMainMenu;
        
        #line default
        #line hidden
        
        
        #line 1224 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biOptions2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biOptions2010Label;
        
        
        #line 1240 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biAbout2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biAbout2010Label;
        
        
        #line 1258 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton biHelp2010;
        
        #line default
        #line hidden
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock biHelp2010Label;
        
        
        #line 1275 "..\..\StiWpfDesignerControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid ribbonMainMenu2010Content;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    designerControl = (Stimulsoft.Report.WpfDesign.StiWpfDesignerControl)target;
                    break;
                case 2:
                    menuDesigner = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 3:
                    ribbonControl = (System.Windows.Controls.DockPanel)target;
                    break;
                case 4:
                    gridQuickAccessToolBar2010 = (System.Windows.Controls.StackPanel)target;
                    break;
                case 5:
                    biQuickReportSave2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biQuickReportSave2010.Click += biQuickReportSave_Click;
                    break;
                case 6:
                    biQuickUndo2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biQuickUndo2010.Click += biQuickUndo_Click;
                    break;
                case 7:
                    biQuickRedo2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biQuickRedo2010.Click += biQuickRedo_Click;
                    break;
                case 8:
                    ribbonApplicationButton2010 = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonApplicationButton2010)target;
                    ribbonApplicationButton2010.Checked += ribbonApplicationButton2010_Checked;
                    ribbonApplicationButton2010.Unchecked += ribbonApplicationButton2010_Unchecked;
                    ribbonApplicationButton2010.SizeChanged += ribbonApplicationButton2010SizeChanged;
                    break;
                case 9:
                    RightPanel = (System.Windows.Controls.StackPanel)target;
                    break;
                case 10:
                    buttonPublish = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    buttonPublish.Click += OnPublishClick;
                    break;
                case 11:
                    biSelectLanguage = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 12:
                    biSelectLanguageMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biSelectLanguageMenuItem.SubmenuOpened += biSelectLanguageMenuItem_SubmenuOpened;
                    break;
                case 13:
                    ribbonTabControl = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabControl)target;
                    ribbonTabControl.SelectionChanged += ribbonTabControl_SelectionChanged;
                    break;
                case 14:
                    ribbonTabHome = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem)target;
                    break;
                case 15:
                    ribbonBarActions = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 16:
                    buttonSave = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    buttonSave.Click += biQuickReportSave_Click;
                    break;
                case 17:
                    imageButtonSave = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 18:
                    buttonSaveLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 19:
                    buttonUndo = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    buttonUndo.Click += biQuickUndo_Click;
                    break;
                case 20:
                    buttonRedo = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    buttonRedo.Click += biQuickRedo_Click;
                    break;
                case 21:
                    ribbonBarClipboard = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 22:
                    biPaste = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biPaste.Click += biPaste_Click;
                    break;
                case 23:
                    imageBigPaste = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 24:
                    biPasteLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 25:
                    biCut = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biCut.Click += biCut_Click;
                    break;
                case 26:
                    imageCut = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 27:
                    biCutLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 28:
                    biCopy = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biCopy.Click += biCopy_Click;
                    break;
                case 29:
                    imageCopy = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 30:
                    biCopyLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 31:
                    biDelete = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biDelete.Click += biDelete_Click;
                    break;
                case 32:
                    imageDelete = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 33:
                    biDeleteLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 34:
                    ribbonBarFont = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 35:
                    cbFont = (Stimulsoft.Controls.Wpf.ControlsV3.FontBox)target;
                    cbFont.SelectionChanged += cbFont_SelectionChanged;
                    break;
                case 36:
                    cbFontSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)target;
                    cbFontSize.SelectionChanged += cbFontSize_SelectionChanged;
                    cbFontSize.KeyDown += cbFontSize_KeyDown;
                    break;
                case 37:
                    biFontBold = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biFontBold.Click += biFontBold_Click;
                    break;
                case 38:
                    biFontItalic = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biFontItalic.Click += biFontItalic_Click;
                    break;
                case 39:
                    biFontUnderline = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biFontUnderline.Click += biFontUnderline_Click;
                    break;
                case 40:
                    biTextBrush = (Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon)target;
                    biTextBrush.SelectedColorChanged += biTextBrush_SelectedColorChanged;
                    break;
                case 41:
                    biFontGrow = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biFontGrow.Click += biFontGrow_Click;
                    break;
                case 42:
                    biFontShrink = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biFontShrink.Click += biFontShrink_Click;
                    break;
                case 43:
                    biClearContents = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biClearContents.Click += biClearContents_Click;
                    break;
                case 44:
                    ribbonBarAlignment = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 45:
                    biContentAlignTop = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignTop.Click += biContentAlignTop_Click;
                    break;
                case 46:
                    biContentAlignMiddle = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignMiddle.Click += biContentAlignMiddle_Click;
                    break;
                case 47:
                    biContentAlignBottom = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignBottom.Click += biContentAlignBottom_Click;
                    break;
                case 48:
                    biRotateText = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 49:
                    biRotateTextMenu = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biRotateTextMenu.SubmenuOpened += biRotateTextMenu_SubmenuOpened;
                    break;
                case 50:
                    imageRotateText = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 51:
                    cmRotateAngle0 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmRotateAngle0.Click += cmRotateAngle0_Click;
                    break;
                case 52:
                    cmRotateAngle45 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmRotateAngle45.Click += cmRotateAngle45_Click;
                    break;
                case 53:
                    cmRotateAngle90 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmRotateAngle90.Click += cmRotateAngle90_Click;
                    break;
                case 54:
                    cmRotateAngle180 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmRotateAngle180.Click += cmRotateAngle180_Click;
                    break;
                case 55:
                    cmRotateAngle270 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmRotateAngle270.Click += cmRotateAngle270_Click;
                    break;
                case 56:
                    biWordWrap = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biWordWrap.Click += biWordWrap_Click;
                    break;
                case 57:
                    biContentAlignLeft = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignLeft.Click += biContentAlignLeft_Click;
                    break;
                case 58:
                    biContentAlignCenter = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignCenter.Click += biContentAlignCenter_Click;
                    break;
                case 59:
                    biContentAlignRight = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignRight.Click += biContentAlignRight_Click;
                    break;
                case 60:
                    biContentAlignWidth = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biContentAlignWidth.Click += biContentAlignWidth_Click;
                    break;
                case 61:
                    biLineSpacing = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biLineSpacing.SubmenuOpened += biLineSpacingMenuSubmenuOpened;
                    break;
                case 62:
                    imageLineSpacing = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 63:
                    cmLineSpacing1 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing1.Click += CmLineSpacing1_Click;
                    break;
                case 64:
                    cmLineSpacing115 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing115.Click += CmLineSpacing115_Click;
                    break;
                case 65:
                    cmLineSpacing15 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing15.Click += CmLineSpacing15_Click;
                    break;
                case 66:
                    cmLineSpacing2 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing2.Click += CmLineSpacing2_Click;
                    break;
                case 67:
                    cmLineSpacing25 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing25.Click += CmLineSpacing25_Click;
                    break;
                case 68:
                    cmLineSpacing3 = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    cmLineSpacing3.Click += CmLineSpacing3_Click;
                    break;
                case 69:
                    separatorLineSpacingCustom = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator)target;
                    break;
                case 70:
                    cmLineSpacingCustom = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonCustomMenuItem)target;
                    cmLineSpacingCustom.Click += CmLineSpacing3_Click;
                    break;
                case 71:
                    textBoxLineSpacingCustom = (Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox)target;
                    textBoxLineSpacingCustom.KeyDown += TextBoxLineSpacingCustom_KeyDown;
                    textBoxLineSpacingCustom.LostFocus += TextBoxLineSpacingCustom_LostFocus;
                    textBoxLineSpacingCustom.TextChanged += TextBoxLineSpacingCustom_TextChanged;
                    break;
                case 72:
                    ribbonBarBorders = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    ribbonBarBorders.RunDialogButtonClick += ribbonBarBorders_RunDialogButtonClick;
                    break;
                case 73:
                    biBorderAll = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderAll.Click += biBorderAll_Click;
                    break;
                case 74:
                    biBorderNone = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderNone.Click += biBorderNone_Click;
                    break;
                case 75:
                    biBorderTop = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderTop.Click += biBorderTop_Click;
                    break;
                case 76:
                    biBorderLeft = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderLeft.Click += biBorderLeft_Click;
                    break;
                case 77:
                    biBorderBottom = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderBottom.Click += biBorderBottom_Click;
                    break;
                case 78:
                    biBorderRight = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderRight.Click += biBorderRight_Click;
                    break;
                case 79:
                    biBorderShadow = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biBorderShadow.Click += biBorderShadow_Click;
                    break;
                case 80:
                    biFillBrush = (Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon)target;
                    biFillBrush.SelectedColorChanged += biFillBrush_SelectedColorChanged;
                    break;
                case 81:
                    biBorderColor = (Stimulsoft.Controls.Wpf.ControlsV3.StiColorButtonWithIcon)target;
                    biBorderColor.SelectedColorChanged += biBorderColor_SelectedColorChanged;
                    break;
                case 82:
                    biBorderStyle = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 83:
                    biBorderStyleMenu = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biBorderStyleMenu.SubmenuOpened += biBorderStyleMenu_SubmenuOpened;
                    break;
                case 84:
                    biBorderStyleImage = (System.Windows.Controls.ContentControl)target;
                    break;
                case 85:
                    biBorderStyleSolid = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleSolid.Click += biBorderStyleSolid_Click;
                    break;
                case 86:
                    biBorderStyleDash = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleDash.Click += biBorderStyleDash_Click;
                    break;
                case 87:
                    biBorderStyleDashDot = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleDashDot.Click += biBorderStyleDashDot_Click;
                    break;
                case 88:
                    biBorderStyleDashDotDot = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleDashDotDot.Click += biBorderStyleDashDotDot_Click;
                    break;
                case 89:
                    biBorderStyleDot = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleDot.Click += biBorderStyleDot_Click;
                    break;
                case 90:
                    biBorderStyleDouble = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleDouble.Click += biBorderStyleDouble_Click;
                    break;
                case 91:
                    biBorderStyleNone = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biBorderStyleNone.Click += biBorderStyleNone_Click;
                    break;
                case 92:
                    ribbonBarTextFormat = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    ribbonBarTextFormat.RunDialogButtonClick += ribbonBarTextFormat_RunDialogButtonClick;
                    break;
                case 93:
                    biTextFormat = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 94:
                    biTextFormatMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biTextFormatMenuItem.SubmenuOpened += biTextFormatMenuItem_SubmenuOpened;
                    break;
                case 95:
                    biTextFormatLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 96:
                    biFormatGeneral = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatGeneral.Click += biFormatGeneral_Click;
                    break;
                case 97:
                    biFormatNumber = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatNumber.Click += biFormatNumber_Click;
                    break;
                case 98:
                    biFormatCurrency = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatCurrency.Click += biFormatCurrency_Click;
                    break;
                case 99:
                    biFormatDate = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatDate.Click += biFormatDate_Click;
                    break;
                case 100:
                    biFormatTime = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatTime.Click += biFormatTime_Click;
                    break;
                case 101:
                    biFormatPercentage = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatPercentage.Click += biFormatPercentage_Click;
                    break;
                case 102:
                    biFormatBoolean = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biFormatBoolean.Click += biFormatBoolean_Click;
                    break;
                case 103:
                    biCurrencySymbol = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 104:
                    biCurrencySymbolMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biCurrencySymbolMenuItem.SubmenuOpened += biCurrencySymbolMenuItem_SubmenuOpened;
                    break;
                case 105:
                    imageCurrency = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 106:
                    biDateTimeFormat = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 107:
                    biDateTimeFormatMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biDateTimeFormatMenuItem.SubmenuOpened += biDateTimeFormatMenuItem_SubmenuOpened;
                    break;
                case 108:
                    imageDateAndTime = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 109:
                    ribbonBarStyle = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 110:
                    biConditions = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biConditions.Click += biConditions_Click;
                    break;
                case 111:
                    imageBigConditions = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 112:
                    biConditionsLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 113:
                    biCopyStyle = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biCopyStyle.Checked += BiCopyStyleChecked;
                    biCopyStyle.Unchecked += BiCopyStyleUnchecked;
                    break;
                case 114:
                    imageBigCopyStyle = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 115:
                    biCopyStyleLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 116:
                    biStyleDesigner = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biStyleDesigner.Click += biStyleDesigner_Click;
                    break;
                case 117:
                    imageBigStyleDesigner = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 118:
                    biStyleDesignerLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 119:
                    buttonStyles = (Stimulsoft.Controls.Wpf.ControlsV3.DropDownStyleButton)target;
                    break;
                case 120:
                    buttonStylesCurrentImage = (System.Windows.Controls.Image)target;
                    break;
                case 121:
                    panelGalleryStyles = (System.Windows.Controls.Grid)target;
                    break;
                case 122:
                    galleryStylesCollection = (System.Windows.Controls.WrapPanel)target;
                    break;
                case 123:
                    separatorGalleryStyles = (Stimulsoft.Controls.Wpf.ControlsV3.StiHorizontalSeparator)target;
                    break;
                case 124:
                    galleryStyles = (System.Windows.Controls.WrapPanel)target;
                    break;
                case 125:
                    ribbonTabPage = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem)target;
                    break;
                case 126:
                    ribbonBarPageSetup = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    ribbonBarPageSetup.RunDialogButtonClick += ribbonBarPageSetup_RunDialogButtonClick;
                    break;
                case 127:
                    biMargins = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 128:
                    biMarginsMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biMarginsMenuItem.SubmenuOpened += biMarginsMenuItem_SubmenuOpened;
                    break;
                case 129:
                    imageBigMargins = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 130:
                    biMarginsLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 131:
                    biMarginsNormal = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMarginsNormal.Click += biMarginsNormal_Click;
                    break;
                case 132:
                    biMarginsNormalLabel1 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 133:
                    biMarginsNormalLabel2 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 134:
                    biMarginsNormalLabel3 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 135:
                    biMarginsNarrow = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMarginsNarrow.Click += biMarginsNarrow_Click;
                    break;
                case 136:
                    biMarginsNarrowLabel1 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 137:
                    biMarginsNarrowLabel2 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 138:
                    biMarginsNarrowLabel3 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 139:
                    biMarginsWide = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMarginsWide.Click += biMarginsWide_Click;
                    break;
                case 140:
                    biMarginsWideLabel1 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 141:
                    biMarginsWideLabel2 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 142:
                    biMarginsWideLabel3 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 143:
                    biOrientation = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 144:
                    biOrientationMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biOrientationMenuItem.SubmenuOpened += biOrientationMenuItem_SubmenuOpened;
                    break;
                case 145:
                    imageBigOrientation = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 146:
                    biOrientationLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 147:
                    biOrientationPortrait = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biOrientationPortrait.Click += biOrientationPortrait_Click;
                    break;
                case 148:
                    biOrientationLandscape = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biOrientationLandscape.Click += biOrientationLandscape_Click;
                    break;
                case 149:
                    biPageSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 150:
                    biPageSizeMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biPageSizeMenuItem.SubmenuOpened += biPageSizeMenuItem_SubmenuOpened;
                    break;
                case 151:
                    imageBigSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 152:
                    biPageSizeLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 153:
                    biColumns = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 154:
                    biColumnsMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biColumnsMenuItem.SubmenuOpened += biColumnsMenuItem_SubmenuOpened;
                    break;
                case 155:
                    imageBigColumns = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 156:
                    biColumnsLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 157:
                    biColumnsOne = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biColumnsOne.Click += biColumnsOne_Click;
                    break;
                case 158:
                    biColumnsTwo = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biColumnsTwo.Click += biColumnsTwo_Click;
                    break;
                case 159:
                    biColumnsThree = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biColumnsThree.Click += biColumnsThree_Click;
                    break;
                case 160:
                    biWatermark = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biWatermark.Click += biWatermark_Click;
                    break;
                case 161:
                    imageBigWatermark = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 162:
                    biWatermarkLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 163:
                    ribbonBarViewOptions = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 164:
                    biViewShowGrid = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biViewShowGrid.Click += biViewShowGrid_Click;
                    break;
                case 165:
                    biViewShowGridImage = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 166:
                    biViewShowGridLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 167:
                    biViewAlignToGrid = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biViewAlignToGrid.Click += biViewAlignToGrid_Click;
                    break;
                case 168:
                    biViewAlignToGridImage = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 169:
                    biViewAlignToGridLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 170:
                    biGridMode = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 171:
                    biGridModeImage = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 172:
                    biGridModeLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 173:
                    biGridModeLines = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biGridModeLines.Click += biGridModeLines_Click;
                    break;
                case 174:
                    biGridModeDotes = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biGridModeDotes.Click += biGridModeDotes_Click;
                    break;
                case 175:
                    biViewShowHeaders = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biViewShowHeaders.Click += biViewShowHeaders_Click;
                    break;
                case 176:
                    imageShowHeaders = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 177:
                    biViewShowHeadersLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 178:
                    biViewShowOrder = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biViewShowOrder.Click += biViewShowOrder_Click;
                    break;
                case 179:
                    imageShowOrder = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 180:
                    biViewShowOrderLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 181:
                    biViewShowRulers = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biViewShowRulers.Click += biViewShowRulers_Click;
                    break;
                case 182:
                    imageShowRulers = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 183:
                    biViewShowRulersLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 184:
                    biQuickInfo = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 185:
                    biQuickInfoMenuItem = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonMenuItem2)target;
                    biQuickInfoMenuItem.SubmenuOpened += biQuickInfoMenuItem_SubmenuOpened;
                    break;
                case 186:
                    imageBigQuickInfo = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 187:
                    biQuickInfoLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 188:
                    biQuickInfoNone = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoNone.Click += biQuickInfoNone_Click;
                    break;
                case 189:
                    biQuickInfoShowComponentsNames = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowComponentsNames.Click += biQuickInfoShowComponentsNames_Click;
                    break;
                case 190:
                    biQuickInfoShowAliases = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowAliases.Click += biQuickInfoShowAliases_Click;
                    break;
                case 191:
                    biQuickInfoShowContent = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowContent.Click += biQuickInfoShowContent_Click;
                    break;
                case 192:
                    biQuickInfoShowFields = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowFields.Click += biQuickInfoShowFields_Click;
                    break;
                case 193:
                    biQuickInfoShowFieldsOnly = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowFieldsOnly.Click += biQuickInfoShowFieldsOnly_Click;
                    break;
                case 194:
                    biQuickInfoShowEvents = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoShowEvents.Click += biQuickInfoShowEvents_Click;
                    break;
                case 195:
                    biQuickInfoOverlay = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biQuickInfoOverlay.Click += biQuickInfoOverlay_Click;
                    break;
                case 196:
                    ribbonTabLayout = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonTabItem)target;
                    break;
                case 197:
                    ribbonBarArrange = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonGroup)target;
                    break;
                case 198:
                    biAlignToGrid = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biAlignToGrid.Click += biAlignToGrid_Click;
                    break;
                case 199:
                    imageBigAlignToGrid = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 200:
                    biAlignToGridLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 201:
                    biAlign = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 202:
                    imageBigAlign = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 203:
                    biAlignLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 204:
                    biAlignLeft = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignLeft.Click += biAlignLeft_Click;
                    break;
                case 205:
                    biAlignCenter = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignCenter.Click += biAlignCenter_Click;
                    break;
                case 206:
                    biAlignRight = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignRight.Click += biAlignRight_Click;
                    break;
                case 207:
                    biAlignTop = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignTop.Click += biAlignTop_Click;
                    break;
                case 208:
                    biAlignMiddle = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignMiddle.Click += biAlignMiddle_Click;
                    break;
                case 209:
                    biAlignBottom = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biAlignBottom.Click += biAlignBottom_Click;
                    break;
                case 210:
                    biMakeHorizontalSpacingEqual = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMakeHorizontalSpacingEqual.Click += biMakeHorizontalSpacingEqual_Click;
                    break;
                case 211:
                    biMakeVerticalSpacingEqual = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMakeVerticalSpacingEqual.Click += biMakeVerticalSpacingEqual_Click;
                    break;
                case 212:
                    biCenterHorizontally = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biCenterHorizontally.Click += biCenterHorizontally_Click;
                    break;
                case 213:
                    biCenterVertically = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biCenterVertically.Click += biCenterVertically_Click;
                    break;
                case 214:
                    biBringToFront = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biBringToFront.Click += biBringToFront_Click;
                    break;
                case 215:
                    imageBigBringToFront = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 216:
                    biBringToFrontLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 217:
                    biSendToBack = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biSendToBack.Click += biSendToBack_Click;
                    break;
                case 218:
                    imageBigSendToBack = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 219:
                    biSendToBackLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 220:
                    biMoveForward = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biMoveForward.Click += biMoveForward_Click;
                    break;
                case 221:
                    imageBigMoveForward = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 222:
                    biMoveForwardLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 223:
                    biMoveBackward = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    biMoveBackward.Click += biMoveBackward_Click;
                    break;
                case 224:
                    imageBigMoveBackward = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 225:
                    biMoveBackwardLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 226:
                    biSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenu)target;
                    break;
                case 227:
                    imageLayoutBigSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 228:
                    biSizeLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 229:
                    biMakeSameSize = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMakeSameSize.Click += biMakeSameSize_Click;
                    break;
                case 230:
                    biMakeSameWidth = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMakeSameWidth.Click += biMakeSameWidth_Click;
                    break;
                case 231:
                    biMakeSameHeight = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)target;
                    biMakeSameHeight.Click += biMakeSameHeight_Click;
                    break;
                case 232:
                    biLock = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biLock.Click += biLock_Click;
                    break;
                case 233:
                    imageLock = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 234:
                    biLockLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 235:
                    biLink = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)target;
                    biLink.Click += biLink_Click;
                    break;
                case 236:
                    imageLink = (Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage)target;
                    break;
                case 237:
                    biLinkLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 238:
                    dockPanelStatusBar = (System.Windows.Controls.DockPanel)target;
                    break;
                case 239:
                    statusBarDark = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonDarkStatusBar)target;
                    break;
                case 240:
                    statusBar = (Stimulsoft.Controls.Wpf.ControlsV3.RibbonDarkStatusBar)target;
                    break;
                case 241:
                    panelUpdateLicense = (System.Windows.Controls.Grid)target;
                    break;
                case 242:
                    buttonCloseUpdateLicense = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton3)target;
                    buttonCloseUpdateLicense.Click += ButtonCloseUpdateLicense_Click;
                    break;
                case 243:
                    labelSubscriptionRequired = (System.Windows.Controls.TextBlock)target;
                    break;
                case 244:
                    buttonUpdate = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton)target;
                    buttonUpdate.Click += buttonUpdate_Click;
                    break;
                case 245:
                    designerControlContent = (System.Windows.Controls.DockPanel)target;
                    break;
                case 246:
                    toolBarTrayTop = (System.Windows.Controls.ToolBarTray)target;
                    break;
                case 247:
                    toolBarTrayBottom = (System.Windows.Controls.ToolBarTray)target;
                    break;
                case 248:
                    toolBarTrayLeft = (System.Windows.Controls.ToolBarTray)target;
                    break;
                case 249:
                    toolBarTrayRight = (System.Windows.Controls.ToolBarTray)target;
                    break;
                case 250:
                    dockPanelBottom = (System.Windows.Controls.DockPanel)target;
                    break;
                case 251:
                    columnSplitterRight = (System.Windows.Controls.ColumnDefinition)target;
                    break;
                case 252:
                    columnPanels = (System.Windows.Controls.ColumnDefinition)target;
                    break;
                case 253:
                    gridSplitterRight = (Stimulsoft.Controls.Wpf.ControlsV3.StiGridSplitter)target;
                    break;
                case 254:
                    tabControlPanels = (Stimulsoft.Controls.Wpf.ControlsV3.DockingTabControl)target;
                    tabControlPanels.SelectionChanged += TabControlPanels_SelectionChanged;
                    tabControlPanels.SizeChanged += TabControlPanels_SizeChanged;
                    break;
                case 255:
                    tabControlDesigner = (Stimulsoft.Controls.Wpf.ControlsV3.MainTabControl)target;
                    tabControlDesigner.PreviewDrop += Report_PreviewDrop;
                    tabControlDesigner.SelectionChanged += TabControlDesigner_SelectionChanged;
                    break;
                case 256:
                    ribbonMainMenu2010Background = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonMainMenuBackground)target;
                    ribbonMainMenu2010Background.MouseDown += RibbonMainMenu2010Background_MouseDown;
                    ribbonMainMenu2010Background.KeyDown += RibbonMainMenu2010Background_PreviewKeyDown;
                    ribbonMainMenu2010Background.PreviewKeyDown += RibbonMainMenu2010Background_PreviewKeyDown;
                    break;
                case 257:
                    ribbonApplicationBackButton2013 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppBackToggleButton)target;
                    ribbonApplicationBackButton2013.Click += ribbonApplicationBackButton2010_Click;
                    break;
                case 258:
                    biGroupInfo2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton)target;
                    biGroupInfo2010.Click += biGroupInfo2010_Click;
                    biGroupInfo2010.Checked += biGroupInfo2010_Checked;
                    break;
                case 259:
                    biGroupInfoIcon = (System.Windows.Controls.Image)target;
                    break;
                case 260:
                    biGroupInfo2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 261:
                    biGroupNew2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton)target;
                    biGroupNew2010.Click += biGroupNew2010_Click;
                    biGroupNew2010.Checked += biGroupNew2010_Checked;
                    break;
                case 262:
                    biGroupNewIcon = (System.Windows.Controls.Image)target;
                    break;
                case 263:
                    biGroupNew2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 264:
                    biGroupOpen2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton)target;
                    biGroupOpen2010.Click += biGroupOpen2010_Click;
                    biGroupOpen2010.Checked += biGroupOpen2010_Checked;
                    break;
                case 265:
                    biGroupOpenIcon = (System.Windows.Controls.Image)target;
                    break;
                case 266:
                    biGroupOpen2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 267:
                    biReportSave2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biReportSave2010.Click += biReportSave2010_Click;
                    break;
                case 268:
                    biReportSave2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 269:
                    biGroupReportSaveAs2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppGroupToggleButton)target;
                    biGroupReportSaveAs2010.Click += biReportSaveAs2010_Click;
                    break;
                case 270:
                    biGroupReportSaveAs2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 271:
                    biReportPreview2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biReportPreview2010.Click += biReportPreview_Click;
                    break;
                case 272:
                    biReportPreview2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 273:
                    biShare2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biShare2010.Click += biShare2010_Click;
                    break;
                case 274:
                    biShare2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 275:
                    biPublish2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biPublish2010.Click += biPublish2010_Click;
                    break;
                case 276:
                    biPublish2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 277:
                    biClose2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biClose2010.Click += biClose2010_Click;
                    break;
                case 278:
                    biClose2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 279:
                    separatorMainMenu = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppSeparator)target;
                    break;
                case 280:
                    biOptions2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biOptions2010.Click += biOptions2010_Click;
                    break;
                case 281:
                    biOptions2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 282:
                    biAbout2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biAbout2010.Click += biAbout_Click;
                    break;
                case 283:
                    biAbout2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 284:
                    biHelp2010 = (Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonAppButton)target;
                    biHelp2010.Click += biHelp_Click;
                    break;
                case 285:
                    biHelp2010Label = (System.Windows.Controls.TextBlock)target;
                    break;
                case 286:
                    ribbonMainMenu2010Content = (System.Windows.Controls.Grid)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}

#pragma warning restore 1591
