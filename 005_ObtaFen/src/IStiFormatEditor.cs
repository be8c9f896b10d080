/*
 * Contract for a format editor panel: apply its edits, save settings, and raise UpdateSample when
 * the sample needs refreshing.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen
{
	public interface IStiFormatEditor
	{
		#region Methods
		void ApplyChanges();
		void InvokeUpdateSample();
		void SaveSettings();
		#endregion

        #region Events
        event EventHandler UpdateSample;
        #endregion
	}
}
