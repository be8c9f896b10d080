namespace Stimulsoft.Form {
    /// <summary>
    /// The order of scaling of icons in the system.
    /// </summary>
    public enum SystemScaleIconID {
        /// <summary>
        /// 100% scale.
        /// </summary>
        x100,

        /// <summary>
        /// 125% scale.
        /// </summary>
        x125,

        /// <summary>
        /// 150% scale.
        /// </summary>
        x150,

        /// <summary>
        /// 175% scale.
        /// </summary>
        x175,

        /// <summary>
        /// 200% scale.
        /// </summary>
        x200,

        /// <summary>
        /// 225% scale.
        /// </summary>
        x225,

        /// <summary>
        /// 250% scale.
        /// </summary>
        x250,

        /// <summary>
        /// 275% scale.
        /// </summary>
        x275,

        /// <summary>
        /// 300% scale.
        /// </summary>
        x300,

        /// <summary>
        /// 325% scale.
        /// </summary>
        x325,

        /// <summary>
        /// 350% scale.
        /// </summary>
        x350,

        /// <summary>
        /// 375% scale.
        /// </summary>
        x375,

        /// <summary>
        /// 400% scale.
        /// </summary>
        x400
    }
}
