namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the type of Indic Repha Position.
    /// </summary>
    internal enum StiIndicRephPosition
    {
        /// <summary>
        /// Specifies the After MAIN position.
        /// </summary>
        AfterMain,

        /// <summary>
        /// Specifies the Before SUB position.
        /// </summary>
        BeforeSub,

        /// <summary>
        /// Specifies the After SUB position.
        /// </summary>
        AfterSub,

        /// <summary>
        /// Specifies the Before POST position.
        /// </summary>
        BeforePost,

        /// <summary>
        /// Specifies the After POST position.
        /// </summary>
        AfterPost
    }
}
