/*
 * Pairs a relation identifier with a new value of any type.
 */
namespace Stimulsoft.Base
{
    internal class StiJsonRelationIdData
    {
        #region Properties
        public object NewValue { get; set; }

        public string RelationId { get; set; }
        #endregion
    }
}
