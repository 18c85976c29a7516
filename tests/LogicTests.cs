/*
 * Exercises Drabera.Logic helpers with fixed inputs and exact expected outputs, with no database
 * or network: token-based encryption, Persian calendar dates, Persian digits and names, and
 * account permission strings.
 */
using System;
using System.Security.Cryptography;
using Drabera.Logic;
using Xunit;

namespace Drabera.Tests
{
    public class LogicTests
    {
        [Fact]
        public void EncryptedTextDecryptsOnlyWithTheSameToken()
        {
            // Mixing digits, a newline and Persian letters makes the round trip cover multi-line,
            // non-ASCII text.
            const string text = "12\nسلام";
            var data = Utility.EncryptData("token-1", text);
            Assert.NotEqual(text, data);
            Assert.Equal(text, Utility.DecryptData("token-1", data));
            string other;
            // A wrong token may throw or may yield different text; null records the throw, so
            // either outcome passes the next assertion.
            try { other = Utility.DecryptData("token-2", data); }
            catch (CryptographicException) { other = null; }
            Assert.NotEqual(text, other);
        }

        [Fact]
        public void DatesShowInTheSolarHijriCalendar()
        {
            // 2012-03-20 is the first day of the solar year 1391; the time of day is dropped from
            // the result.
            var exp = new ExpressionManager.ExpressionData { CreateDate = new DateTime(2012, 3, 20, 9, 5, 0) };
            Assert.Equal("1391/01/01", exp.CreateDatePersian);
            var msg = new MessageManager.MessageData { CreateDate = new DateTime(2013, 3, 20, 23, 59, 0) };
            // 1391 has a 30-day last month, so 2013-03-20 is its final day; the expected text puts
            // a zero-width non-joiner before " - " and the 24-hour time.
            Assert.Equal("1391/12/30\u200c - 23:59", msg.CreateDateTimePersian);
        }

        [Fact]
        public void PersianDigitsAndDayNamesReadBack()
        {
            Assert.Equal("۱۳۹۱", Extensions.convertToPersianNumber(1391));
            Assert.Equal(1391, Extensions.convertToInteger("۱۳۹۱"));
            // convertToInteger also reads ASCII digits, not only Persian ones.
            Assert.Equal(25, Extensions.convertToInteger("25"));
            // convertToPersianDay takes the English day name as a string, so DayOfWeek.ToString()
            // can feed it directly.
            Assert.Equal("شنبه", Extensions.convertToPersianDay(DayOfWeek.Saturday.ToString()));
            Assert.Equal("سه شنبه", Extensions.convertToPersianDay("Tuesday"));
            Assert.Equal("جمعه", Extensions.convertToPersianDay("Friday"));
            Assert.Equal("اسفند", Extensions.convertToPersianMonth(12));
            Assert.Equal("محرم", Extensions.convertToHigriMonth(1));
        }

        [Fact]
        public void PermissionsRoundTripAndRejectAShortString()
        {
            var account = new Account();
            Assert.True(account.SetPermissions("0101"));
            Assert.False(account.VIP);
            Assert.True(account.AllowUpgrade);
            Assert.Equal("0101", account.GetPermissions());
            // A two-character string is refused with false, and the permissions set before stay in
            // place.
            Assert.False(account.SetPermissions("11"));
            Assert.Equal("0101", account.GetPermissions());
        }
    }
}
