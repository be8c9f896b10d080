/*
 * A Windows Forms panel that shows a chart series' conditions as editable rows and writes the
 * edits back into the collection it was given. Init stores the collection and the series, and
 * Build turns each condition into one StiChartConditionZoneControl row, using StiFilterHelper to
 * change the item, condition and data type enums into localized text. The toolbar buttons add a
 * default row or remove the focused one. Edits live only in the rows until AddConditions or
 * GetConditions clears the stored collection and refills it from the row texts. The series type
 * decides which item choices and marker controls each row offers.
 */
namespace Stimulsoft.Report.Design.Chart.Editor
{
	[System.ComponentModel.ToolboxItem(false)]
	public class StiCloudChartConditionsCollectionControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The collection passed to Init, which AddConditions clears and refills in place, so the
		/// caller's own object changes. It is null until Init runs, and GetConditions checks for
		/// that.
		/// </summary>
		private Stimulsoft.Report.Chart.StiChartConditionsCollection conditions;

		/// <summary>
		/// Used only to shape the rows: a line series shows the marker controls, a financial series
		/// offers open, close, low and high, and a range series adds an end value.
		/// </summary>
		private Stimulsoft.Report.Chart.StiSeries series;

		private System.ComponentModel.IContainer components;

		private Stimulsoft.Controls.StiToolButton buttonRemove;

		private Stimulsoft.Controls.StiToolButton buttonAdd;

		private Stimulsoft.Report.Design.Controls.StiZoneContainerControl panelConditions;

		private Stimulsoft.Controls.StiToolBar toolBar;

		public StiCloudChartConditionsCollectionControl()
		{
			this.InitializeComponent();
			// When DesignMode is true, the texts and resource images set in InitializeComponent
			// are left as they are.
			if (base.DesignMode)
			{
				return;
			}
			this.Localize();
			this.DoScaling();
		}

		internal void Localize()
		{
			((System.Windows.Forms.Control)this.buttonAdd).Text = Stimulsoft.Base.Localization.StiLocalization.Get("Chart", "AddCondition");
			((System.Windows.Forms.Control)this.buttonRemove).Text = Stimulsoft.Base.Localization.StiLocalization.Get("Chart", "RemoveCondition");
		}

		private void DoScaling()
		{
			((System.Windows.Forms.ButtonBase)this.buttonAdd).Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewCondition(Stimulsoft.Base.StiImageSize.Normal, true);
			((System.Windows.Forms.ButtonBase)this.buttonRemove).Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove(Stimulsoft.Base.StiImageSize.Normal, true);
		}

		/// <summary>
		/// Init must run before AddConditions, because AddConditions calls Clear on the stored
		/// collection and a null field throws there. Build runs at once, so the rows show the
		/// collection as it is now.
		/// </summary>
		internal void Init(Stimulsoft.Report.Chart.StiChartConditionsCollection conditions, Stimulsoft.Report.Chart.StiSeries series)
		{
			this.conditions = conditions;
			this.series = series;
			this.Build();
		}

		/// <summary>
		/// Removes the rows but leaves the collection alone. If AddConditions runs after this, it
		/// leaves the collection empty.
		/// </summary>
		internal void Clean()
		{
			((System.Windows.Forms.Control)this.panelConditions).Controls.Clear();
		}

		private void AddLevel()
		{
			// A new row is white and uses Argument, Equal To, String, an empty value, a circle
			// marker and angle 0.
			this.AddLevel(System.Drawing.Color.White, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"), Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty, Stimulsoft.Report.Chart.StiMarkerType.Circle, 0f);
		}

		/// <summary>
		/// Builds one row. The item, condition and dataType arguments are localized display
		/// strings, not enum values. When the series is not a line series, the marker combo stays
		/// hidden and empty, so AddConditions reads empty marker text and whatever value the angle
		/// control holds by default.
		/// </summary>
		private void AddLevel(System.Drawing.Color color, string item, string condition, string dataType, string value, Stimulsoft.Report.Chart.StiMarkerType markerType = Stimulsoft.Report.Chart.StiMarkerType.Circle, float angle = 0f)
		{
			Stimulsoft.Report.Chart.Design.StiChartConditionZoneControl sti = new Stimulsoft.Report.Chart.Design.StiChartConditionZoneControl();
			sti.colorBoxColor.SelectedColor = color;
			if (this.series is Stimulsoft.Report.Chart.IStiLineSeries)
			{
				((System.Windows.Forms.Control)sti.numericUpDownMarkerAngel).Visible = true;
				((System.Windows.Forms.Control)sti.comboBoxMarkerType).Visible = true;
				((System.Windows.Forms.Control)sti.labelMarkerType).Visible = true;
				((System.Windows.Forms.Control)sti.labelMarkerAngel).Visible = true;
				// Each enum value adds its localized name in enum order, so the selected index is
				// the position of the match. If markerType is the third value, it is selected as
				// index 2 right after it is added.
				foreach (Stimulsoft.Report.Chart.StiMarkerType type in System.Enum.GetValues(typeof(Stimulsoft.Report.Chart.StiMarkerType)))
				{
					sti.comboBoxMarkerType.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", string.Concat("StiMarkerType", type.ToString())));
					if (type != markerType)
					{
						continue;
					}
					((System.Windows.Forms.ListControl)sti.comboBoxMarkerType).SelectedIndex = sti.comboBoxMarkerType.Items.Count - 1;
				}
				// NumericUpDown throws ArgumentOutOfRangeException when the value lies outside its
				// Minimum and Maximum, so a stored angle must fit the control's range.
				sti.numericUpDownMarkerAngel.Value = (decimal)angle;
			}
			// Argument is always added last. A range series, for example, offers Value, Value End
			// and Argument.
			if (this.series is Stimulsoft.Report.Chart.IStiFinancialSeries)
			{
				sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
				sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
				sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
				sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
			}
			else
			{
				sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
				if (this.series is Stimulsoft.Report.Chart.IStiRangeSeries)
				{
					sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));
				}
			}
			sti.cbItem.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
			((System.Windows.Forms.Control)sti.cbItem).Text = item;
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
			sti.cbCondition.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
			((System.Windows.Forms.Control)sti.cbCondition).Text = condition;
			sti.cbDataType.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
			sti.cbDataType.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
			sti.cbDataType.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
			sti.cbDataType.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
			((System.Windows.Forms.Control)sti.cbDataType).Text = dataType;
			// The data type is compared as localized text, so it must be the exact string that
			// Build or the default row produces.
			if (dataType != Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
			{
				((System.Windows.Forms.Control)sti.tbValue).Text = value;
			}
			else
			{
				System.DateTime now = System.DateTime.Now;
				// If the text does not parse, TryParse sets now to DateTime.MinValue, so the
				// current time is taken again and an empty or malformed stored date shows as
				// the current date. The en-US culture matches the format AddConditions writes.
				if (!System.DateTime.TryParse(value, new System.Globalization.CultureInfo("en-US", false), System.Globalization.DateTimeStyles.None, out now))
				{
					now = System.DateTime.Now;
				}
				sti.dtpValue.Value = now;
			}
			((System.Windows.Forms.Control)sti).Width = 1;
			((System.Windows.Forms.Control)this.panelConditions).Controls.Add(sti);
		}

		private void Build()
		{
			((System.Windows.Forms.Control)this.panelConditions).Controls.Clear();
			// Rows are added in collection order, and AddConditions later reads them back in panel
			// order.
			foreach (Stimulsoft.Report.Chart.StiChartCondition condition in this.conditions)
			{
				string itemText = Stimulsoft.Report.Components.StiFilterHelper.ConvertItemToString(condition.Item);
				string conditionText = Stimulsoft.Report.Components.StiFilterHelper.ConvertConditionToString(condition.Condition);
				string dataTypeText = Stimulsoft.Report.Components.StiFilterHelper.ConvertDataTypeToString(condition.DataType);
				this.AddLevel(condition.Color, itemText, conditionText, dataTypeText, condition.Value, condition.MarkerType, condition.MarkerAngle);
			}
		}

		/// <summary>
		/// Rebuilds the whole collection from the rows. Any condition that has no row is lost.
		/// Every child of the panel is cast to StiChartConditionZoneControl, which holds because
		/// AddLevel adds only that type.
		/// </summary>
		internal void AddConditions()
		{
			this.conditions.Clear();
			foreach (Stimulsoft.Report.Chart.Design.StiChartConditionZoneControl control in (System.Windows.Forms.Layout.ArrangedElementCollection)((System.Windows.Forms.Control)this.panelConditions).Controls)
			{
				Stimulsoft.Report.Components.StiFilterItem filterItem = Stimulsoft.Report.Components.StiFilterHelper.ConvertStringToItem(((System.Windows.Forms.Control)control.cbItem).Text);
				Stimulsoft.Report.Components.StiFilterCondition filterCondition = Stimulsoft.Report.Components.StiFilterHelper.ConvertStringToCondition(((System.Windows.Forms.Control)control.cbCondition).Text);
				Stimulsoft.Report.Components.StiFilterDataType stiFilterDataType = Stimulsoft.Report.Components.StiFilterHelper.ConvertStringToDataType(((System.Windows.Forms.Control)control.cbDataType).Text);
				Stimulsoft.Report.Chart.StiMarkerType stiMarkerType = Stimulsoft.Report.Components.StiFilterHelper.ConvertStringToMarkerType(((System.Windows.Forms.Control)control.comboBoxMarkerType).Text);
				string shortDateString = null;
				// Only non-date values are stored as raw text from the text box. A date is turned
				// into text with a fixed culture, so that AddLevel can parse it back.
				if (stiFilterDataType != Stimulsoft.Report.Components.StiFilterDataType.DateTime)
				{
					shortDateString = ((System.Windows.Forms.Control)control.tbValue).Text;
				}
				else
				{
					// The thread culture is switched to en-US for the duration of
					// ToShortDateString only, and the finally block restores it even if formatting
					// throws. The short date form drops the time of day, so only the date survives
					// a save and reload.
					System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
					try
					{
						System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
						shortDateString = control.dtpValue.Value.ToShortDateString();
					}
					finally
					{
						System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
					}
				}
				// The constructor takes the data type before the condition, which is the reverse
				// of AddLevel's parameter order.
				this.conditions.Add(new Stimulsoft.Report.Chart.StiChartCondition(control.colorBoxColor.SelectedColor, filterItem, stiFilterDataType, filterCondition, shortDateString, stiMarkerType, (float)control.numericUpDownMarkerAngel.Value));
			}
		}

		/// <summary>
		/// The conditions of the rows (written into the collection given to Init); null before Init.
		/// </summary>
		internal Stimulsoft.Report.Chart.StiChartConditionsCollection GetConditions()
		{
			if (this.conditions == null)
			{
				return null;
			}
			// Each call rebuilds the collection from the current rows, so repeated calls replace
			// its contents and do not append to them.
			this.AddConditions();
			return this.conditions;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			this.AddLevel();
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			// The zone container decides which row counts as focused and removes it. The
			// collection is unchanged until AddConditions runs.
			this.panelConditions.RemoveFocused();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both buttons dock Left. Because buttonAdd is added after buttonRemove, it is laid out
		/// first at the left edge, which matches the locations 6 and 106. The texts and images set
		/// here are replaced by Localize and DoScaling unless DesignMode is set.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Stimulsoft.Report.Design.Chart.Editor.StiCloudChartConditionsCollectionControl));
			this.toolBar = new Stimulsoft.Controls.StiToolBar();
			this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
			this.buttonAdd = new Stimulsoft.Controls.StiToolButton();
			this.panelConditions = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
			((System.Windows.Forms.Control)this.toolBar).SuspendLayout();
			base.SuspendLayout();
			((System.Windows.Forms.Control)this.toolBar).Controls.Add(this.buttonRemove);
			((System.Windows.Forms.Control)this.toolBar).Controls.Add(this.buttonAdd);
			this.toolBar.ControlStyle = Stimulsoft.Controls.StiControlStyle.Office2013;
			((System.Windows.Forms.Control)this.toolBar).Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Null;
			((System.Windows.Forms.Control)this.toolBar).Location = new System.Drawing.Point(0, 0);
			((System.Windows.Forms.Control)this.toolBar).Name = "toolBar";
			((System.Windows.Forms.Control)this.toolBar).Padding = new System.Windows.Forms.Padding(6, 3, 3, 4);
			((System.Windows.Forms.Control)this.toolBar).Size = new System.Drawing.Size(500, 28);
			((System.Windows.Forms.Control)this.toolBar).TabIndex = 57;
			((System.Windows.Forms.Control)this.toolBar).Text = "stiToolBar1";
			((System.Windows.Forms.Control)this.buttonRemove).AutoSize = true;
			((System.Windows.Forms.Control)this.buttonRemove).Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRemove.Draw3DButton = false;
			this.buttonRemove.DropDownMenu = null;
			this.buttonRemove.HotDragDrop = false;
			((System.Windows.Forms.ButtonBase)this.buttonRemove).Image = (System.Drawing.Image)componentResourceManager.GetObject("buttonRemove.Image");
			((System.Windows.Forms.Control)this.buttonRemove).Location = new System.Drawing.Point(106, 3);
			((System.Windows.Forms.Control)this.buttonRemove).Name = "buttonRemove";
			((System.Windows.Forms.Control)this.buttonRemove).Size = new System.Drawing.Size(113, 21);
			((System.Windows.Forms.Control)this.buttonRemove).TabIndex = 1;
			((System.Windows.Forms.Control)this.buttonRemove).Text = "Delete Condition";
			((System.Windows.Forms.ButtonBase)this.buttonRemove).UseVisualStyleBackColor = false;
			((System.Windows.Forms.Control)this.buttonRemove).Click += new System.EventHandler(this.buttonRemove_Click);
			((System.Windows.Forms.Control)this.buttonAdd).AutoSize = true;
			((System.Windows.Forms.Control)this.buttonAdd).Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonAdd.Draw3DButton = false;
			this.buttonAdd.DropDownMenu = null;
			this.buttonAdd.HotDragDrop = false;
			((System.Windows.Forms.ButtonBase)this.buttonAdd).Image = (System.Drawing.Image)componentResourceManager.GetObject("buttonAdd.Image");
			((System.Windows.Forms.Control)this.buttonAdd).Location = new System.Drawing.Point(6, 3);
			((System.Windows.Forms.Control)this.buttonAdd).Name = "buttonAdd";
			((System.Windows.Forms.Control)this.buttonAdd).Size = new System.Drawing.Size(100, 21);
			((System.Windows.Forms.Control)this.buttonAdd).TabIndex = 0;
			((System.Windows.Forms.Control)this.buttonAdd).Text = "Add Condition";
			((System.Windows.Forms.ButtonBase)this.buttonAdd).UseVisualStyleBackColor = false;
			((System.Windows.Forms.Control)this.buttonAdd).Click += new System.EventHandler(this.buttonAdd_Click);
			((System.Windows.Forms.Control)this.panelConditions).Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			((System.Windows.Forms.ScrollableControl)this.panelConditions).AutoScroll = true;
			((System.Windows.Forms.Control)this.panelConditions).BackColor = System.Drawing.Color.White;
			((System.Windows.Forms.Control)this.panelConditions).Location = new System.Drawing.Point(3, 31);
			((System.Windows.Forms.Control)this.panelConditions).Name = "panelConditions";
			((System.Windows.Forms.Control)this.panelConditions).Padding = new System.Windows.Forms.Padding(2);
			this.panelConditions.ShowBorder = false;
			((System.Windows.Forms.Control)this.panelConditions).Size = new System.Drawing.Size(494, 366);
			((System.Windows.Forms.Control)this.panelConditions).TabIndex = 62;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			base.Controls.Add(this.panelConditions);
			base.Controls.Add(this.toolBar);
			base.Name = "StiCloudChartConditionsCollectionControl";
			base.Size = new System.Drawing.Size(500, 400);
			((System.Windows.Forms.Control)this.toolBar).ResumeLayout(false);
			((System.Windows.Forms.Control)this.toolBar).PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
