namespace Stimulsoft.Base.Context
{
    #region StiSegmentGeom
    /// <summary>
    /// Base for the pieces that make up a path. A StiPathGeom holds these pieces in its Geoms list.
    /// </summary>
    public abstract class StiSegmentGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Segment;
            }
        }
        #endregion
    }
    #endregion
}
