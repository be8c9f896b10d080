using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The application (File) button of a ribbon: a button whose sub items form the application menu,
	/// or which shows the back stage of the ribbon.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ApplicationButton: ButtonItem
	{
		private bool m_BackstageExpanded=false;

		public ApplicationButton()
		{
			AutoExpandOnClick=true;
		}

		/// <summary>
		/// Gets or sets whether the button is drawn as the round Office 2007 start button.
		/// </summary>
		[DefaultValue(false)]
		public bool Office2007StartButton { get; set; }

		/// <summary>
		/// Gets or sets whether the sub items open in the back stage of the ribbon.
		/// </summary>
		[DefaultValue(false)]
		public bool BackstageTabEnabled { get; set; }

		/// <summary>
		/// Gets or sets the tab control of the back stage: with BackstageTabEnabled it covers the form of the
		/// ribbon while the button is expanded, and no menu opens.
		/// </summary>
		[DefaultValue(null)]
		public SuperTabControl BackstageTab { get; set; }

		private bool IsBackstage
		{
			get {return BackstageTabEnabled && BackstageTab!=null;}
		}

		/// <summary>
		/// Gets or sets whether the popup of the button, or its back stage, is open.
		/// </summary>
		public override bool Expanded
		{
			get {return IsBackstage ? m_BackstageExpanded : base.Expanded;}
			set
			{
				if(!IsBackstage)
				{
					base.Expanded=value;
					return;
				}
				if(value==m_BackstageExpanded) return;
				var form=ContainerControl?.FindForm();
				if(value && form==null) return;

				m_BackstageExpanded=value;
				if(value)
				{
					BackstageTab.Parent=form;
					BackstageTab.Dock=DockStyle.Fill;
					BackstageTab.BringToFront();
				}
				BackstageTab.Visible=value;
				OnExpandChange(EventArgs.Empty);
				Invalidate();
			}
		}

		protected internal override void InternalMouseDown(MouseEventArgs e)
		{
			base.InternalMouseDown(e);
			// A click opens and closes the back stage; the base opens only the sub items it shows.
			if(IsBackstage && !ShowSubItems && e.Button==MouseButtons.Left && Enabled) Expanded=!Expanded;
		}
	}
}
