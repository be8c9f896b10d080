using System;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// What a request for an element's data takes into account: the user's sorts (UserSorts) and the
    /// filters the other elements set (UserFilters); All takes both. Summary asks for the data without
    /// the element's transformation; ForcedAwait makes a request with progress wait for the data; Preview asks for the
    /// data of a preview in the designer.
    /// </summary>
    [Flags]
    public enum StiDataRequestOption
    {
        None = 0,

        UserSorts = 1,

        UserFilters = 2,

        Summary = 4,

        ForcedAwait = 8,

        Preview = 16,

        /// <summary>The columns of the element's meters (named by their labels) for its data transformation's designer.</summary>
        ColumnKeys = 32,

        All = UserSorts | UserFilters,
        /// <summary>The user sorts of the element, as UserSorts.</summary>
        WithSorting = UserSorts,
        /// <summary>The user filters of the element, as UserFilters.</summary>
        WithFilters = UserFilters,
        /// <summary>All the data of the element (its user sorts and filters).</summary>
        AllData = All,
        /// <summary>The data of the element as its viewer shows it (its user sorts and filters), as AllData.</summary>
        Data = All,
        /// <summary>The data that the elements above filter (the user filters), without sorts.</summary>
        TopDownFilteredWithoutDataFilters = UserFilters,
        /// <summary>The data of the element as its control shows it (its user sorts and filters), as All.</summary>
        Container = All,
        /// <summary>The data as the designer's view data window asks it (all rows, without the elements' user sorts and filters).</summary>
        Designer = 64
    }
}
