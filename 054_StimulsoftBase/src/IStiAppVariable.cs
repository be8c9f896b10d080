/*
 * A named data cell that exposes its current value and its declared type.
 */
using System;

namespace Stimulsoft.Base
{
	public interface IStiAppVariable : IStiAppDataCell, IStiAppCell
    {
		object GetValue();
        Type GetCellType();
    }
}
