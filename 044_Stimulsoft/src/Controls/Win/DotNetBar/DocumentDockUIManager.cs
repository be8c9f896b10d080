namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Docks bars on a DockSite.
	/// </summary>
	public class DocumentDockUIManager
	{
		private readonly DockSite m_DockSite;

		public DocumentDockUIManager(DockSite dockSite)
		{
			m_DockSite=dockSite;
		}

		/// <summary>
		/// Puts the bar on the dock site, after the bars it holds already.
		/// </summary>
		public void Dock(Bar bar)
		{
			m_DockSite.AddBar(bar);
		}

		/// <summary>
		/// Takes the bar off the dock site.
		/// </summary>
		public void UnDock(Bar bar)
		{
			m_DockSite.RemoveBar(bar);
		}
	}
}
