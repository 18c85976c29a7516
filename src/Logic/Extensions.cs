using System;
using System.Text;

namespace Drabera.Logic
{
    /// <summary>
    /// Persian names and digits for the calendar.
    /// </summary>
    public static class Extensions
    {
        static readonly string[] PersianMonths =
        {
            "فروردین", "اردیبهشت", "خرداد", "تیر", "مرداد", "شهریور",
            "مهر", "آبان", "آذر", "دی", "بهمن", "اسفند"
        };

        static readonly string[] HijriMonths =
        {
            "محرم", "صفر", "ربیع‌الاول", "ربیع‌الثانی", "جمادی‌الاول", "جمادی‌الثانی",
            "رجب", "شعبان", "رمضان", "شوال", "ذی‌القعده", "ذی‌الحجه"
        };

        // Indexed by DayOfWeek: Sunday first.
        static readonly string[] PersianDays =
        {
            "یکشنبه", "دوشنبه", "سه شنبه", "چهارشنبه", "پنجشنبه", "جمعه", "شنبه"
        };

        public static string convertToPersianMonth(int month)
        {
            return PersianMonths[month - 1];
        }

        public static string convertToHigriMonth(int month)
        {
            return HijriMonths[month - 1];
        }

        public static string convertToPersianNumber(int number)
        {
            var text = new StringBuilder(number.ToString());
            for (int i = 0; i < text.Length; i++)
                if (char.IsDigit(text[i]))
                    text[i] = (char)('۰' + (text[i] - '0'));
            return text.ToString();
        }

        public static string convertToPersianDay(string englishDayName)
        {
            return PersianDays[(int)Enum.Parse(typeof(DayOfWeek), englishDayName, true)];
        }

        /// <summary>
        /// Reads a number written in Persian, Arabic-Indic or Latin digits.
        /// </summary>
        public static int convertToInteger(string text)
        {
            var latin = new StringBuilder(text.Length);
            foreach (char c in text)
                latin.Append(char.IsDigit(c) ? (char)('0' + (int)char.GetNumericValue(c)) : c);
            return int.Parse(latin.ToString());
        }
    }
}
