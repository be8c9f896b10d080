/*
 * A named data column that also gives its name in the source and its .NET type.
 */
using System;

namespace Stimulsoft.Base;

public interface IStiAppDataColumn : IStiAppDataCell, IStiAppCell
{
	string GetNameInSource();
	Type GetDataType();
}
