/*
 * Base attribute that stores, for a class, the name of a painter type, given either as a string or
 * taken from a Type.
 */
#region Using

using System;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Painters
{	
	#region StiShapeTypePainterAttribute
	/// <summary>
	/// Inherited = true lets subclasses of a marked class carry the painter name too; at most one
	/// per class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)] 
	public abstract class StiShapeTypePainterAttribute : Attribute
	{
		#region Properties
		public string PainterTypeName
		{
			get
			{
				return painterTypeName;
			}
		}
		#endregion
	
		private string painterTypeName = string.Empty;		
		public StiShapeTypePainterAttribute(string painterTypeName)
		{
			this.painterTypeName = painterTypeName;		
		}
		public StiShapeTypePainterAttribute(Type painterType)
		{
			// The assembly-qualified form includes the assembly name along with the type name.
			this.painterTypeName = painterType.AssemblyQualifiedName;
		}	
	}		
	#endregion	
}
