/*
 * Represents one field as a column item by copying its name and type at construction. Name and
 * DateType return those copies. Image derives an icon from the same type each time it is read: it
 * maps the type to an image ID, then fetches that image from the dictionary image cache.
 */
using System;

using Stimulsoft.Report.WpfDesign.WCFService;
using Stimulsoft.Report.WpfDesign.Dictionary;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWcfStiSystemDataColumnItem
    public sealed class StiWcfStiSystemDataColumnItem : StiSystemDataColumnItemBase
	{
		#region Fields
		public readonly string name;

        public readonly Type type;

		#endregion

		#region Properties
        public override string Name
        {
            get 
            {
                return this.name;
            }
        }

        public override BitmapImage Image
        {
            get
            {
                // Nothing is stored on the item, so every read repeats both the type-to-ID lookup
                // and the cache lookup.
                return StiDictionaryImagesCache.GetImageSource(StiWpfDataBuilderEx.GetDataColumnImageIDFromType(this.type));
            }
        }

        /// <summary>
        /// Returns the field's Type, the same value that picks the icon above.
        /// </summary>
        public override Type DateType
        {
            get
            {
                return this.type;
            }
        }
		#endregion

        #region Constructs

        public StiWcfStiSystemDataColumnItem(Report.WpfDesign.WCFService.PriviVelBuildHelper.FieldHelper fi)
		{	
			this.name = fi.name;
            this.type = fi.type;
		}
        #endregion
    }
    #endregion
}
