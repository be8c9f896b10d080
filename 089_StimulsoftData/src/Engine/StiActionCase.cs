/*
 * Interfaces that let a type expose replaceable lists of action, filter or sort rules, and an enum
 * with And and Or values.
 */
using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    public interface IStiDataActionCase
    {
        List<StiDataActionRule> ActionRules { get; set; }
    }

    public interface IStiDataFilterCase
    {
        List<StiDataFilterRule> FilterRules { get; set; }
    }

    public interface IStiDataSortCase
    {
        List<StiDataSortRule> SortRules { get; set; }
    }

    public enum StiDataFilterMode
    {
        And,
        Or
    }
}
