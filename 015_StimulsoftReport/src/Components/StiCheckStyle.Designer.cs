namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Specifies checkmark symbols used in check boxes
	/// </summary>
	public enum StiCheckStyle
	{
        #region Fields
        /// <summary>
        /// Cross
        /// </summary>
        Cross = 0,
        
        /// <summary>
        /// Check
        /// </summary>
        Check = 1,
        
        /// <summary>
        /// Cross with a rectangle around
        /// </summary>
        CrossRectangle = 2,
        
        /// <summary>
        /// Check with a rectangle around
        /// </summary>
        CheckRectangle = 3,
        
        /// <summary>
        /// Cross with a circle around
        /// </summary>
        CrossCircle = 4,
        
        /// <summary>
        /// Dot without frame
        /// </summary>
        DotCircle = 5,
        
        /// <summary>
        /// Dot with a rectangle around
        /// </summary>
        DotRectangle = 6,
        
        /// <summary>
        /// Without symbol with a circle around
        /// </summary>
        NoneCircle = 7,
        
        /// <summary>
        /// Without symbol with a rectangle around
        /// </summary>
        NoneRectangle = 8,
        
        /// <summary>
        /// Without symbol and frame
        /// </summary>
        None = 9
        #endregion
	}
}
