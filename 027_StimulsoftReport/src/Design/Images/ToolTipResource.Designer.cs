namespace Stimulsoft.Report.Design.Images {
    /// <summary>
    ///   Класс свойств ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан системой StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str, или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ToolTipResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ToolTipResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Stimulsoft.Report.Design.Images.ToolTipResource", typeof(ToolTipResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap StiBarCode {
            get {
                object obj = ResourceManager.GetObject("StiBarCode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiButtonControl {
            get {
                object obj = ResourceManager.GetObject("StiButtonControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiChart {
            get {
                object obj = ResourceManager.GetObject("StiChart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiChartElement {
            get {
                object obj = ResourceManager.GetObject("StiChartElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCheckBox {
            get {
                object obj = ResourceManager.GetObject("StiCheckBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCheckBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiCheckBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCheckedListBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiCheckedListBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiChildBand {
            get {
                object obj = ResourceManager.GetObject("StiChildBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiClone {
            get {
                object obj = ResourceManager.GetObject("StiClone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiColumnFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiColumnFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiColumnHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiColumnHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiComboBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiComboBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiComboBoxElement {
            get {
                object obj = ResourceManager.GetObject("StiComboBoxElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiContainer {
            get {
                object obj = ResourceManager.GetObject("StiContainer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossDataBand {
            get {
                object obj = ResourceManager.GetObject("StiCrossDataBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiCrossFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossGroupFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiCrossGroupFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossGroupHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiCrossGroupHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiCrossHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiCrossTab {
            get {
                object obj = ResourceManager.GetObject("StiCrossTab", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiDataBand {
            get {
                object obj = ResourceManager.GetObject("StiDataBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiDatePickerElement {
            get {
                object obj = ResourceManager.GetObject("StiDatePickerElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiDateTimePickerControl {
            get {
                object obj = ResourceManager.GetObject("StiDateTimePickerControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiEmptyBand {
            get {
                object obj = ResourceManager.GetObject("StiEmptyBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiFilterElement {
            get {
                object obj = ResourceManager.GetObject("StiFilterElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGauge {
            get {
                object obj = ResourceManager.GetObject("StiGauge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGaugeElement {
            get {
                object obj = ResourceManager.GetObject("StiGaugeElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGridControl {
            get {
                object obj = ResourceManager.GetObject("StiGridControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGroupBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiGroupBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGroupFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiGroupFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiGroupHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiGroupHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiHierarchicalBand {
            get {
                object obj = ResourceManager.GetObject("StiHierarchicalBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiHorizontalLinePrimitive {
            get {
                object obj = ResourceManager.GetObject("StiHorizontalLinePrimitive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiImage {
            get {
                object obj = ResourceManager.GetObject("StiImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiImageElement {
            get {
                object obj = ResourceManager.GetObject("StiImageElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiIndicatorElement {
            get {
                object obj = ResourceManager.GetObject("StiIndicatorElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiLabelControl {
            get {
                object obj = ResourceManager.GetObject("StiLabelControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiListBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiListBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiListBoxElement {
            get {
                object obj = ResourceManager.GetObject("StiListBoxElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiListViewControl {
            get {
                object obj = ResourceManager.GetObject("StiListViewControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiLookUpBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiLookUpBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiMap {
            get {
                object obj = ResourceManager.GetObject("StiMap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiMapElement {
            get {
                object obj = ResourceManager.GetObject("StiMapElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiNumericUpDownControl {
            get {
                object obj = ResourceManager.GetObject("StiNumericUpDownControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiOnlineMapElement {
            get {
                object obj = ResourceManager.GetObject("StiOnlineMapElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiOverlayBand {
            get {
                object obj = ResourceManager.GetObject("StiOverlayBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPageFooterBand {
            get {
                object obj = ResourceManager.GetObject("StiPageFooterBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPageHeaderBand {
            get {
                object obj = ResourceManager.GetObject("StiPageHeaderBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPanel {
            get {
                object obj = ResourceManager.GetObject("StiPanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPanelControl {
            get {
                object obj = ResourceManager.GetObject("StiPanelControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPanelElement {
            get {
                object obj = ResourceManager.GetObject("StiPanelElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPictureBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiPictureBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiPivotTableElement {
            get {
                object obj = ResourceManager.GetObject("StiPivotTableElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiProgressElement {
            get {
                object obj = ResourceManager.GetObject("StiProgressElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRadioButtonControl {
            get {
                object obj = ResourceManager.GetObject("StiRadioButtonControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRectanglePrimitive {
            get {
                object obj = ResourceManager.GetObject("StiRectanglePrimitive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRegionMapElement {
            get {
                object obj = ResourceManager.GetObject("StiRegionMapElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiReportSummaryBand {
            get {
                object obj = ResourceManager.GetObject("StiReportSummaryBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiReportTitleBand {
            get {
                object obj = ResourceManager.GetObject("StiReportTitleBand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRichText {
            get {
                object obj = ResourceManager.GetObject("StiRichText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRichTextBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiRichTextBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiRoundedRectanglePrimitive {
            get {
                object obj = ResourceManager.GetObject("StiRoundedRectanglePrimitive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiShape {
            get {
                object obj = ResourceManager.GetObject("StiShape", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiShapeElement {
            get {
                object obj = ResourceManager.GetObject("StiShapeElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiSubReport {
            get {
                object obj = ResourceManager.GetObject("StiSubReport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTable {
            get {
                object obj = ResourceManager.GetObject("StiTable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTableElement {
            get {
                object obj = ResourceManager.GetObject("StiTableElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiText {
            get {
                object obj = ResourceManager.GetObject("StiText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTextBoxControl {
            get {
                object obj = ResourceManager.GetObject("StiTextBoxControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTextElement {
            get {
                object obj = ResourceManager.GetObject("StiTextElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTextInCells {
            get {
                object obj = ResourceManager.GetObject("StiTextInCells", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTreeViewBoxElement {
            get {
                object obj = ResourceManager.GetObject("StiTreeViewBoxElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTreeViewControl {
            get {
                object obj = ResourceManager.GetObject("StiTreeViewControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiTreeViewElement {
            get {
                object obj = ResourceManager.GetObject("StiTreeViewElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiVerticalLinePrimitive {
            get {
                object obj = ResourceManager.GetObject("StiVerticalLinePrimitive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiWinControl {
            get {
                object obj = ResourceManager.GetObject("StiWinControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap StiZipCode {
            get {
                object obj = ResourceManager.GetObject("StiZipCode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
