using System.Collections.Generic;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The restrictions of the items of a dictionary in the designer: an item named with its kind may be
    /// hidden, or kept from being edited, deleted or moved. An item without restrictions allows all.
    /// </summary>
    public class StiDictionaryRestrictions
    {
        #region Fields
        private readonly Dictionary<(string, StiDataType), StiRestrictionTypes> restrictions = new Dictionary<(string, StiDataType), StiRestrictionTypes>();
        #endregion

        #region Methods
        /// <summary>
        /// Adds the restrictions of the item to those it has.
        /// </summary>
        public void Add(string name, StiDataType dataType, StiRestrictionTypes types)
        {
            restrictions.TryGetValue((name, dataType), out var current);
            restrictions[(name, dataType)] = current | types;
        }

        /// <summary>
        /// Removes all restrictions.
        /// </summary>
        public void Clear()
        {
            restrictions.Clear();
        }

        public bool IsAllowShow(string name, StiDataType dataType)
        {
            return IsAllow(name, dataType, StiRestrictionTypes.DenyShow);
        }

        public bool IsAllowEdit(string name, StiDataType dataType)
        {
            return IsAllow(name, dataType, StiRestrictionTypes.DenyEdit);
        }

        public bool IsAllowDelete(string name, StiDataType dataType)
        {
            return IsAllow(name, dataType, StiRestrictionTypes.DenyDelete);
        }

        public bool IsAllowMove(string name, StiDataType dataType)
        {
            return IsAllow(name, dataType, StiRestrictionTypes.DenyMove);
        }

        private bool IsAllow(string name, StiDataType dataType, StiRestrictionTypes type)
        {
            return !restrictions.TryGetValue((name, dataType), out var types) || (types & type) == 0;
        }
        #endregion
    }
}
