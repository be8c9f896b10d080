/*
 * Keeps a process-wide record of selected table columns, keyed by element Key. Each entry is a
 * Hashtable whose keys are the selected columns. Select and IsSelected create an element's entry
 * on first use, GetSelected returns null until then, and ResetSelection removes the element's
 * whole entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Table;

namespace Stimulsoft.Dashboard.Helpers
{
	internal static class StiTableElementSelection
	{
		/// <summary>
		/// A static table shared by all elements, holding one inner Hashtable per element Key.
		/// </summary>
		private static Hashtable hash = new Hashtable();

		public static List<StiTableColumn> GetSelected(StiTableElement element)
		{
			var hashtable = hash[element.Key] as Hashtable;
			if (hashtable == null)
				return null;

			return hashtable.Keys
					.Cast<StiTableColumn>()
					.ToList();
		}

		/// <summary>
		/// Returns the same columns as objects; null when the element has no entry.
		/// </summary>
		public static List<object> GetSelectedObjects(StiTableElement element)
		{
			var hashtable = GetSelected(element);
			if (hashtable == null)
				return null;

			return hashtable
				.Cast<object>()
				.ToList();
		}


		public static bool IsSelected(StiTableElement element, StiTableColumn column)
		{
			Hashtable hashtable = hash[element.Key] as Hashtable;
			if (hashtable == null)
			{
				hashtable = new Hashtable();
				hash[element.Key] = hashtable;
			}

			// A column counts as selected when it was stored by Select; calling this still creates
			// an empty entry for the element.
			return hashtable[column] != null;
		}

		public static void Select(StiTableElement element, StiTableColumn column)
		{
			Hashtable hashtable = hash[element.Key] as Hashtable;
			if (hashtable == null)
			{
				hashtable = new Hashtable();
				hash[element.Key] = hashtable;
			}

			hashtable[column] = column;
		}

		public static void ResetSelection(StiTableElement element)
		{
			if (hash.ContainsKey(element.Key))
			{
				hash.Remove(element.Key);
			}
		}
	}
}
