namespace Stimulsoft.Base.Context
{
    #region StiInteractionDataGeom
    /// <summary>
    /// What a drawn element offers to the viewer: its tooltip, its hyperlink, the index of the
    /// element and the data the element was drawn for.
    /// </summary>
    public class StiInteractionDataGeom
    {
        #region Properties
        public string InteractionToolTip { get; set; }

        public string InteractionHyperlink { get; set; }

        public string ElementIndex { get; set; }

        public object InteractionData { get; set; }
        #endregion
    }
    #endregion
}
