using System.ComponentModel;
using System.Drawing.Design;

#if !Profile
using System.Windows.Forms.Design;
#endif

namespace Stimulsoft.Base.Design
{
	#region StiDataBindingsCollectionEditor
#if !Profile
	internal class StiDataBindingsCollectionEditor : UITypeEditor
	{
		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return (UITypeEditorEditStyle.None);
			}
			return base.GetEditStyle(context);
		}
        #endregion
    }
#endif
	#endregion
}
