/*
 * Describes a stored calendar item: it reports the CalendarItem ident and carries a list of
 * calendar dates, which stays null until a caller assigns one.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiCalendarItem : StiItem
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.CalendarItem;
        #endregion IStiIdent

        #region Properties
        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<StiCalendarDate>))]
        public System.Collections.Generic.List<StiCalendarDate> Dates { get; set; }
        #endregion Properties
        public StiCalendarItem()
        {
        }

    }
}
