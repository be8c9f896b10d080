using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 082: today's date in the Persian calendar, as the phone book writes it.
    /// </summary>
    public class PersianDateTests
    {
        [Fact]
        public void AllDateIsTodayInThePersianCalendarPaddedToYearMonthDay()
        {
            var text = PhoneBook.PersianDate.AllDate();

            Assert.Matches(@"^1[34]\d\d/\d\d/\d\d$", text);
            var parts = text.Split('/').Select(int.Parse).ToArray();
            Assert.Equal(DateTime.Today, new PersianCalendar().ToDateTime(parts[0], parts[1], parts[2], 0, 0, 0, 0));
        }
    }
}
