/*
 * Lays out the tabs of the strip and works out where each one goes. RecalcSize picks one of two
 * layout paths through IsContentManagedStyle, then clears m_NeedRecalcSize and calls
 * InvokeSizeRecalculated. The content-manager path builds a SerialContentLayoutManager and a
 * TabItemLayoutManager and sets them up from the style, the alignment and the tab layout type. It
 * then trims the display rectangle for each style, shifts it by the scroll offset and lays out a
 * copy of the tab collection. The resulting bounds go into m_TabItemsBounds, which
 * RecalcSizeTabSystemBox uses next to size the system box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Represents a TabStrip control to implement tabbed user interfaces.
	/// </summary>
	public partial class TabStrip: System.Windows.Forms.Control
	{
		/// <summary>
		/// Recalculates the size of tabs when content manager style is used.
		/// </summary>
		private void RecalcSizeContentManager(Graphics g, Rectangle dispRect)
		{
			
			// With no tabs there is nothing to lay out, so only the system box is sized, against
			// an empty tab rectangle. Both branches of the right-to-left test make the same call.
			if(Tabs.Count==0)
			{
				if(this.IsRightToLeft)
				{
					this.RecalcSizeTabSystemBox(dispRect,Rectangle.Empty);
					return;
				}
				this.RecalcSizeTabSystemBox(dispRect,Rectangle.Empty);
				return;
			}

			// m decides where the tabs sit inside the available rectangle. tc is built for this
			// control and carries the per-tab settings copied from the fields below.
			Stimulsoft.Controls.Win.UI.ContentManager.SerialContentLayoutManager m=new Stimulsoft.Controls.Win.UI.ContentManager.SerialContentLayoutManager();
			TabItemLayoutManager tc=new TabItemLayoutManager(this);
			tc.FixedTabSize=this.m_FixedTabSize;
			tc.CloseButtonOnTabs=this.m_CloseButtonOnTabs;
			tc.CloseButtonSize=this.m_CloseButtonSize;
			m.RightToLeft=IsRightToLeft;
			
			// RoundHeader centres its tabs and fits them to the container. The layout-type block
			// further down skips RoundHeader, so these values are the ones used.
			if(m_Style==eTabStripStyle.RoundHeader)
			{
				m.ContentAlignment=UI.ContentManager.eContentAlignment.Center;
				m.EvenHeight=true;
				m.FitContainerOversize=true;
			}
			else if(m_Style==eTabStripStyle.Office2007Document)
			{
				m.EvenHeight=true;
				// For each alignment the tabs hug one side of the strip: Bottom for a top strip,
				// Top for a bottom strip, Right for a left strip and Left for a right strip.
				if(m_Alignment==eTabStripAlignment.Bottom)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Top)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Left)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Right;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				else if(m_Alignment==eTabStripAlignment.Right)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				m.BlockSpacing=0;
				// Two pixels come off the length along which the tabs run. For example, a top
				// strip 300 wide lays out in 298.
				if(m_Alignment==eTabStripAlignment.Top || m_Alignment==eTabStripAlignment.Bottom)
				{
					dispRect.Width-=2;
				}
				else
				{
					dispRect.Height-=2;
				}
				tc.PaddingHeight=6;
			}
			else if(m_Style==eTabStripStyle.Office2007Dock)
			{
				m.EvenHeight=true;
				if(m_Alignment==eTabStripAlignment.Bottom)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Top)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Left)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Right;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				else if(m_Alignment==eTabStripAlignment.Right)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				// Dock blocks are spaced 2 apart. The start moves in by 2 and the length shrinks
				// by 2, so the far edge stays put: X 0 width 300 becomes X 2 width 298, still
				// ending at 300.
				m.BlockSpacing=2;
				if(m_Alignment==eTabStripAlignment.Top || m_Alignment==eTabStripAlignment.Bottom)
				{
					dispRect.X+=2;dispRect.Width-=2;
				}
				else
				{
					dispRect.Y+=2;dispRect.Height-=2;
				}
				tc.PaddingHeight=6;
			}
			else if(m_Style==eTabStripStyle.VS2005Dock)
			{
				m.EvenHeight=true;
				if(m_Alignment==eTabStripAlignment.Bottom)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Top)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
				}
				else if(m_Alignment==eTabStripAlignment.Left)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Right;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				else if(m_Alignment==eTabStripAlignment.Right)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
				}
				// VS2005Dock spaces blocks 8 apart and insets 4 on both ends: X 0 width 300
				// becomes X 4 width 292, ending at 296. PaddingHeight is not set here, so tc keeps
				// its own value.
				m.BlockSpacing=8;
				if(m_Alignment==eTabStripAlignment.Top || m_Alignment==eTabStripAlignment.Bottom)
				{
					dispRect.X+=4;dispRect.Width-=8;
				}
				else
				{
					dispRect.Y+=4;dispRect.Height-=8;
				}
			}
			else if(m_Style==eTabStripStyle.SimulatedTheme)
			{
				// SimulatedTheme trims 3 pixels from the running length, then sets the same
				// alignments as the other styles, with EvenHeight per branch.
				if(m_Alignment==eTabStripAlignment.Top || m_Alignment==eTabStripAlignment.Bottom)
				{
					dispRect.Width-=3;
				}
				else
				{
					dispRect.Height-=3;
				}
				
				if(m_Alignment==eTabStripAlignment.Bottom)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
					m.EvenHeight=true;
				}
				else if(m_Alignment==eTabStripAlignment.Top)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Bottom;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
					m.EvenHeight=true;
				}
				else if(m_Alignment==eTabStripAlignment.Left)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Right;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
					m.EvenHeight=true;
				}
				else if(m_Alignment==eTabStripAlignment.Right)
				{
					m.ContentAlignment=UI.ContentManager.eContentAlignment.Left;
					m.ContentVerticalAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.BlockLineAlignment=UI.ContentManager.eContentVerticalAlignment.Top;
					m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
					m.EvenHeight=true;
				}
				
				// Text stays horizontal even for left and right strips, with wider padding than
				// the Office 2007 styles.
				tc.HorizontalText=true;
				tc.PaddingHeight=10;
				tc.PaddingWidth=2;
			}
			// This overwrites any orientation set above. For every style the orientation follows
			// the alignment alone, which also gives RoundHeader an orientation.
			if(m_Alignment==eTabStripAlignment.Left || m_Alignment==eTabStripAlignment.Right)
				m.ContentOrientation=UI.ContentManager.eContentOrientation.Vertical;
			else
				m.ContentOrientation=UI.ContentManager.eContentOrientation.Horizontal;
			
			if(m_Style!=eTabStripStyle.RoundHeader)
			{
				// FixedText keeps one line and spreads the tabs to fill the container.
				// FixedWithNavigationBox keeps one line without fitting, so tabs may run past the
				// edge. Both multiline types wrap. Any other layout type leaves m's own settings.
				if(m_TabLayoutType==eTabLayoutType.FixedText)
				{
					m.FitContainerOversize=true;
					m.OversizeDistribute=true;
					m.MultiLine=false;
				}
				else if(m_TabLayoutType==eTabLayoutType.FixedWithNavigationBox)
				{
					m.FitContainerOversize=false;
					m.MultiLine=false;
				}
				else if(m_TabLayoutType==eTabLayoutType.MultilineNoNavigationBox || m_TabLayoutType==eTabLayoutType.MultilineWithNavigationBox)
				{
					m.FitContainerOversize=false;
					m.MultiLine=true;
				}
			}

			// Layout takes an array, so the collection is copied into one. The order of the array
			// is the order of the tabs.
			tc.Graphics=g;
			TabItem[] tabItems=new TabItem[this.Tabs.Count];
			this.Tabs.CopyTo(tabItems,0);

			Rectangle availBounds=dispRect;
			// A non-zero scroll offset moves the start backwards along the strip. With offset 50
			// on a top strip at X 4, layout starts at X -46, so the first 50 pixels of tabs land
			// before the visible start. dispRect itself is left unshifted for the system box.
			if(m_ScrollOffset!=0)
			{
				if(m_Alignment==eTabStripAlignment.Left || m_Alignment==eTabStripAlignment.Right)
				{
					availBounds.Y -=m_ScrollOffset;
				}
				else
				{
					availBounds.X -=m_ScrollOffset;
				}
			}
			// In right-to-left mode the system box is sized from the laid-out tab bounds, the same
			// as the left-to-right path.
			if(this.IsRightToLeft)
			{
				// Make space for navigatation box on left side if needed...
				if(this.HasNavigationBox && this.m_TabSystemBox.Visible)
					availBounds.X +=this.m_TabSystemBox.DefaultWidth;
				// The rectangle returned by Layout is stored first, because RecalcSizeTabSystemBox
				// reads it together with the unshifted dispRect.
				m_TabItemsBounds=m.Layout(availBounds,tabItems,tc);
				this.RecalcSizeTabSystemBox(dispRect,this.m_TabItemsBounds);
			}
			else
			{
				// In left-to-right mode no room is reserved before layout, and the tabs start at
				// availBounds.
				m_TabItemsBounds=m.Layout(availBounds,tabItems,tc);
				this.RecalcSizeTabSystemBox(dispRect,this.m_TabItemsBounds);
			}
		}

		private bool IsContentManagedStyle
		{
			get
			{
				// The && binds tighter than the ||. RoundHeader and VS2005Dock use the content
				// manager only when not themed. SimulatedTheme, Office2007Document and
				// Office2007Dock use it whether themed or not. Every other style goes through the
				// legacy path.
				if((Style==eTabStripStyle.RoundHeader || Style==eTabStripStyle.VS2005Dock) && !IsThemed ||
					(Style==eTabStripStyle.SimulatedTheme ||
					Style==eTabStripStyle.Office2007Document || 
					Style==eTabStripStyle.Office2007Dock))
					return true;
				return false;
			}
		}
		
		/// <summary>
		/// Recalculates the size of the tabs.
		/// </summary>
		private void RecalcSize(Graphics g, Rectangle dispRect)
		{
			// Both paths take the same Graphics and display rectangle, and the style alone decides
			// which one runs.
			if(IsContentManagedStyle)
				RecalcSizeContentManager(g,dispRect);
			else
			{
				RecalcSizeLegacy(g, dispRect);
			}
			
			// The flag is cleared only after layout has finished. InvokeSizeRecalculated runs
			// last, once the new bounds have been stored.
			m_NeedRecalcSize=false;
			InvokeSizeRecalculated();
		}
	}
}
