/*
 * Contract for the designer's menu and ribbon: visibility switches, bold, italic and underline
 * toggle buttons, and a language menu with an assignment event. It also carries the localization
 * and refresh operations the designer calls on it.
 */
using System.Windows;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
	public interface IStiSLDesignerMenu
	{
		#region Properties
		bool ShowMainMenu { get; set; }
		bool ShowQuickAccessToolBar { get; set; }

		StiToggleButtonBase BIFontBold { get; }
		StiToggleButtonBase BIFontItalic { get; }
		StiToggleButtonBase BIFontUnderline { get; }

		StiMenuEx RibbonButtonLanguage { get; }
		#endregion

		#region Events
		event RoutedEventHandler ButtonLanguageAssigned;

		#endregion

		#region Methods
		void Localize();

        /// <summary>
        /// Seven refresh and configuration methods are declared on this single line.
        /// </summary>
        void RefreshRibbon();        void RefreshControlState();        void RefreshAllControl(bool isEnabled);		void RefreshTabState();				void CloseRibbonMainTabControl();		void ApplyMainMenuConfiguration();		void RefreshRibbonContentAlignment();
		#endregion
	}
}
