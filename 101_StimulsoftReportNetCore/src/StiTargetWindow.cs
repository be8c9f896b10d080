namespace Stimulsoft.Report.NetCore
{
	/// <summary>
	/// Represents the names of target windows.
	/// </summary>
	public sealed class StiTargetWindow
	{
		#region Consts

		public const string Self = "_self";
		public const string Blank = "_blank";

		#endregion
	}
}
