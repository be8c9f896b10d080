namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines properties of the component, from which absolute placement of bands will be calculated.
	/// </summary>
    public interface IStiExpressionParentComponent
	{
        #region Properties
        /// <summary>
        /// Gets or sets the parent component, from which the absolute placement of cells will be calculated.
        /// </summary>
        /// <value>The parent component.</value>
		StiComponent ParentComponent { get; set; }
        #endregion
	}
}
