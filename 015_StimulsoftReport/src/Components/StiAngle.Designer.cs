namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines a rotation angle of the component.
    /// </summary>
    public enum StiAngle
    {
        #region Fields
        /// <summary>
        /// Defines a rotation angle 0.
        /// </summary>
        Angle0 = 0,
		
        /// <summary>
        /// Defines a rotation angle 90.
        /// </summary>
        Angle90 = 90,

        /// <summary>
        /// Defines a rotation angle 180.
        /// </summary>
        Angle180 = 180,
		
        /// <summary>
        /// Defines a rotation angle 270.
        /// </summary>
        Angle270 = 270
        #endregion
    }
}
