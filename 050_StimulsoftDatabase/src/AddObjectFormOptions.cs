/*
 * Holds the display settings of a QueryBuilder's add-object form: start position, list view style,
 * small and large image lists, image indexes per object kind, minimum size, width, height and
 * which object kinds to show. Each public property goes through a private setter. Except for
 * SetMinimumSize, each setter stores the value and calls NotifyUpdated only when the value differs
 * from the current one. Width and Height also read and write through the owner's fAddObjectForm,
 * so while that form exists outside design mode they follow its live size. Assign copies settings
 * from another instance between BeginUpdate and EndUpdate.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{

	public class AddObjectFormOptions : UpdatablePersistent
	{
		/// <summary>
		/// Owner passed to the constructor; GetWidth, GetHeight, SetWidth and SetHeight dereference
		/// it without a check, so it must not be null.
		/// </summary>
		private QueryBuilder fQueryBuilder;

		private FormStartPosition fPosition;

		private View fStyle;

		private ImageList fImageListSmall;

		private ImageList fImageListLarge;

		/// <summary>
		/// Image indexes start at -1 in the constructor, matching the DefaultValue attributes on
		/// their properties.
		/// </summary>
		private int fImageIndexTables;

		private int fImageIndexViews;

		private int fImageIndexProcs;

		private Size fMinimumSize;

		/// <summary>
		/// Stored width, returned by GetWidth in design mode or while no add-object form exists;
		/// otherwise the form's own width is reported instead.
		/// </summary>
		private int fWidth;

		private int fHeight;

		private int fImageIndexQueries;

		private bool fShowViews;

		private bool fShowTables;

		private bool fShowProcedures;

		[DefaultValue(View.Details)]
		[Description("Specifies how to display items in the object list.")]
		public View ListViewStyle
		{
			get
			{
				return fStyle;
			}
			set
			{
				SetStyle(value);
			}
		}

		[DefaultValue(null)]
		[Description("Image list for small icons display modes.")]
		public ImageList ImageListSmall
		{
			get
			{
				return fImageListSmall;
			}
			set
			{
				SetImageListSmall(value);
			}
		}

		[DefaultValue(null)]
		[Description("Image list for large icons display modes.")]
		public ImageList ImageListLarge
		{
			get
			{
				return fImageListLarge;
			}
			set
			{
				SetImageListLarge(value);
			}
		}

		[DefaultValue(-1)]
		public int ImageIndexTables
		{
			get
			{
				return fImageIndexTables;
			}
			set
			{
				SetImageIndexTables(value);
			}
		}

		[DefaultValue(-1)]
		public int ImageIndexViews
		{
			get
			{
				return fImageIndexViews;
			}
			set
			{
				SetImageIndexViews(value);
			}
		}

		[DefaultValue(-1)]
		public int ImageIndexProcs
		{
			get
			{
				return fImageIndexProcs;
			}
			set
			{
				SetImageIndexProcs(value);
			}
		}

		[DefaultValue(-1)]
		public int ImageIndexQueries
		{
			get
			{
				return fImageIndexQueries;
			}
			set
			{
				SetImageIndexQueries(value);
			}
		}

		[DefaultValue(FormStartPosition.CenterScreen)]
		public FormStartPosition Position
		{
			get
			{
				return fPosition;
			}
			set
			{
				SetPosition(value);
			}
		}

		public Size MinimumSize
		{
			get
			{
				return fMinimumSize;
			}
			set
			{
				SetMinimumSize(value);
			}
		}

		[DefaultValue(430)]
		public int Width
		{
			get
			{
				return GetWidth();
			}
			set
			{
				SetWidth(value);
			}
		}

		[DefaultValue(430)]
		public int Height
		{
			get
			{
				return GetHeight();
			}
			set
			{
				SetHeight(value);
			}
		}

		[DefaultValue(true)]
		public bool ShowTables
		{
			get
			{
				return fShowTables;
			}
			set
			{
				SetShowTables(value);
			}
		}

		[DefaultValue(true)]
		public bool ShowViews
		{
			get
			{
				return fShowViews;
			}
			set
			{
				SetShowViews(value);
			}
		}

		[DefaultValue(true)]
		public bool ShowProcedures
		{
			get
			{
				return fShowProcedures;
			}
			set
			{
				SetShowProcedures(value);
			}
		}

		public AddObjectFormOptions(QueryBuilder Owner)
            : base(null)
		{
			fQueryBuilder = Owner;
			fPosition = FormStartPosition.CenterScreen;
			fStyle = View.Details;
			fImageIndexTables = -1;
			fImageIndexViews = -1;
			fImageIndexProcs = -1;
			fImageIndexQueries = -1;
			fMinimumSize = new Size(430, 430);
			fWidth = 294;
			fHeight = 342;
			fShowTables = true;
			fShowViews = true;
			fShowProcedures = true;
		}

		private void SetPosition(FormStartPosition Value)
		{
			if (fPosition != Value)
			{
				fPosition = Value;
				NotifyUpdated();
			}
		}

		private void SetStyle(View Value)
		{
			if (fStyle != Value)
			{
				fStyle = Value;
				NotifyUpdated();
			}
		}

		private void SetImageListSmall(ImageList Value)
		{
			if (fImageListSmall != Value)
			{
				fImageListSmall = Value;
				NotifyUpdated();
			}
		}

		private void SetImageListLarge(ImageList Value)
		{
			if (fImageListLarge != Value)
			{
				fImageListLarge = Value;
				NotifyUpdated();
			}
		}

		private void SetImageIndexTables(int Value)
		{
			if (fImageIndexTables != Value)
			{
				fImageIndexTables = Value;
				NotifyUpdated();
			}
		}

		private void SetImageIndexViews(int Value)
		{
			if (fImageIndexViews != Value)
			{
				fImageIndexViews = Value;
				NotifyUpdated();
			}
		}

		private void SetMinimumSize(Size Value)
		{
			// There is no equality check here, unlike the other setters, so assigning the same
			// Size still calls NotifyUpdated.
			fMinimumSize = Value;
			NotifyUpdated();
		}

		private int GetHeight()
		{
			// In design mode, or before the owner has created the form, the stored field is
			// returned; otherwise the open form's current Height is returned, so a resize by the
			// user is reported without writing back to fHeight.
			if (fQueryBuilder.IsDesignMode || fQueryBuilder.fAddObjectForm == null)
			{
				return fHeight;
			}
			return fQueryBuilder.fAddObjectForm.Height;
		}

		private int GetWidth()
		{
			if (fQueryBuilder.IsDesignMode || fQueryBuilder.fAddObjectForm == null)
			{
				return fWidth;
			}
			return fQueryBuilder.fAddObjectForm.Width;
		}

		private void SetHeight(int Value)
		{
			if (fHeight != Value)
			{
				fHeight = Value;
				NotifyUpdated();
				// After NotifyUpdated, if an open form still has a different height, the field
				// takes the form's value so the stored and shown sizes agree. Example: setting 300
				// while the form stays at 430 leaves fHeight at 430.
				if (fQueryBuilder.fAddObjectForm != null && fQueryBuilder.fAddObjectForm.Height != fHeight)
				{
					fHeight = fQueryBuilder.fAddObjectForm.Height;
				}
			}
		}

		private void SetWidth(int Value)
		{
			if (fWidth != Value)
			{
				fWidth = Value;
				NotifyUpdated();
				// This is the same reconciliation as in SetHeight: a width the open form did not
				// take is replaced by the form's actual Width.
				if (fQueryBuilder.fAddObjectForm != null && fQueryBuilder.fAddObjectForm.Width != fWidth)
				{
					fWidth = fQueryBuilder.fAddObjectForm.Width;
				}
			}
		}

		private void SetImageIndexProcs(int Value)
		{
			if (fImageIndexProcs != Value)
			{
				fImageIndexProcs = Value;
				NotifyUpdated();
			}
		}

		private void SetImageIndexQueries(int Value)
		{
			if (fImageIndexQueries != Value)
			{
				fImageIndexQueries = Value;
				NotifyUpdated();
			}
		}

		private void SetShowProcedures(bool Value)
		{
			if (fShowProcedures != Value)
			{
				fShowProcedures = Value;
				NotifyUpdated();
			}
		}

		private void SetShowTables(bool Value)
		{
			if (fShowTables != Value)
			{
				fShowTables = Value;
				NotifyUpdated();
			}
		}

		private void SetShowViews(bool Value)
		{
			if (fShowViews != Value)
			{
				fShowViews = Value;
				NotifyUpdated();
			}
		}

		public override void Assign(object Source)
		{
			// Does nothing unless Source is an AddObjectFormOptions. Values go through the public
			// properties, so each copy takes the same change check and NotifyUpdated path. Width
			// and Height come from Source's getters, which may return Source's live form size.
			// EndUpdate sits in finally so it runs even if a setter throws.
			if (Source is AddObjectFormOptions)
			{
				BeginUpdate();
				try
				{
					Position = ((AddObjectFormOptions)Source).Position;
					ListViewStyle = ((AddObjectFormOptions)Source).ListViewStyle;
					ImageListSmall = ((AddObjectFormOptions)Source).ImageListSmall;
					ImageListLarge = ((AddObjectFormOptions)Source).ImageListLarge;
					ImageIndexTables = ((AddObjectFormOptions)Source).ImageIndexTables;
					ImageIndexViews = ((AddObjectFormOptions)Source).ImageIndexViews;
					ImageIndexProcs = ((AddObjectFormOptions)Source).ImageIndexProcs;
					MinimumSize = ((AddObjectFormOptions)Source).MinimumSize;
					Width = ((AddObjectFormOptions)Source).Width;
					Height = ((AddObjectFormOptions)Source).Height;
				}
				finally
				{
					EndUpdate();
				}
			}
		}
	}
}
