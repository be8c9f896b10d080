/*
 * Holds the display settings for the owning QueryBuilder's add-object dialog: list view style, the
 * two image lists and the image index for each object kind, start position, size limits, and which
 * object kinds to show. Each public property goes through a private setter that stores the value
 * and calls NotifyUpdated, in most cases only when the value differs. Width and Height also look
 * at the owner's live fAddObjectForm, so once that form exists its size wins over the stored value
 * outside design mode. Assign copies some of the settings from another instance through the same
 * setters.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Stimulsoft.Database
{
	public class AddObjectFormOptions : UpdatablePersistent
	{		
		/// <summary>
		/// Owner given to the constructor; the width and height accessors dereference it without a
		/// null check, so these options need a non-null owner.
		/// </summary>
		private QueryBuilder fQueryBuilder;
		private FormStartPosition fPosition;
		private View fStyle;
		private ImageList fImageListSmall;
		private ImageList fImageListLarge;
		private int fImageIndexTables;
		private int fImageIndexViews;
		private int fImageIndexProcs;
		private Size fMinimumSize;
		private int fWidth;
		private int fHeight;
		private int fImageIndexQueries;
		private bool fShowViews;
		private bool fShowTables;
		private bool fShowProcedures;

		[DefaultValue(View.List), Description("Specifies how to display items in the object list.")]
		public View ListViewStyle
		{
			get { return fStyle; }
			set { SetStyle(value); }
		}

		[DefaultValue(null), Description("Image list for small icons display modes.")]
		public ImageList ImageListSmall
		{
			get { return fImageListSmall; }
			set { SetImageListSmall(value); }
		}

		[DefaultValue(null), Description("Image list for large icons display modes.")]
		public ImageList ImageListLarge
		{
			get { return fImageListLarge; }
			set { SetImageListLarge(value); }
		}

		[DefaultValue(-1)]
		public int ImageIndexTables
		{
			get { return fImageIndexTables; }
			set { SetImageIndexTables(value); }
		}

		[DefaultValue(-1)]
		public int ImageIndexViews
		{
			get { return fImageIndexViews; }
			set { SetImageIndexViews(value); }
		}

		[DefaultValue(-1)]
		public int ImageIndexProcs
		{
			get { return fImageIndexProcs; }
			set { SetImageIndexProcs(value); }
		}

		[DefaultValue(-1)]
		public int ImageIndexQueries
		{
			get { return fImageIndexQueries; }
			set { SetImageIndexQueries(value); }
		}

		[DefaultValue(FormStartPosition.CenterParent)]
		public FormStartPosition Position
		{
			get { return fPosition; }
			set { SetPosition(value); }
		}

		public Size MinimumSize
		{
			get { return fMinimumSize; }
			set { SetMinimumSize(value); }
		}

		[DefaultValue(430)]
		public int Width
		{
			get { return GetWidth(); }
			set { SetWidth(value); }
		}

		[DefaultValue(430)]
		public int Height
		{
			get { return GetHeight(); }
			set { SetHeight(value); }
		}

		[DefaultValue(true)]
		public bool ShowTables
		{
			get { return fShowTables; }
			set { SetShowTables(value); }
		}

		[DefaultValue(true)]
		public bool ShowViews
		{
			get { return fShowViews; }
			set { SetShowViews(value); }
		}

		[DefaultValue(true)]
		public bool ShowProcedures
		{
			get { return fShowProcedures; }
			set { SetShowProcedures(value); }
		}
		
		public AddObjectFormOptions(QueryBuilder Owner) : base(null)
		{
			fQueryBuilder = Owner;
			// Init properties to default values
			fPosition = FormStartPosition.CenterParent;
			fStyle = View.List;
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
			// Setters of this kind compare before storing, so assigning the current value raises
			// no NotifyUpdated.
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

		/// <summary>
		/// Unlike the other setters, this one calls NotifyUpdated even when the new size equals the
		/// current one.
		/// </summary>
		private void SetMinimumSize(Size Value)
		{
			fMinimumSize = Value;
			NotifyUpdated();
		}

		/// <summary>
		/// Outside design mode, once the dialog exists, the live form's height is returned instead
		/// of fHeight; in design mode or before the form exists the stored value is used.
		/// </summary>
		private int GetHeight()
		{			
			if (!fQueryBuilder.IsDesignMode && (this.fQueryBuilder.fAddObjectForm != null))
			{
				return this.fQueryBuilder.fAddObjectForm.Height;
			}
            return fHeight;
		}

		/// <summary>
		/// Same rule as GetHeight, applied to the width.
		/// </summary>
		private int GetWidth()
		{
			if (!this.fQueryBuilder.IsDesignMode && (this.fQueryBuilder.fAddObjectForm != null))
			{
				return this.fQueryBuilder.fAddObjectForm.Width;
			}
			return fWidth;
		}

		/// <summary>
		/// Stores the value and notifies first, then resets fHeight to the form's height if the
		/// dialog exists and its height differs. Example: with the form at 400, setting 500 leaves
		/// fHeight at 500 during NotifyUpdated, after which it falls back to 400. With no form the
		/// new value stays.
		/// </summary>
		private void SetHeight(int Value)
		{
			if (fHeight != Value)
			{
				fHeight = Value;
				NotifyUpdated();
				if ((this.fQueryBuilder.fAddObjectForm != null) && (this.fQueryBuilder.fAddObjectForm.Height != fHeight))
				{
					fHeight = this.fQueryBuilder.fAddObjectForm.Height;
				}
			}
		}

		/// <summary>
		/// Mirrors SetHeight for the width: it notifies with the new value, then falls back to the
		/// live form's width if the two differ.
		/// </summary>
		private void SetWidth(int Value)
		{
			if (fWidth != Value)
			{
				fWidth = Value;
				NotifyUpdated();
				if ((this.fQueryBuilder.fAddObjectForm != null) && (this.fQueryBuilder.fAddObjectForm.Width != fWidth))
				{
					fWidth = this.fQueryBuilder.fAddObjectForm.Width;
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

		/// <summary>
		/// ImageIndexQueries and the Show* flags are not copied.
		/// </summary>
		public override void Assign(object Source)
		{
			// Any other source type, including null, is ignored and leaves every setting
			// unchanged.
			if (Source is AddObjectFormOptions)
			{
				// The copies go through the public setters, so each value still gets the change
				// check and NotifyUpdated, bracketed by BeginUpdate and EndUpdate.
				BeginUpdate();
				Position = ((AddObjectFormOptions)Source).Position;
				ListViewStyle = ((AddObjectFormOptions)Source).ListViewStyle;
				ImageListSmall = ((AddObjectFormOptions)Source).ImageListSmall;					
				ImageListLarge = ((AddObjectFormOptions)Source).ImageListLarge;
				ImageIndexTables = ((AddObjectFormOptions)Source).ImageIndexTables;
				ImageIndexViews = ((AddObjectFormOptions)Source).ImageIndexViews;
				ImageIndexProcs = ((AddObjectFormOptions)Source).ImageIndexProcs;
				MinimumSize = ((AddObjectFormOptions)Source).MinimumSize;
				// Width and Height are read through the source's getters, so when the source's
				// dialog is open outside design mode, the live form size is what gets copied.
				Width = ((AddObjectFormOptions)Source).Width;
				Height = ((AddObjectFormOptions)Source).Height;
				EndUpdate();
			}
		}
	}	
}
