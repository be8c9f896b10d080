namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines properties of the component is allowed Runtime editing.
	/// </summary> 
    public interface IStiEditable
	{
        #region Properties
        /// <summary>
        /// Gets or sets the value, allowing editing at runtime.
        /// </summary>
        /// <value>A value that allows editing at runtime.</value>
		bool Editable { get; set; }
        #endregion

        #region Methods
		string SaveState();
		void RestoreState(string value);
        #endregion
	}
}
