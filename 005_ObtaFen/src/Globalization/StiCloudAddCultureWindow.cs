/*
 * Shows a secondary window for picking a culture and exposes the chosen culture's name to the
 * caller. The constructor locks the designer panels with LockAll and keeps the returned state, and
 * OnClosed hands that state back to Unlock, so the designer stays locked while the window is open.
 * The combo box lists neutral cultures sorted by display name, with two Norwegian cultures
 * inserted after "no". OK sets DialogResult only when the combo box text is not blank, and the
 * caller then reads SelectedCultureName.
 */
#region Imports

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;

using FormsKeys = System.Windows.Forms.Keys;
using Stimulsoft.Base.Design;
using ObtaFen.Helpers;
using Stimulsoft.Report.Wpf.ControlsV2;


#endregion

namespace ObtaFen.Globalization
{
    #region StiCloudAddCultureWindow
    public sealed partial class StiCloudAddCultureWindow : CloudMainWindow
	{
		#region Fields
        /// <summary>
        /// State returned by LockAll in the constructor; OnClosed passes it back to Unlock.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;	
		#endregion

        public override bool IsSecondaryWindow
        {
            get
            {
                return true;
            }
        }

		#region Properties
        /// <summary>
        /// Null when nothing is selected or the selected item is not a CultureWrapper; otherwise
        /// the culture's Name, such as "de".
        /// </summary>
        internal string SelectedCultureName
		{
			get
			{
				CultureWrapper culture = comboBoxCultures.SelectedItem as CultureWrapper;
				if (culture != null)
					return culture.Culture.Name;
				return null;
			}
		}
		#endregion

		#region methods
        public override void Localize()
        {
            pageTitle.Header = StiLocalization.Get("FormGlobalizationEditor", "title");
            // Removing "&" strips the access-key marker from the localized button text.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            labelName.Text = StiLocalization.Get("PropertyMain", "Name");
        }

        protected override void OnClosed()
        {
            this.designerControl.Unlock(this.windowState, false);
        }

		#endregion

		public StiCloudAddCultureWindow(StiDesignerControl designerControl)
		{
            this.InitializeComponent();

            // At design time the method stops here, so no lock is taken and the combo box is left
            // empty.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.windowState = this.designerControl.LockAll(false);
			comboBoxCultures.Items.Clear();

			CultureInfo[] infos = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            // Sorting happens before the items are added, so the list appears in display-name
            // order.
            Array.Sort(infos, new CultureComparer());

			foreach (CultureInfo info in infos)
			{
				// Skips the culture whose Name is empty, the invariant culture.
				if (info.Name.Length > 0)
				{
					comboBoxCultures.Items.Add(new CultureWrapper(info));
					// nn-NO and nb-NO are added directly after "no", whatever their own display
					// names, so they sit next to it in the list.
					if (info.Name == "no")
					{
						comboBoxCultures.Items.Add(new CultureWrapper(new CultureInfo("nn-NO")));
						comboBoxCultures.Items.Add(new CultureWrapper(new CultureInfo("nb-NO")));
					}
				}
			}

		    Localize();
		}

		#region class CultureWrapper
		/// <summary>
		/// The combo box shows each item through ToString, as "DisplayName [Name]"; a culture named
		/// "de" with an English display name appears as "German [de]".
		/// </summary>
		private class CultureWrapper
		{
			public CultureInfo Culture;
			public override string ToString()
			{
				return string.Format("{0} [{1}]", Culture.DisplayName, Culture.Name);
			}

			public CultureWrapper(CultureInfo culture)
			{
				Culture = culture;
			}
		}
		#endregion

		#region class CultureComparer
		/// <summary>
		/// Orders cultures by DisplayName with string.CompareTo, which compares using the current
		/// culture; both arguments are cast to CultureInfo.
		/// </summary>
		private class CultureComparer : System.Collections.IComparer
		{
			public int Compare(object a, object b)
			{
				var c1 = a as CultureInfo;
				var c2 = b as CultureInfo;
				return c1.DisplayName.CompareTo(c2.DisplayName);
			}
		}
		#endregion

		#region Event Handlers
		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
            this.Close();
		}

		private void buttonOKClick(object sender, RoutedEventArgs e)
		{
			// Blank combo box text counts as no choice: focus goes back to the box and
			// DialogResult is left unset.
			if (this.comboBoxCultures.Text.Trim().Length == 0)
			{
				this.comboBoxCultures.Focus();
				return;
			}
			
            this.DialogResult = true;
		}
		#endregion
	}
	#endregion
}
