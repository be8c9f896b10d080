using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.ColorPickerItem
{
	/// <summary>
	/// The dialog where the user makes a color from its red, green and blue parts.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomColorDialogMetro: Form
	{
		#region Fields
		private readonly NumericUpDown m_Red;
		private readonly NumericUpDown m_Green;
		private readonly NumericUpDown m_Blue;
		private readonly Panel m_Preview;
		private readonly Panel m_Current;
		private bool m_Updating=false;
		#endregion

		public CustomColorDialogMetro()
		{
			Text="Colors";
			FormBorderStyle=FormBorderStyle.FixedDialog;
			MinimizeBox=false;
			MaximizeBox=false;
			ShowInTaskbar=false;
			ClientSize=new Size(260, 170);

			m_Red=AddPart("Red:", 12);
			m_Green=AddPart("Green:", 42);
			m_Blue=AddPart("Blue:", 72);

			m_Preview=new Panel {Location=new Point(170, 12), Size=new Size(76, 40), BorderStyle=BorderStyle.FixedSingle};
			m_Current=new Panel {Location=new Point(170, 52), Size=new Size(76, 40), BorderStyle=BorderStyle.FixedSingle};
			Controls.Add(m_Preview);
			Controls.Add(m_Current);

			var ok=new Button {Text="OK", DialogResult=DialogResult.OK, Location=new Point(90, 130), Size=new Size(75, 25)};
			var cancel=new Button {Text="Cancel", DialogResult=DialogResult.Cancel, Location=new Point(171, 130), Size=new Size(75, 25)};
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton=ok;
			CancelButton=cancel;
		}

		#region Properties
		/// <summary>
		/// Gets or sets the color before the change, shown beside the new one.
		/// </summary>
		public Color CurrentColor
		{
			get {return m_Current.BackColor;}
			set {m_Current.BackColor=value;}
		}

		/// <summary>
		/// Gets the color the user made.
		/// </summary>
		public Color NewColor { get; private set; } = Color.Empty;
		#endregion

		#region Methods
		/// <summary>
		/// Sets the color the dialog starts with.
		/// </summary>
		public void SetNewColor(Color color, bool updateParts)
		{
			NewColor=color;
			m_Preview.BackColor=color;
			if(!updateParts) return;
			m_Updating=true;
			m_Red.Value=color.R;
			m_Green.Value=color.G;
			m_Blue.Value=color.B;
			m_Updating=false;
		}

		private NumericUpDown AddPart(string label, int y)
		{
			Controls.Add(new Label {Text=label, Location=new Point(12, y+3), AutoSize=true});
			var box=new NumericUpDown {Minimum=0, Maximum=255, Location=new Point(70, y), Width=80};
			box.ValueChanged+=Part_ValueChanged;
			Controls.Add(box);
			return box;
		}

		private void Part_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating) return;
			SetNewColor(Color.FromArgb((int)m_Red.Value, (int)m_Green.Value, (int)m_Blue.Value), false);
		}
		#endregion
	}
}
