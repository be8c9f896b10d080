namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines the object possibilities, which allow responding to the event of mouse pressing on the object.
	/// </summary>
    public interface IStiInteraction
	{
        #region Methods
        StiInteraction Interaction { get; set; }
        #endregion
	}
}
