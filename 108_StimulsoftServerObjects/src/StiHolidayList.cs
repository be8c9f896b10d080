/*
 * Base for per-country holiday sets: subclasses build the list in Create and supply the country
 * name, which ToString returns.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public abstract class StiHolidayList
    {
        public override string ToString()
        {
            return this.CountryName;
        }

        public abstract List<StiHoliday> Create();

        public abstract string CountryName { get; }
    }
}
