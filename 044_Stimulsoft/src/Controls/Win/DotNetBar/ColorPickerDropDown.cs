using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A button that opens a palette of colors; the chosen color becomes SelectedColor.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ColorPickerDropDown: ButtonItem
	{
		#region Fields
		private static readonly Color[] m_Palette=
		{
			Color.White, Color.Black, Color.FromArgb(238, 236, 225), Color.FromArgb(31, 73, 125), Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89), Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70),
			Color.FromArgb(242, 242, 242), Color.FromArgb(127, 127, 127), Color.FromArgb(221, 217, 195), Color.FromArgb(198, 217, 240), Color.FromArgb(219, 229, 241), Color.FromArgb(242, 220, 219), Color.FromArgb(235, 241, 221), Color.FromArgb(229, 224, 236), Color.FromArgb(219, 238, 243), Color.FromArgb(253, 234, 218),
			Color.FromArgb(216, 216, 216), Color.FromArgb(89, 89, 89), Color.FromArgb(196, 189, 151), Color.FromArgb(141, 179, 226), Color.FromArgb(184, 204, 228), Color.FromArgb(229, 185, 183), Color.FromArgb(215, 227, 188), Color.FromArgb(204, 193, 217), Color.FromArgb(183, 221, 232), Color.FromArgb(251, 213, 181),
			Color.FromArgb(191, 191, 191), Color.FromArgb(63, 63, 63), Color.FromArgb(147, 137, 83), Color.FromArgb(84, 141, 212), Color.FromArgb(149, 179, 215), Color.FromArgb(217, 150, 148), Color.FromArgb(195, 214, 155), Color.FromArgb(178, 162, 199), Color.FromArgb(146, 205, 220), Color.FromArgb(250, 192, 143),
			Color.FromArgb(192, 0, 0), Color.Red, Color.FromArgb(255, 192, 0), Color.Yellow, Color.FromArgb(146, 208, 80), Color.FromArgb(0, 176, 80), Color.FromArgb(0, 176, 240), Color.FromArgb(0, 112, 192), Color.FromArgb(0, 32, 96), Color.FromArgb(112, 48, 160)
		};
		private const int CellSize=16;
		private const int Columns=10;
		private Color m_SelectedColor=Color.Empty;
		#endregion

		#region Constructors
		public ColorPickerDropDown()
		{
			ShowArrow=true;
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the user has chosen a color.
		/// </summary>
		public event EventHandler SelectedColorChanged;

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the chosen color.
		/// </summary>
		public Color SelectedColor
		{
			get {return m_SelectedColor;}
			set
			{
				m_SelectedColor=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the part of the image that shows the chosen color.
		/// </summary>
		public Rectangle SelectedColorImageRectangle { get; set; } = Rectangle.Empty;

		private Image m_ColorIcon;
		/// <summary>
		/// Gets or sets the icon of the button; a bar of the chosen color is drawn under it.
		/// </summary>
		[DefaultValue(null)]
		public Image ColorIcon
		{
			get {return m_ColorIcon;}
			set
			{
				m_ColorIcon=value;
				Image=value;
			}
		}

		[DefaultValue(true)]
		public bool DisplayMoreColors { get; set; } = true;

		/// <summary>
		/// Gets or sets the caption of the palette's line that opens the custom color dialog.
		/// </summary>
		[DefaultValue("More Colors...")]
		public string MoreColorsText { get; set; } = "More Colors...";

		[DefaultValue(true)]
		public bool DisplayThemeColors { get; set; } = true;

		[DefaultValue(true)]
		public bool DisplayStandardColors { get; set; } = true;
		#endregion

		#region Methods
		/// <summary>
		/// Opens the palette at a point of the screen.
		/// </summary>
		public override void Popup(Point screenPoint)
		{
			var rows=(m_Palette.Length+Columns-1)/Columns;
			var panel=new Panel {Size=new Size(Columns*CellSize+4, rows*CellSize+4+(DisplayMoreColors ? 22 : 0))};
			var dropDown=new ToolStripDropDown {Padding=Padding.Empty};
			panel.Paint+=(s, e) =>
			{
				for(var index=0; index<m_Palette.Length; index++)
				{
					var rect=CellBounds(index);
					using(var brush=new SolidBrush(m_Palette[index])) e.Graphics.FillRectangle(brush, rect);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
				}
				if(DisplayMoreColors)
					TextRenderer.DrawText(e.Graphics, MoreColorsText, panel.Font, new Rectangle(2, rows*CellSize+4, panel.Width-4, 20), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
			};
			panel.MouseUp+=(s, e) =>
			{
				for(var index=0; index<m_Palette.Length; index++)
				{
					if(!CellBounds(index).Contains(e.Location)) continue;
					dropDown.Close();
					ChooseColor(m_Palette[index]);
					return;
				}
				if(DisplayMoreColors && e.Y>rows*CellSize+4)
				{
					dropDown.Close();
					using(var dialog=new ColorPickerItem.CustomColorDialogMetro())
					{
						dialog.CurrentColor=SelectedColor;
						dialog.SetNewColor(SelectedColor.IsEmpty ? Color.White : SelectedColor, true);
						if(dialog.ShowDialog()==DialogResult.OK && !dialog.NewColor.IsEmpty) ChooseColor(dialog.NewColor);
					}
				}
			};
			dropDown.Items.Add(new ToolStripControlHost(panel) {Margin=Padding.Empty, Padding=Padding.Empty, AutoSize=false, Size=panel.Size});
			dropDown.Closed+=(s, e) =>
			{
				MenuPanel.ReleaseKeyboard(dropDown);
				BeginDispose(dropDown);
			};
			dropDown.Show(screenPoint);
		}

		private static Rectangle CellBounds(int index)
		{
			return new Rectangle(2+index%Columns*CellSize, 2+index/Columns*CellSize, CellSize-2, CellSize-2);
		}

		private static void BeginDispose(ToolStripDropDown dropDown)
		{
			var timer=new Timer {Interval=1};
			timer.Tick+=(s, e) =>
			{
				timer.Dispose();
				dropDown.Dispose();
			};
			timer.Start();
		}

		private void ChooseColor(Color color)
		{
			SelectedColor=color;
			OnSelectedColorChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Draws the button, then the chosen color in the part of the image that shows it
		/// (SelectedColorImageRectangle) or, under a ColorIcon, as a bar at the bottom of the image.
		/// </summary>
		public override void Paint(ItemPaintArgs e)
		{
			base.Paint(e);
			if(Image==null || SelectedColor.IsEmpty || m_ColorIcon==null && SelectedColorImageRectangle.IsEmpty) return;
			var bounds=Bounds;
			var image=ImagePosition==eImagePosition.Top && !IsOnMenu ?
				new Rectangle(bounds.X+(bounds.Width-ImageSize.Width)/2, bounds.Y+4, ImageSize.Width, ImageSize.Height) :
				new Rectangle(bounds.X+4, bounds.Y+(bounds.Height-ImageSize.Height)/2, ImageSize.Width, ImageSize.Height);
			var rect=SelectedColorImageRectangle.IsEmpty ? new Rectangle(image.X, image.Bottom-3, image.Width, 3) :
				new Rectangle(image.X+SelectedColorImageRectangle.X, image.Y+SelectedColorImageRectangle.Y, SelectedColorImageRectangle.Width, SelectedColorImageRectangle.Height);
			using(var brush=new SolidBrush(SelectedColor))
				e.Graphics.FillRectangle(brush, rect);
		}

		protected virtual void OnSelectedColorChanged(EventArgs e)
		{
			SelectedColorChanged?.Invoke(this, e);
		}

		protected internal override void InternalMouseDown(MouseEventArgs e)
		{
			base.InternalMouseDown(e);
			if(e.Button!=MouseButtons.Left || !Enabled || SubItems.Count>0) return;
			if(AutoExpandOnClick || e.X>=Bounds.Right-SystemInformation.VerticalScrollBarWidth)
			{
				var container=ContainerControl;
				if(container!=null) Popup(container.PointToScreen(new Point(Bounds.Left, Bounds.Bottom)));
			}
		}
		#endregion
	}
}
