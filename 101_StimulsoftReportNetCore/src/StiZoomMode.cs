namespace Stimulsoft.Report.NetCore
{
	/// <summary>
	/// Represents the special zoom values.
	/// </summary>
	public sealed class StiZoomMode
	{
		#region Consts

		public const int PageWidth = -1;
		public const int PageHeight = -2;

		#endregion
	}
}
