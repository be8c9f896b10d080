using System;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Represents a attribute of painter object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiXbapPainterAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a type name of painter object.
		/// </summary>
		public string PainterTypeName
		{
			get
			{
				return this.painterTypeName;
			}
		}
		/// <summary>
		/// Overwritten by either constructor; the string overload passes its argument through
		/// unchecked.
		/// </summary>
		private string painterTypeName = string.Empty;
		#endregion

		/// <summary>
		/// Creates a new instance of the StiXbapPainterAttribute class.
		/// </summary>
		public StiXbapPainterAttribute(string painterTypeName)
		{
			this.painterTypeName = painterTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiXbapPainterAttribute class.
		/// </summary>
		public StiXbapPainterAttribute(Type painterType)
		{
			// Saves the assembly-qualified name, equal in form to the string overload's value;
			// null throws NullReferenceException.
			this.painterTypeName = painterType.AssemblyQualifiedName;
		}
	}
}
