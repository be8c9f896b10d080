/*
 * Shows a scrollable picker of map styles grouped into six collapsible region boxes, each filled
 * with large thumbnail tiles the first time its collapsed state changes. Build must be called
 * before use: it stores the map and designer form, attaches one-shot handlers, restores each box's
 * collapsed state from settings and forces open the box holding the current map. Clicking a
 * MapButton checks it, asks the owning control to uncheck the previous selection, then writes the
 * new map ID into the shared StiMap and refreshes the designer form's preview and grid.
 * SaveSettings writes the box states back to the settings store.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Map.Design
{
	/// <summary>
	/// The map and designer form stay null until Build assigns them; tiles, which read them, are
	/// only created by handlers that Build attaches.
	/// </summary>
	[ToolboxItem(false)]
	public class StiMapSelectionControl : System.Windows.Forms.UserControl
	{
		#region Class MapButton
		/// <summary>
		/// A fixed-size tile that draws a caption strip, a framed thumbnail and a selected or hover
		/// background, and passes clicks to its owning selection control.
		/// </summary>
		[ToolboxItem(false)]
		public class MapButton :  System.Windows.Forms.Control
		{
			#region Fields
			/// <summary>
			/// Set on mouse down and cleared by the owner when another tile is chosen; when true
			/// the checked background is painted, and it takes precedence over hover.
			/// </summary>
			public bool IsChecked;
			public Image IconNormal;
			/// <summary>
			/// This is the image OnPaint draws, scaled into the 170 by 170 frame.
			/// </summary>
			public Image IconPressed;
            /// <summary>
            /// Map style this tile applies through the owner's SelectMapStyle.
            /// </summary>
            private StiMapID mapId;
            private StiMapSelectionControl mapSelection;
            /// <summary>
            /// True between mouse enter and leave so OnPaint can draw the lighter background.
            /// </summary>
            private bool isMouseOver;
            private Color imageBorderColor = ColorTranslator.FromHtml("#c6c6c6");
			#endregion

		    #region Methods
            /// <summary>
            /// Size is fixed here and position is set by CreateButton; the column and row steps
            /// used there are derived from this 187 by 203 size.
            /// </summary>
            public MapButton(StiMapSelectionControl mapSelection, StiMapID mapId)
			{
                this.mapSelection = mapSelection;
				this.Width = 187;
				this.Height = 203;

			    this.mapId = mapId;
			}

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                this.isMouseOver = true;
                this.Invalidate();
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                this.isMouseOver = false;
                this.Invalidate();
            }

            /// <summary>
            /// Checks this tile first, then lets the owner clear the previously checked tile, then
            /// applies the map; the owner skips this tile by reference so it is not cleared as
            /// well.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                this.IsChecked = true;
                this.Invalidate();

                this.mapSelection.UpdateButtonsState(this);
                this.mapSelection.SelectMapStyle(this.mapId);
            }

            /// <summary>
            /// A double click follows a mouse down that already applied the map, so SelectMapStyle
            /// normally finds the ID unchanged here and does nothing.
            /// </summary>
            protected override void OnDoubleClick(EventArgs e)
            {
                base.OnDoubleClick(e);
                this.mapSelection.SelectMapStyle(this.mapId);
            }
            
			protected override void OnPaint(PaintEventArgs pevent)
			{
				base.OnPaint (pevent);
				Graphics g = pevent.Graphics;

                // A checked tile gets the darker fill even while hovered; a tile that is neither
                // gets no background.
                if (this.IsChecked)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, 163, 189, 227)))
                    using (var borderPen = new Pen(Color.FromArgb(255, 181, 193, 206)))
                    {
                        // DrawRectangle covers width plus one and height plus one pixels, so the
                        // outline uses Height - 1 to keep its bottom edge inside the control,
                        // while the fill uses the full height.
                        g.FillRectangle(brush, 0, 0, this.Width - 2, this.Height);
                        g.DrawRectangle(borderPen, 0, 0, this.Width - 2, this.Height - 1);
                    }
                }
                else if(this.isMouseOver)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, 213, 225, 242)))
                    using (var borderPen = new Pen(Color.FromArgb(255, 181, 193, 206)))
                    {
                        g.FillRectangle(brush, 0, 0, this.Width - 2, this.Height);
                        g.DrawRectangle(borderPen, 0, 0, this.Width - 2, this.Height - 1);
                    }
                }

                using (var borderPen = new Pen(this.imageBorderColor))
                {
                    // The frame spans 7 to 178 across and 23 to 194 down, one pixel around the 170
                    // by 170 image drawn at 8,24.
                    g.DrawRectangle(borderPen, 7, 23, 171, 171);
                }

                g.DrawImage(this.IconPressed, 8, 24, 170, 170);

                // The caption is centered in the 23 pixel strip above the frame.
                if (this.Text != null)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, 68, 68, 68)))
                    using (var format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        g.DrawString(this.Text, this.Font, brush, new RectangleF(0, 0, this.Width - 3, 23), format);

                    }   
                }
            }
			#endregion
		}
		#endregion

		#region Fields
		private PriviVelSelectGroupBox expanderWorld;
        private PriviVelSelectGroupBox expanderNorthAmerica;
        private PriviVelSelectGroupBox expanderSouthAmerica;
        private PriviVelSelectGroupBox expanderEurope;
        private PriviVelSelectGroupBox expanderOceania;
        private PriviVelSelectGroupBox expanderAsia;

        private StiMapDesignerForm MapDesignerForm = null;
        private StiMap Map;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Methods
		public StiMapSelectionControl()
		{
			InitializeComponent();				
		}
		
		/// <summary>
		/// Stores the map and form used by later clicks, then sets up each box in the same order:
		/// collapse it, attach its one-shot handler, then apply the saved state.
		/// </summary>
		internal void Build(StiMap map, StiMapDesignerForm mapDesignerForm)
		{
			this.Map = map;
			this.MapDesignerForm = mapDesignerForm;

			// The handler is attached only after this first assignment, so this assignment cannot
			// run it; only the later assignments below can.
			this.expanderWorld.Collapsed = true;
			this.expanderWorld.CollapsedChange += OnWorldCollapsedChange;

            this.expanderNorthAmerica.Collapsed = true;
            this.expanderNorthAmerica.CollapsedChange += OnNorthAmericaCollapsedChange;

            this.expanderSouthAmerica.Collapsed = true;
            this.expanderSouthAmerica.CollapsedChange += OnSouthAmericaCollapsedChange;

            this.expanderEurope.Collapsed = true;
            this.expanderEurope.CollapsedChange += OnEuropeCollapsedChange;

            this.expanderOceania.Collapsed = true;
            this.expanderOceania.CollapsedChange += OnOceaniaCollapsedChange;

            this.expanderAsia.Collapsed = true;
            this.expanderAsia.CollapsedChange += OnAsiaCollapsedChange;


            // SaveSettings writes each Collapsed value under these keys, so the value is read
            // straight back into Collapsed; a missing key yields false.
            this.expanderWorld.Collapsed = StiSettings.GetBool("MapDesigner", "WorldExpanded", false);
            this.expanderNorthAmerica.Collapsed = StiSettings.GetBool("MapDesigner", "NorthAmericaExpanded", false);
            this.expanderSouthAmerica.Collapsed = StiSettings.GetBool("MapDesigner", "SouthAmericaExpanded", false);
            this.expanderEurope.Collapsed = StiSettings.GetBool("MapDesigner", "EuropeExpanded", false);
            this.expanderOceania.Collapsed = StiSettings.GetBool("MapDesigner", "OceaniaExpanded", false);
            this.expanderAsia.Collapsed = StiSettings.GetBool("MapDesigner", "AsiaExpanded", false);

            // The box containing the current map is opened whatever was saved; for example a map
            // of Italy opens Europe. A map ID not listed here leaves every box as restored.
            switch (this.Map.MapID)
            {
                case StiMapID.World:
                    this.expanderWorld.Collapsed = false;
                    break;

                case StiMapID.NorthAmerica:
                case StiMapID.UnitedStates:
                    this.expanderNorthAmerica.Collapsed = false;
                    break;

                case StiMapID.SouthAmerica:
                    this.expanderSouthAmerica.Collapsed = false;
                    break;

                case StiMapID.Europe:
                case StiMapID.Germany:
                case StiMapID.Moscow:
                case StiMapID.France:
                case StiMapID.Italy:
                case StiMapID.Spain:
                case StiMapID.GreatBritain:
                case StiMapID.UnitedKingdom:
                    this.expanderEurope.Collapsed = false;
                    break;

                case StiMapID.Oceania:
                    this.expanderOceania.Collapsed = false;
                    break;

                case StiMapID.Asia:
                    this.expanderAsia.Collapsed = false;
                    break;
            }
		}

		/// <summary>
		/// Stores each box's Collapsed value under the keys Build reads, then persists the store.
		/// </summary>
		internal void SaveSettings()
		{
			StiSettings.Set("MapDesigner", "WorldExpanded", this.expanderWorld.Collapsed);
            StiSettings.Set("MapDesigner", "NorthAmericaExpanded", this.expanderNorthAmerica.Collapsed);
            StiSettings.Set("MapDesigner", "SouthAmericaExpanded", this.expanderSouthAmerica.Collapsed);
            StiSettings.Set("MapDesigner", "EuropeExpanded", this.expanderEurope.Collapsed);
            StiSettings.Set("MapDesigner", "OceaniaExpanded", this.expanderOceania.Collapsed);
            StiSettings.Set("MapDesigner", "AsiaExpanded", this.expanderAsia.Collapsed);

            StiSettings.Save();
		}

        /// <summary>
        /// Icons are looked up by the enum name plus a suffix, so a map ID named Europe needs
        /// resources named EuropeNormal and EuropeMouseOver; the caption is the same enum name. The
        /// tile starts checked only if it matches the current map.
        /// </summary>
        private void CreateButton(StiMapID mapId, PriviVelSelectGroupBox groupBox, int left, int top)
		{
            var mapIdString = mapId.ToString();

            var none = new MapButton(this, mapId)
            {
                IsChecked = mapId == this.Map.MapID,
                Tag = mapId,
                Text = mapId.ToString(),
                IconNormal = (Bitmap)Stimulsoft.Report.Design.Images.MapResource.ResourceManager.GetObject(mapIdString + "Normal", Stimulsoft.Report.Design.Images.MapResource.Culture),
                IconPressed = (Bitmap)Stimulsoft.Report.Design.Images.MapResource.ResourceManager.GetObject(mapIdString + "MouseOver", Stimulsoft.Report.Design.Images.MapResource.Culture),
                Left = left,
                Top = top
            };

			groupBox.Controls.Add(none);
		}

        /// <summary>
        /// Clears the first checked tile other than newButton, searching the boxes from World to
        /// Asia, and returns at once, so it relies on at most one other tile being checked.
        /// </summary>
        private void UpdateButtonsState(MapButton newButton)
        {
            foreach (MapButton button in this.expanderWorld.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
            foreach (MapButton button in this.expanderNorthAmerica.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
            foreach (MapButton button in this.expanderSouthAmerica.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
            foreach (MapButton button in this.expanderEurope.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
            foreach (MapButton button in this.expanderOceania.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
            foreach (MapButton button in this.expanderAsia.Controls)
            {
                if (button.IsChecked && button != newButton)
                {
                    button.IsChecked = false;
                    button.Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing if the ID is already selected. Otherwise it switches the map, clears its
        /// MapData, resets the grid defaults from the form's MapData and repaints the preview
        /// before and after that reset.
        /// </summary>
        private void SelectMapStyle(StiMapID mapId)
        {
            if (mapId != this.Map.MapID)
            {
                this.Map.MapID = mapId;
                this.Map.MapData = null;

                this.MapDesignerForm.mapVisualControl.Invalidate();
                this.MapDesignerForm.mapTabGridControl.SetDefaultValues(this.MapDesignerForm.MapData);
                this.MapDesignerForm.mapVisualControl.Invalidate();
            }
        }
        
        /// <summary>
        /// Runs once: it detaches itself, so later collapse changes keep the existing tile instead
        /// of adding duplicates. Height 250 fits one row, since top 32 plus tile height 203 gives
        /// 235.
        /// </summary>
        private void OnWorldCollapsedChange(object sender, EventArgs e)
		{
			this.expanderWorld.CollapsedChange -= OnWorldCollapsedChange;
            this.expanderWorld.Height = 250;

            CreateButton(StiMapID.World, this.expanderWorld, 8, 32);
        }

        private void OnNorthAmericaCollapsedChange(object sender, EventArgs e)
        {
            this.expanderNorthAmerica.CollapsedChange -= OnNorthAmericaCollapsedChange;
            this.expanderNorthAmerica.Height = 250;

            CreateButton(StiMapID.NorthAmerica, this.expanderNorthAmerica, 8, 32);
            // Columns step by 192, the 187 pixel tile width plus a 5 pixel gap, so the second
            // column starts at 8 + 192 = 200.
            CreateButton(StiMapID.UnitedStates, this.expanderNorthAmerica, 200, 32);
        }

        private void OnSouthAmericaCollapsedChange(object sender, EventArgs e)
        {
            this.expanderSouthAmerica.CollapsedChange -= OnSouthAmericaCollapsedChange;
            this.expanderSouthAmerica.Height = 250;

            CreateButton(StiMapID.SouthAmerica, this.expanderSouthAmerica, 8, 32);
        }

        private void OnEuropeCollapsedChange(object sender, EventArgs e)
        {
            this.expanderEurope.CollapsedChange -= OnEuropeCollapsedChange;
            // Eight tiles need two rows: the second row starts at 32 + 207 = 239 and ends at 239 +
            // 203 = 442, inside the 460 height.
            this.expanderEurope.Height = 460;

            CreateButton(StiMapID.Europe, this.expanderEurope, 8, 32);
            CreateButton(StiMapID.Germany, this.expanderEurope, 200, 32);
            CreateButton(StiMapID.Moscow, this.expanderEurope, 392, 32);
            CreateButton(StiMapID.France, this.expanderEurope, 584, 32);
            CreateButton(StiMapID.Italy, this.expanderEurope, 776, 32);
            // Five columns fill the first row, the last ending at 776 + 187 = 963, so the sixth
            // tile wraps to the start of the second row.
            CreateButton(StiMapID.Spain, this.expanderEurope, 8, 239);
            CreateButton(StiMapID.GreatBritain, this.expanderEurope, 200, 239);
            CreateButton(StiMapID.UnitedKingdom, this.expanderEurope, 392, 239);
        }

        private void OnOceaniaCollapsedChange(object sender, EventArgs e)
        {
            this.expanderOceania.CollapsedChange -= OnOceaniaCollapsedChange;
            this.expanderOceania.Height = 250;

            CreateButton(StiMapID.Oceania, this.expanderOceania, 8, 32);
        }

        private void OnAsiaCollapsedChange(object sender, EventArgs e)
        {
            this.expanderAsia.CollapsedChange -= OnAsiaCollapsedChange;
            this.expanderAsia.Height = 250;

            CreateButton(StiMapID.Asia, this.expanderAsia, 8, 32);
        }
        #endregion

        #region Methods.Designer generated code
        /// <summary>
        /// Disposes the designer container; the tiles sit in the group boxes' control collections,
        /// and the base Control disposal disposes child controls along with their parents.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.expanderWorld = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.expanderNorthAmerica = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.expanderSouthAmerica = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.expanderEurope = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.expanderOceania = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.expanderAsia = new Stimulsoft.Controls.PriviVelSelectGroupBox();
            this.SuspendLayout();
            // 
            // expanderWorld
            // 
            this.expanderWorld.AllowCollapse = true;
            this.expanderWorld.BackColor = System.Drawing.Color.White;
            this.expanderWorld.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderWorld.Location = new System.Drawing.Point(0, 0);
            this.expanderWorld.Name = "expanderWorld";
            this.expanderWorld.ResHeight = 100;
            this.expanderWorld.Size = new System.Drawing.Size(841, 100);
            this.expanderWorld.TabIndex = 35;
            this.expanderWorld.TabStop = false;
            this.expanderWorld.Text = "World";
            // 
            // expanderNorthAmerica
            // 
            this.expanderNorthAmerica.AllowCollapse = true;
            this.expanderNorthAmerica.BackColor = System.Drawing.Color.White;
            this.expanderNorthAmerica.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderNorthAmerica.Location = new System.Drawing.Point(0, 100);
            this.expanderNorthAmerica.Name = "expanderNorthAmerica";
            this.expanderNorthAmerica.ResHeight = 100;
            this.expanderNorthAmerica.Size = new System.Drawing.Size(841, 100);
            this.expanderNorthAmerica.TabIndex = 36;
            this.expanderNorthAmerica.TabStop = false;
            this.expanderNorthAmerica.Text = "North America";
            // 
            // expanderSouthAmerica
            // 
            this.expanderSouthAmerica.AllowCollapse = true;
            this.expanderSouthAmerica.BackColor = System.Drawing.Color.White;
            this.expanderSouthAmerica.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderSouthAmerica.Location = new System.Drawing.Point(0, 200);
            this.expanderSouthAmerica.Name = "expanderSouthAmerica";
            this.expanderSouthAmerica.ResHeight = 100;
            this.expanderSouthAmerica.Size = new System.Drawing.Size(841, 100);
            this.expanderSouthAmerica.TabIndex = 37;
            this.expanderSouthAmerica.TabStop = false;
            this.expanderSouthAmerica.Text = "South America";
            // 
            // expanderEurope
            // 
            this.expanderEurope.AllowCollapse = true;
            this.expanderEurope.BackColor = System.Drawing.Color.White;
            this.expanderEurope.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderEurope.Location = new System.Drawing.Point(0, 300);
            this.expanderEurope.Name = "expanderEurope";
            this.expanderEurope.ResHeight = 100;
            this.expanderEurope.Size = new System.Drawing.Size(841, 100);
            this.expanderEurope.TabIndex = 38;
            this.expanderEurope.TabStop = false;
            this.expanderEurope.Text = "Europe";
            // 
            // expanderOceania
            // 
            this.expanderOceania.AllowCollapse = true;
            this.expanderOceania.BackColor = System.Drawing.Color.White;
            this.expanderOceania.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderOceania.Location = new System.Drawing.Point(0, 400);
            this.expanderOceania.Name = "expanderOceania";
            this.expanderOceania.ResHeight = 100;
            this.expanderOceania.Size = new System.Drawing.Size(841, 100);
            this.expanderOceania.TabIndex = 39;
            this.expanderOceania.TabStop = false;
            this.expanderOceania.Text = "Oceania";
            // 
            // expanderAsia
            // 
            this.expanderAsia.AllowCollapse = true;
            this.expanderAsia.BackColor = System.Drawing.Color.White;
            this.expanderAsia.Dock = System.Windows.Forms.DockStyle.Top;
            this.expanderAsia.Location = new System.Drawing.Point(0, 500);
            this.expanderAsia.Name = "expanderAsia";
            this.expanderAsia.ResHeight = 100;
            this.expanderAsia.Size = new System.Drawing.Size(841, 100);
            this.expanderAsia.TabIndex = 40;
            this.expanderAsia.TabStop = false;
            this.expanderAsia.Text = "Asia";
            // 
            // StiMapSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.expanderAsia);
            this.Controls.Add(this.expanderOceania);
            this.Controls.Add(this.expanderEurope);
            this.Controls.Add(this.expanderSouthAmerica);
            this.Controls.Add(this.expanderNorthAmerica);
            this.Controls.Add(this.expanderWorld);
            this.Name = "StiMapSelectionControl";
            this.Size = new System.Drawing.Size(841, 671);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
