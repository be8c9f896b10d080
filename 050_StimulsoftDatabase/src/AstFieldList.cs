/*
 * Keeps an append-only list of reflection FieldInfo entries with its own item counter. Before each
 * add that would fill the backing list, the capacity is raised by 16.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	public class AstFieldList
	{
        #region Fields
		public readonly System.Collections.Generic.List<System.Reflection.FieldInfo> Fields;
		/// <summary>
		/// Count reports this counter, not Fields.Count, so it only tracks items added through Add.
		/// </summary>
		private int fCount = 0;
        #endregion

        #region Properties
		public int Count
		{
			get { return fCount; }
		}

		public int Capacity
		{
			get { return GetCapacity(); }
			set { SetCapacity(value); }
		}
		#endregion
		
		#region Methods
		public AstFieldList()
		{
            Fields = new System.Collections.Generic.List<System.Reflection.FieldInfo>();
		}

		private int GetCapacity()
		{
			return Fields.Capacity;
		}

		private void SetCapacity(int Value)
		{
			Fields.Capacity = Value;
		}

		private void AddSpace()
		{
			Capacity = Capacity + 16;
		}

		/// <summary>
		/// The procedure adds fields to the end of a field list.
		/// </summary>
		/// <param name="AField">A field to adding.</param>
		/// <returns></returns>
		public int Add(System.Reflection.FieldInfo AField)
		{
			if (AField == null) 
				throw new System.Exception("Unexpected null in Afield parameter of AstFieldList.Add() function.");
			// With a fresh list, Count 0 equals Capacity 0, so capacity becomes 16; the
			// seventeenth add raises it to 32.
			if (Count == Capacity) 
				AddSpace();
			// The returned index is the count before adding, so the first field gets 0.
			var result = Count;
			Fields.Add(AField);
			fCount++;
			return result;
		}
		#endregion
	}
}
