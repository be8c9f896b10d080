/*
 * Describes a relation between a parent and a child data source in a dictionary. It gives the
 * column names on each side, whether the relation is active, and the join type.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base;

public interface IStiAppDataRelation : IStiAppCell
{
    string GetName();
    IStiAppDictionary GetDictionary();
    IStiAppDataSource GetParentDataSource();
    IStiAppDataSource GetChildDataSource();
    IEnumerable<string> FetchParentColumns();
    IEnumerable<string> FetchChildColumns();
    bool GetActiveState();
    StiDataJoinType GetJoinType();
}
