#region Using derictives

#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the StiQuickInfoType enum.
	/// </summary>
	public enum StiQuickInfoType
	{
		/// <summary>
		/// These are exclusive choices, not flags: ShowFieldsOnly (3) does not mean
		/// ShowComponentsNames | ShowAliases.
		/// </summary>
		None					= 0,
		ShowComponentsNames		= 1,
		ShowAliases				= 2,
		ShowFieldsOnly			= 3,
		ShowFields				= 4,
		ShowEvents				= 5,
		ShowContent				= 6,
	}
}
