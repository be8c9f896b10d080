namespace Stimulsoft.Report.Win {
	/// <summary>
	///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
	/// </summary>
	// Этот класс создан автоматически классом StronglyTypedResourceBuilder
	// с помощью такого средства, как ResGen или Visual Studio.
	// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
	// с параметром /str или перестройте свой проект VS.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Images {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Images() {
		}
		
		/// <summary>
		///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Stimulsoft.Report.Win.Images", typeof(Images).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Перезаписывает свойство CurrentUICulture текущего потока для всех
		///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
		
		internal static System.Drawing.Bitmap Bookmarks {
			get {
				object obj = ResourceManager.GetObject("Bookmarks", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Bookmarks_x2 {
			get {
				object obj = ResourceManager.GetObject("Bookmarks_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Close_x2 {
			get {
				object obj = ResourceManager.GetObject("Close_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap CollapseAll {
			get {
				object obj = ResourceManager.GetObject("CollapseAll", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Delete {
			get {
				object obj = ResourceManager.GetObject("Delete", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap DotMatrix {
			get {
				object obj = ResourceManager.GetObject("DotMatrix", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap DotMatrix_x2 {
			get {
				object obj = ResourceManager.GetObject("DotMatrix_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Editor {
			get {
				object obj = ResourceManager.GetObject("Editor", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Editor_x2 {
			get {
				object obj = ResourceManager.GetObject("Editor_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ExpandAll {
			get {
				object obj = ResourceManager.GetObject("ExpandAll", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Find {
			get {
				object obj = ResourceManager.GetObject("Find", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Find_x2 {
			get {
				object obj = ResourceManager.GetObject("Find_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindClose {
			get {
				object obj = ResourceManager.GetObject("FindClose", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindClose_x2 {
			get {
				object obj = ResourceManager.GetObject("FindClose_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindNext {
			get {
				object obj = ResourceManager.GetObject("FindNext", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindNext_x2 {
			get {
				object obj = ResourceManager.GetObject("FindNext_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindPrevious {
			get {
				object obj = ResourceManager.GetObject("FindPrevious", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FindPrevious_x2 {
			get {
				object obj = ResourceManager.GetObject("FindPrevious_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FullScreen {
			get {
				object obj = ResourceManager.GetObject("FullScreen", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FullScreen_x2 {
			get {
				object obj = ResourceManager.GetObject("FullScreen_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Help {
			get {
				object obj = ResourceManager.GetObject("Help", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Help_x2 {
			get {
				object obj = ResourceManager.GetObject("Help_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Information {
			get {
				object obj = ResourceManager.GetObject("Information", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Information_x2 {
			get {
				object obj = ResourceManager.GetObject("Information_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Information_x21 {
			get {
				object obj = ResourceManager.GetObject("Information_x21", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageDelete {
			get {
				object obj = ResourceManager.GetObject("PageDelete", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageDelete_x2 {
			get {
				object obj = ResourceManager.GetObject("PageDelete_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageDesign {
			get {
				object obj = ResourceManager.GetObject("PageDesign", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageDesign_x2 {
			get {
				object obj = ResourceManager.GetObject("PageDesign_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageFirst {
			get {
				object obj = ResourceManager.GetObject("PageFirst", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageFirst_x2 {
			get {
				object obj = ResourceManager.GetObject("PageFirst_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageLast {
			get {
				object obj = ResourceManager.GetObject("PageLast", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageLast_x2 {
			get {
				object obj = ResourceManager.GetObject("PageLast_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageNew {
			get {
				object obj = ResourceManager.GetObject("PageNew", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageNew_x2 {
			get {
				object obj = ResourceManager.GetObject("PageNew_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageNext {
			get {
				object obj = ResourceManager.GetObject("PageNext", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageNext_x2 {
			get {
				object obj = ResourceManager.GetObject("PageNext_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PagePrevious {
			get {
				object obj = ResourceManager.GetObject("PagePrevious", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PagePrevious_x2 {
			get {
				object obj = ResourceManager.GetObject("PagePrevious_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageSize {
			get {
				object obj = ResourceManager.GetObject("PageSize", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PageSize_x2 {
			get {
				object obj = ResourceManager.GetObject("PageSize_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Parameters {
			get {
				object obj = ResourceManager.GetObject("Parameters", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Parameters_x2 {
			get {
				object obj = ResourceManager.GetObject("Parameters_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportOpen {
			get {
				object obj = ResourceManager.GetObject("ReportOpen", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Icon ReportOpen_Ico {
			get {
				object obj = ResourceManager.GetObject("ReportOpen_Ico", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportOpen_x2 {
			get {
				object obj = ResourceManager.GetObject("ReportOpen_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportPrint {
			get {
				object obj = ResourceManager.GetObject("ReportPrint", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Icon ReportPrint_Ico {
			get {
				object obj = ResourceManager.GetObject("ReportPrint_Ico", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportPrint_x2 {
			get {
				object obj = ResourceManager.GetObject("ReportPrint_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportSave {
			get {
				object obj = ResourceManager.GetObject("ReportSave", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Icon ReportSave_Ico {
			get {
				object obj = ResourceManager.GetObject("ReportSave_Ico", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ReportSave_x2 {
			get {
				object obj = ResourceManager.GetObject("ReportSave_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Resources {
			get {
				object obj = ResourceManager.GetObject("Resources", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Resources_x2 {
			get {
				object obj = ResourceManager.GetObject("Resources_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap SaveDocumentFile {
			get {
				object obj = ResourceManager.GetObject("SaveDocumentFile", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap SaveDocumentFile_x2 {
			get {
				object obj = ResourceManager.GetObject("SaveDocumentFile_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap SendEMail {
			get {
				object obj = ResourceManager.GetObject("SendEMail", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap SendEMail_x2 {
			get {
				object obj = ResourceManager.GetObject("SendEMail_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Thumbnails {
			get {
				object obj = ResourceManager.GetObject("Thumbnails", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Thumbnails_x2 {
			get {
				object obj = ResourceManager.GetObject("Thumbnails_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeContinuous {
			get {
				object obj = ResourceManager.GetObject("ViewModeContinuous", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeContinuous_ToolTip {
			get {
				object obj = ResourceManager.GetObject("ViewModeContinuous_ToolTip", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeContinuous_x2 {
			get {
				object obj = ResourceManager.GetObject("ViewModeContinuous_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeMultiplePages {
			get {
				object obj = ResourceManager.GetObject("ViewModeMultiplePages", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeMultiplePages_ToolTip {
			get {
				object obj = ResourceManager.GetObject("ViewModeMultiplePages_ToolTip", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeMultiplePages_x2 {
			get {
				object obj = ResourceManager.GetObject("ViewModeMultiplePages_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeSinglePage {
			get {
				object obj = ResourceManager.GetObject("ViewModeSinglePage", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeSinglePage_ToolTip {
			get {
				object obj = ResourceManager.GetObject("ViewModeSinglePage_ToolTip", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ViewModeSinglePage_x2 {
			get {
				object obj = ResourceManager.GetObject("ViewModeSinglePage_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomMultiplePages {
			get {
				object obj = ResourceManager.GetObject("ZoomMultiplePages", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomMultiplePages_x2 {
			get {
				object obj = ResourceManager.GetObject("ZoomMultiplePages_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomOnePage {
			get {
				object obj = ResourceManager.GetObject("ZoomOnePage", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomOnePage_x2 {
			get {
				object obj = ResourceManager.GetObject("ZoomOnePage_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomPageWidth {
			get {
				object obj = ResourceManager.GetObject("ZoomPageWidth", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomPageWidth_x2 {
			get {
				object obj = ResourceManager.GetObject("ZoomPageWidth_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomTwoPages {
			get {
				object obj = ResourceManager.GetObject("ZoomTwoPages", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ZoomTwoPages_x2 {
			get {
				object obj = ResourceManager.GetObject("ZoomTwoPages_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
