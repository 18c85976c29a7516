/*
 * Shows a six-by-seven grid of Persian-calendar days, each labelled with its Hijri and Gregorian
 * dates, and keeps reminders and holidays as rows of tblCalendarEvents. FillMonth draws the grid
 * for currentYear and currentMonth: ReduceDay steps back from day 1 to the first cell, and
 * AdvanceDay walks forward one day per cell while SetDayCell styles each cell as today, Friday,
 * holiday, reminder or neighbouring-month day. Clicking a current-month cell opens an editor whose
 * save and delete handlers write the table, redraw the grid and reload alarmTime through
 * RefreshToday. An outside caller drives Tick, which compares the clock with alarmTime and raises
 * OnAlarm.
 */
using System.Linq;

namespace Drabera.Controls {
    
    public partial class Calendar : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// ChangeState passes the member name, Show or Hide, to VisualStateUtilities.GoToState as a
        /// visual state name on LayoutRoot, so renaming a member requires a matching state in the
        /// XAML.
        /// </summary>
        public enum CalendarState : int {
            Show = 0,
            Hide = 1,
        }
        
        /// <summary>
        /// ChangeState raises this after the state field is written, with this control as sender
        /// and null event data. It is invoked without a null check, so a subscriber must be
        /// attached before the state first changes.
        /// </summary>
        public event System.EventHandler OnStateChanged;
        
        /// <summary>
        /// Tick raises this with the text of today's reminder when the clock reaches the reminder's
        /// hour and minute. Like OnStateChanged, it is invoked without a null check, so a
        /// subscriber is expected before Tick runs with a loaded alarmTime.
        /// </summary>
        public event System.Action<string> OnAlarm;
        
        /// <summary>
        /// Gives the Persian year, month, day and weekday of DateTime values, checks leap years for
        /// the month-length rules in AdvanceDay and ReduceDay, and builds DateTime values from
        /// Persian dates for every cell.
        /// </summary>
        private System.Globalization.PersianCalendar persianCalendar;
        
        /// <summary>
        /// Converts each cell's DateTime into Hijri day, month and year. RefreshToday sets its
        /// HijriAdjustment from Config when the date changes, which shifts every Hijri label
        /// written afterwards.
        /// </summary>
        private System.Globalization.HijriCalendar hijriCalendar;
        
        /// <summary>
        /// todayYear, todayMonth and todayDay hold the Persian date that RefreshToday last saw.
        /// FillMonth compares each cell against them to pick the today styles and fill the today
        /// header lines, and GoToToday_Click draws their month.
        /// </summary>
        private int todayYear;
        
        private int todayMonth;
        
        private int todayDay;
        
        /// <summary>
        /// The Persian month shown in the grid. FillMonth sets these from its arguments, and the
        /// navigation handlers change them in place before redrawing. Day_MouseLeftButtonDown
        /// copies them into the selected date, which works because only cells of the shown month
        /// get past its style check.
        /// </summary>
        private int currentYear;
        
        private int currentMonth;
        
        /// <summary>
        /// Gregorian parts of the clicked date. Day_MouseLeftButtonDown sets them from the same
        /// DateTime it uses for the Hijri parts.
        /// </summary>
        private int selectedMiladiYear;
        
        private int selectedMiladiMonth;
        
        private int selectedMiladiDay;
        
        /// <summary>
        /// Persian date of the clicked cell. BtnSave_Click and BtnDelete_Click use these three
        /// values as the key of the reminder row they write or remove.
        /// </summary>
        private int selectedYear;
        
        private int selectedMonth;
        
        private int selectedDay;
        
        /// <summary>
        /// Hijri parts of the clicked date. They come from hijriCalendar, so they follow whatever
        /// HijriAdjustment it held when the click happened.
        /// </summary>
        private int selectedHijriYear;
        
        private int selectedHijriMonth;
        
        private int selectedHijriDay;
        
        /// <summary>
        /// Time of today's reminder, or null when there is none or it has already fired.
        /// RefreshToday reloads it from the table. Tick clears it after raising OnAlarm, which
        /// stops the alarm from repeating on every later tick of the same minute.
        /// </summary>
        private System.Nullable<System.TimeSpan> alarmTime;
        
        /// <summary>
        /// Starts as Hide. Only ChangeState writes it, and the State setter goes through
        /// ChangeState, so the event, the sounds and the visual state follow each change.
        /// </summary>
        private Drabera.Controls.Calendar.CalendarState state;
        
        /// <summary>
        /// Suffix shared by a clicked cell's element names, for example 1Shanbe2 from Grid1Shanbe2.
        /// It is used to find the cell's Rectangle and TextBlocks by name, and it stays null until
        /// the first click.
        /// </summary>
        private string selectedCellName;
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Calendar() {
            this.persianCalendar = new System.Globalization.PersianCalendar();
            this.hijriCalendar = new System.Globalization.HijriCalendar();
            // Starting values for the date fields. RefreshToday, called at the end, redraws the
            // grid only when the clock's Persian date differs from todayYear, todayMonth and
            // todayDay, so these values decide whether that first call fills the month.
            this.todayYear = 1387;
            this.todayMonth = 10;
            this.todayDay = 1;
            this.currentYear = 1387;
            this.currentMonth = 10;
            this.selectedMiladiYear = 2009;
            this.selectedMiladiMonth = 1;
            this.selectedMiladiDay = 1;
            this.selectedYear = 1387;
            this.selectedMonth = 1;
            this.selectedDay = 1;
            this.selectedHijriYear = 1387;
            this.selectedHijriMonth = 1;
            this.selectedHijriDay = 1;
            // The control starts hidden. The first Show assignment therefore passes the same-state
            // check in ChangeState and runs the full show path.
            this.state = Drabera.Controls.Calendar.CalendarState.Hide;
            // InitializeComponent creates the named elements, so it must run before the lines that
            // follow, which use Box, txtHour and txtMin.
            this.InitializeComponent();
            this.Box.Visibility = System.Windows.Visibility.Hidden;
            // Limits the reminder time boxes to hours 0 to 23 and minutes 0 to 59. BtnSave_Click
            // copies their parsed values straight into the row, relying on these ranges.
            new Drabera.Logic.NumericTextBox().Set(this.txtHour, 0, 23);
            new Drabera.Logic.NumericTextBox().Set(this.txtMin, 0, 59);
            // Loads today's reminder time into alarmTime and possibly draws today's month, so the
            // alarm is armed before the control is first shown.
            this.RefreshToday();
        }
        
        /// <summary>
        /// Reading returns the field, and setting goes through ChangeState. A Hide set while the
        /// reminder editor is visible only closes the editor, so the value read back can still be
        /// Show.
        /// </summary>
        public Drabera.Controls.Calendar.CalendarState State {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.state;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.ChangeState(value);
            }
        }
        
        /// <summary>
        /// هر ثانیه یکبار فراخوانی می شود تا زمان چک گردد
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Tick() {
            // Nothing is checked while alarmTime is null. Only hour and minute are compared, so
            // the alarm fires on the first tick inside the matching minute. A caller ticking less
            // often than once a minute could miss that minute altogether.
            if (this.alarmTime.HasValue) {
                System.DateTime now = System.DateTime.Now;
                if ((now.Hour == this.alarmTime.Value.Hours)) {
                    if ((now.Minute == this.alarmTime.Value.Minutes)) {
                        // The Persian date is recomputed from the clock here instead of read from
                        // todayYear and its siblings, because those change only when RefreshToday
                        // runs.
                        int year = this.persianCalendar.GetYear(now);
                        int month = this.persianCalendar.GetMonth(now);
                        int day = this.persianCalendar.GetDayOfMonth(now);
                        // The text is read before DeleteEvent below removes the row. GetEventText
                        // returns string.Empty once no row is left, so swapping the two calls
                        // would raise the alarm with empty text.
                        this.OnAlarm(this.GetEventText(year, month, day));
                        // Cleared so the rest of the matching minute raises nothing more. Tick
                        // never calls RefreshToday, so alarmTime stays null until show, save or
                        // delete reloads it.
                        this.alarmTime = null;
                        // Removes today's reminder, the one just alarmed.
                        this.DeleteEvent(year, month, day);
                    }
                }
            }
        }
        
        /// <summary>
        /// Recomputes today's Persian date from the clock. alarmTime is reloaded on every call,
        /// while the grid is redrawn only when the date differs from the stored today fields. The
        /// constructor, ChangeState on show, BtnSave_Click and BtnDelete_Click all call it to pick
        /// up a changed reminder for today.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshToday() {
            System.DateTime now = System.DateTime.Now;
            int year = this.persianCalendar.GetYear(now);
            int month = this.persianCalendar.GetMonth(now);
            int day = this.persianCalendar.GetDayOfMonth(now);
            this.alarmTime = this.GetEventTime(year, month, day);
            if (((this.todayYear != year) 
                        || ((this.todayMonth != month) 
                        || (this.todayDay != day)))) {
                this.todayYear = year;
                this.todayMonth = month;
                this.todayDay = day;
                // The adjustment is set before FillMonth, so the new grid's Hijri labels use it. A
                // changed Config value takes effect only at the next date change this method
                // notices.
                this.hijriCalendar.HijriAdjustment = Drabera.Logic.Config.HijriCalendarAdjustment;
                this.FillMonth(this.todayYear, this.todayMonth);
            }
        }
        
        /// <summary>
        /// Moves between Show and Hide. It raises OnStateChanged, plays the click sound and drives
        /// the visual state, and it refreshes and redraws today's month when showing. A Hide
        /// request while the reminder editor is open is handled separately and closes only the
        /// editor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChangeState(Drabera.Controls.Calendar.CalendarState newState) {
            // Hiding while EventGrid is visible clears the text box's error border and runs the
            // editor's hide storyboard. It then returns, leaving state, OnStateChanged and the
            // visual state untouched, so a second Hide after the editor has gone is what hides the
            // calendar.
            if (((newState == Drabera.Controls.Calendar.CalendarState.Hide) 
                        && (this.EventGrid.Visibility == System.Windows.Visibility.Visible))) {
                this.ShowEventTextError(false);
                // TryFindResource returns null for an unknown key, so this cast and Begin expect
                // the storyboard resource to exist in the control's resources.
                System.Windows.Media.Animation.Storyboard storyboard = ((System.Windows.Media.Animation.Storyboard)(this.TryFindResource("Hide2HitCalendarEvent")));
                storyboard.Begin();
                return;
            }
            // Asking for the current state again does nothing: no event, no sound and no redraw.
            if ((this.state == newState)) {
                return;
            }
            this.state = newState;
            // The field is written first, so handlers reading State see the new value.
            this.OnStateChanged(this, null);
            if ((this.state == Drabera.Controls.Calendar.CalendarState.Show)) {
                Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.ClickSound, false);
                // On show, today's date and alarm are refreshed, the show storyboard is stopped,
                // and the grid jumps to today's month, whatever month was being browsed before the
                // last hide.
                this.RefreshToday();
                System.Windows.Media.Animation.Storyboard storyboard = ((System.Windows.Media.Animation.Storyboard)(this.TryFindResource("Show2HitCalendarState")));
                storyboard.Stop();
                this.GoToToday_Click(null, null);
            }
            else {
                Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.ClickSound, false);
            }
            // The enum name selects the visual state on LayoutRoot, with transitions enabled. Both
            // the show and hide paths reach this line.
            Microsoft.Expression.Interactivity.VisualStateUtilities.GoToState(this.LayoutRoot, this.state.ToString(), true);
        }
        
        /// <summary>
        /// Draws the 42 cells for a Persian month and records it as currentYear and currentMonth.
        /// It steps back from day 1 by that day's weekday column, then advances one day per cell.
        /// The grid therefore shows the tail of the previous month, the whole month, and the head
        /// of the next month until all six rows are full.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillMonth(int year, int month) {
            this.currentYear = year;
            this.currentMonth = month;
            System.DateTime date = this.persianCalendar.ToDateTime(this.currentYear, this.currentMonth, 15, 1, 1, 1, 1);
            int day = 1;
            // The header takes the month name and the year from the Extensions helpers, joined by
            // a space.
            this.TextBlockThisMonth.Text = (Drabera.Logic.Extensions.convertToPersianMonth(this.currentMonth) + (" " + Drabera.Logic.Extensions.convertToPersianNumber(this.currentYear)));
            // DayOfWeek.ToString gives the English weekday name. convertToPersianDay turns it into
            // the name that GetDayColumn maps to a grid column from 0 to 6.
            string wDay = this.persianCalendar.GetDayOfWeek(this.persianCalendar.ToDateTime(year, month, 1, 1, 1, 1, 1)).ToString();
            int columnIndex = this.GetDayColumn(Drabera.Logic.Extensions.convertToPersianDay(wDay));
            // day is 1 here, and ReduceDay's month-wrap formula counts from day 1. Example: if day
            // 1 of month 5 falls in column 3, ReduceDay gives day 29 of month 4 (31 - 3 + 1), so
            // cells 0 to 2 show 29, 30 and 31 and cell 3 shows day 1. Column 0 leaves day 1 in
            // cell 0.
            this.ReduceDay(ref year, ref month, ref day, columnIndex);
            // Declared outside the loop and reset for every cell, so no cell carries the tooltip
            // of the one before.
            string eventTooltip = "";
            // Each pass formats the three labels, chooses styles and tooltip, writes cell i, then
            // advances the date by one day. year, month and day are local copies, so currentYear
            // and currentMonth stay fixed during the loop and the month test below compares
            // against them.
            for (int i = 0; (i < 42); i++) {
                // The time-of-day arguments do not affect the conversions below, which read only
                // the calendar day.
                date = this.persianCalendar.ToDateTime(year, month, day, 1, 1, 1, 1);
                string persianText = Drabera.Logic.Extensions.convertToPersianNumber(day);
                // The Hijri label is built from the same DateTime as the Persian day, so its day
                // number can restart mid-row wherever the Hijri month turns over.
                string hijriText = Drabera.Logic.Extensions.convertToPersianNumber(this.hijriCalendar.GetDayOfMonth(date)) 
                            + " " 
                            + Drabera.Logic.Extensions.convertToHigriMonth(this.hijriCalendar.GetMonth(date)) 
                            + " " 
                            + Drabera.Logic.Extensions.convertToPersianNumber(this.hijriCalendar.GetYear(date));
                // The Gregorian label uses the DateTime's own Day, Month and Year, with the month
                // name from GetMiladiMonthName and the numbers in their default string form.
                string gregorianText = date.Day + (" " 
                        + (this.GetMiladiMonthName(date.Month) + (" " + date.Year)));
                wDay = this.persianCalendar.GetDayOfWeek(date).ToString();
                eventTooltip = "";
                // Only cells of the shown month get today, holiday or reminder styling. Cells of
                // the neighbouring months get one of two style sets by weekday only, and their
                // tooltip is always empty.
                if ((month == this.currentMonth)) {
                    if (((day == this.todayDay) 
                                && ((month == this.todayMonth) 
                                && (year == this.todayYear)))) { /* Today */
                        // Besides styling its own cell, today's cell fills the three header lines
                        // with its Persian, Gregorian and Hijri text.
                        this.TextBlockTodayPersian.Text = Drabera.Logic.Extensions.convertToPersianDay(wDay) + " " + day + " " + Drabera.Logic.Extensions.convertToPersianMonth(month) + " " + year;
                        this.TextBlockTodayChristian.Text = gregorianText;
                        this.TextBlockTodayHijri.Text = hijriText;
                        // Today's cell carries its reminder text as tooltip, empty when there is
                        // none. It takes NormalEvent or NakhodEvent styles whether or not a
                        // reminder exists, so a holiday on today is not shown in red.
                        eventTooltip = this.GetEventText(year, month, day);
                        // The weekday name is compared with the same string that GetDayColumn maps
                        // to column 6. The branches below repeat this comparison to choose the
                        // Friday styles.
                        if ((Drabera.Logic.Extensions.convertToPersianDay(wDay) == "جمعه")) {
                            this.SetDayCell(i, persianText, hijriText, gregorianText, "NakhodEvent", "NakhodEvent", "NakhodEvent", "NakhodEvent", eventTooltip);
                        }
                        else {
                            this.SetDayCell(i, persianText, hijriText, gregorianText, "NormalEvent", "NormalEvent", "NormalEvent", "NormalEvent", eventTooltip);
                        }
                    }
                    else {
                        // HasEvent with false matches any row for the date, holiday or reminder. A
                        // holiday first gets the Nakhod styles with an empty tooltip. If a
                        // reminder row also exists, the second SetDayCell call below overwrites
                        // the cell with the event styles and the reminder text.
                        if (this.HasEvent(year, month, day, false)) {
                            bool txtRed = this.IsHoliday(year, month, day);
                            if (txtRed) {
                                this.SetDayCell(i, persianText, hijriText, gregorianText, "NakhodCurrentMonth", "NakhodCurrentMonth", "NakhodCurrentMonth", "NakhodCurrentMonthEvent", eventTooltip);
                            }
                            // HasEvent with true matches only rows whose xIsHoliday is false, that
                            // is, reminders.
                            if (this.HasEvent(year, month, day, true)) {
                                eventTooltip = this.GetEventText(year, month, day);
                                // Example: a reminder on a holiday gives the Rectangle
                                // CurrentMonthEvent and the day text CurrentMonthTextRed. The same
                                // reminder on an ordinary weekday gives CurrentMonthText, and on
                                // the column 6 weekday it gives the red text again.
                                this.SetDayCell(i, persianText, hijriText, gregorianText, "CurrentMonthEvent", (txtRed 
                                                    || (Drabera.Logic.Extensions.convertToPersianDay(wDay) == "جمعه")) ? "CurrentMonthTextRed" : "CurrentMonthText", "CurrentMonthEvent", "CurrentMonthEvent", eventTooltip);
                            }
                        }
                        else {
                            // Days with no row at all. The column 6 weekday gets NakhodDay, one of
                            // the Rectangle styles Day_MouseLeftButtonDown turns away, and other
                            // days get CurrentMonth and stay clickable.
                            if ((Drabera.Logic.Extensions.convertToPersianDay(wDay) == "جمعه")) {
                                this.SetDayCell(i, persianText, hijriText, gregorianText, "NakhodDay", "NakhodDay", "NakhodDay", "NakhodDay", eventTooltip);
                            }
                            else {
                                this.SetDayCell(i, persianText, hijriText, gregorianText, "CurrentMonth", "CurrentMonth", "CurrentMonth", "CurrentMonth", eventTooltip);
                            }
                        }
                    }
                }
                else {
                    // AnotherMonthNakhod and AnotherMonth are Rectangle styles that
                    // Day_MouseLeftButtonDown treats as not clickable. Neighbouring-month days
                    // therefore never open the editor, even when they have reminders.
                    if ((Drabera.Logic.Extensions.convertToPersianDay(wDay) == "جمعه")) {
                        this.SetDayCell(i, persianText, hijriText, gregorianText, "AnotherMonthNakhod", "AnotherMonthNakhod", "AnotherMonthNakhod", "AnotherMonthNoEventNakhod", eventTooltip);
                    }
                    else {
                        this.SetDayCell(i, persianText, hijriText, gregorianText, "AnotherMonth", "AnotherMonth", "AnotherMonth", "AnotherMonthNoEvent", eventTooltip);
                    }
                }
                // AdvanceDay rolls the date over month and year ends by the Persian month lengths,
                // so each following cell gets a valid date for ToDateTime.
                this.AdvanceDay(ref year, ref month, ref day, 1);
            }
        }
        
        /// <summary>
        /// Adds advance to month. Past 12, it sets month to 1 and adds one to year, so month 12
        /// plus 1 gives month 1 of the next year. Every caller in this class passes 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AdvanceMonth(ref int year, ref int month, int advance) {
            month = (month + advance);
            if ((month > 12)) {
                month = 1;
                year = (year + 1);
            }
            
        }
        
        /// <summary>
        /// Subtracts reduce from month. Below 1, month becomes 12 and year drops by one, so month 1
        /// minus 1 gives month 12 of the previous year. Every caller passes 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReduceMonth(ref int year, ref int month, int reduce) {
            month = (month - reduce);
            if ((month < 1)) {
                month = 12;
                year = (year - 1);
            }
            
        }
        
        /// <summary>
        /// Moves a date forward using the Persian month lengths: 31 days for months 1 to 6, 30 for
        /// months 7 to 11, and 30 or 29 for month 12, depending on PersianCalendar.IsLeapYear for
        /// that year. On overflow the day is set to advance itself and the month moves on by one.
        /// With FillMonth's advance of 1, day 31 of month 6 becomes day 1 of month 7.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AdvanceDay(ref int year, ref int month, ref int day, int advance) {
            int tempDay = (day + advance);
            if (((month <= 6) 
                        && (tempDay > 31))) {
                day = advance;
                this.AdvanceMonth(ref year, ref month, 1);
            }
            else {
                if (((month <= 11) 
                            && ((month > 6) 
                            && (tempDay > 30)))) {
                    day = advance;
                    this.AdvanceMonth(ref year, ref month, 1);
                }
                else {
                    // Month 12 depends on the leap test. Example: day 29 plus 1 is 30, which stays
                    // in month 12 of a leap year but rolls to day 1 of month 1 of the next year
                    // otherwise.
                    if (((month == 12) 
                                && (this.persianCalendar.IsLeapYear(year) 
                                && (tempDay > 30)))) {
                        day = advance;
                        this.AdvanceMonth(ref year, ref month, 1);
                    }
                    else {
                        if (((month == 12) 
                                    && (!this.persianCalendar.IsLeapYear(year) 
                                    && (tempDay > 29)))) {
                            day = advance;
                            this.AdvanceMonth(ref year, ref month, 1);
                        }
                        else {
                            day = (day + advance);
                        }
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Steps a date back by reduce days, for FillMonth's move from day 1 to the first grid
        /// cell. When the result drops below 1, the new day is the previous month's length minus
        /// reduce plus 1. That equals stepping back from day 1, which is the day FillMonth always
        /// passes. reduce is a column from 0 to 6, so the result never crosses more than one month.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReduceDay(ref int year, ref int month, ref int day, int reduce) {
            int tempDay = (day - reduce);
            if (((month == 1) 
                        && (tempDay < 1))) {
                // Before month 1 comes month 12 of the previous year, which has 30 days in a leap
                // year and 29 otherwise. Example: reduce 2 in a non-leap year gives 29 - 2 + 1 =
                // 28 of month 12, so two cells, 28 and 29, come before day 1.
                if (this.persianCalendar.IsLeapYear((year - 1))) {
                    day = ((30 - reduce) 
                                + 1);
                }
                else {
                    day = ((29 - reduce) 
                                + 1);
                }
                
                this.ReduceMonth(ref year, ref month, 1);
            }
            else {
                // Months 2 to 7 reach this branch, since month 1 was handled above. Stepping back
                // one month needs no year change, and the previous month, 1 to 6, has 31 days.
                if (((month <= 7) 
                            && (tempDay < 1))) {
                    day = ((31 - reduce) 
                                + 1);
                    month = (month - 1);
                }
                else {
                    // Months 8 to 12 step back into months 7 to 11, each with 30 days. ReduceMonth
                    // does not wrap the year here, because month is at least 8.
                    if (((month <= 12) 
                                && (month > 7) 
                                && (tempDay < 1))) {
                        day = ((30 - reduce) 
                                    + 1);
                        this.ReduceMonth(ref year, ref month, 1);
                    }
                    else {
                        day = (day - reduce);
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Maps the name from convertToPersianDay to a grid column 0 to 6. Column 6 is the Jome
        /// column in SetDayCell's element names. A name matching no case falls back to 0, the same
        /// column as the last case.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetDayColumn(string wDay) {
            switch (wDay) {
                case "یکشنبه":
                    return 1;
                case "دوشنبه":
                    return 2;
                case "سه شنبه":
                    return 3;
                case "چهارشنبه":
                    return 4;
                case "پنجشنبه":
                    return 5;
                case "جمعه":
                    return 6;
                case "شنبه":
                    return 0;
            }
            return 0;
        }
        
        /// <summary>
        /// Returns the name for a DateTime month number from 1 to 12, and an empty string for any
        /// other number. FillMonth uses it in each cell's Gregorian label.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetMiladiMonthName(int month) {
            switch (month) {
                case 1:
                    return "ژانویه";
                case 2:
                    return "فوریه";
                case 3:
                    return "مارس";
                case 4:
                    return "آوریل";
                case 5:
                    return "مه";
                case 6:
                    return "ژوئن";
                case 7:
                    return "ژوئیه";
                case 8:
                    return "اوت";
                case 9:
                    return "سپتامبر";
                case 10:
                    return "اکتبر";
                case 11:
                    return "نوامبر";
                case 12:
                    return "دسامبر";
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Inverse of GetMiladiMonthName over the same twelve strings. It returns 0 for any other
        /// text, which no real month number produces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetMiladiMonthNumber(string month) {
            switch (month) {
                case "ژانویه":
                    return 1;
                case "فوریه":
                    return 2;
                case "مارس":
                    return 3;
                case "آوریل":
                    return 4;
                case "مه":
                    return 5;
                case "ژوئن":
                    return 6;
                case "ژوئیه":
                    return 7;
                case "اوت":
                    return 8;
                case "سپتامبر":
                    return 9;
                case "اکتبر":
                    return 10;
                case "نوامبر":
                    return 11;
                case "دسامبر":
                    return 12;
            }
            return 0;
        }
        
        /// <summary>
        /// Writes one grid cell, numbered 0 to 41 row by row. Row num / 7 and column num % 7 give
        /// the element name: Shanbe for column 0, 1Shanbe to 5Shanbe for columns 1 to 5, and Jome
        /// for column 6, each followed by the row digit. Example: num 15 is row 2, column 1, so it
        /// writes TextBlock1Shanbe2 and its siblings. Any num outside 0 to 41 writes nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetDayCell(int num, string tmpPersian, string tmpHijri, string tmpMiladi, string textStyle, string style, string hijriStyle, string persianStyle, string toolTipText) {
            // Each style argument is a resource key for FindResource, which throws for an unknown
            // key. style goes to the day-number TextBlock, persianStyle to the Miladi TextBlock,
            // hijriStyle to the Hijri TextBlock, and textStyle to the Rectangle, the style
            // Day_MouseLeftButtonDown tests.
            switch (num) {
                case 0:
                    this.TextBlockShanbe0.Text = tmpPersian;
                    this.TextBlockShanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe0Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe0Hijri.Text = tmpHijri;
                    this.TextBlockShanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    // An empty text clears the tooltip. A cell that had a reminder on an earlier
                    // redraw therefore does not keep showing the old text.
                    if ((toolTipText != "")) {
                        this.GridShanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe0.ToolTip = null;
                    }
                    break;
                case 1:
                    this.TextBlock1Shanbe0.Text = tmpPersian;
                    this.TextBlock1Shanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe0Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe0Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe0.ToolTip = null;
                    }
                    break;
                case 2:
                    this.TextBlock2Shanbe0.Text = tmpPersian;
                    this.TextBlock2Shanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe0Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe0Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe0.ToolTip = null;
                    }
                    break;
                case 3:
                    this.TextBlock3Shanbe0.Text = tmpPersian;
                    this.TextBlock3Shanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe0Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe0Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe0.ToolTip = null;
                    }
                    break;
                case 4:
                    this.TextBlock4Shanbe0.Text = tmpPersian;
                    this.TextBlock4Shanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe0Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe0Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe0.ToolTip = null;
                    }
                    break;
                case 5:
                    this.TextBlock5Shanbe0.Text = tmpPersian;
                    this.TextBlock5Shanbe0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe0Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe0Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe0.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe0.ToolTip = null;
                    }
                    break;
                // Column 6 cells use Jome names instead of a numbered Shanbe prefix. DeleteEvent
                // looks for Jome in selectedCellName to pick the NakhodDay style.
                case 6:
                    this.TextBlockJome0.Text = tmpPersian;
                    this.TextBlockJome0.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome0Miladi.Text = tmpMiladi;
                    this.TextBlockJome0Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome0Hijri.Text = tmpHijri;
                    this.TextBlockJome0Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome0.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome0.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome0.ToolTip = null;
                    }
                    break;
                // From here each row repeats the same seven name patterns with the next row digit,
                // so row 1 covers cases 7 to 13.
                case 7:
                    this.TextBlockShanbe1.Text = tmpPersian;
                    this.TextBlockShanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe1Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe1Hijri.Text = tmpHijri;
                    this.TextBlockShanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridShanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe1.ToolTip = null;
                    }
                    break;
                case 8:
                    this.TextBlock1Shanbe1.Text = tmpPersian;
                    this.TextBlock1Shanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe1Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe1Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe1.ToolTip = null;
                    }
                    break;
                case 9:
                    this.TextBlock2Shanbe1.Text = tmpPersian;
                    this.TextBlock2Shanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe1Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe1Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe1.ToolTip = null;
                    }
                    break;
                case 10:
                    this.TextBlock3Shanbe1.Text = tmpPersian;
                    this.TextBlock3Shanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe1Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe1Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe1.ToolTip = null;
                    }
                    break;
                case 11:
                    this.TextBlock4Shanbe1.Text = tmpPersian;
                    this.TextBlock4Shanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe1Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe1Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe1.ToolTip = null;
                    }
                    break;
                case 12:
                    this.TextBlock5Shanbe1.Text = tmpPersian;
                    this.TextBlock5Shanbe1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe1Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe1Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe1.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe1.ToolTip = null;
                    }
                    break;
                case 13:
                    this.TextBlockJome1.Text = tmpPersian;
                    this.TextBlockJome1.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome1Miladi.Text = tmpMiladi;
                    this.TextBlockJome1Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome1Hijri.Text = tmpHijri;
                    this.TextBlockJome1Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome1.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome1.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome1.ToolTip = null;
                    }
                    break;
                case 14:
                    this.TextBlockShanbe2.Text = tmpPersian;
                    this.TextBlockShanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe2Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe2Hijri.Text = tmpHijri;
                    this.TextBlockShanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridShanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe2.ToolTip = null;
                    }
                    break;
                case 15:
                    this.TextBlock1Shanbe2.Text = tmpPersian;
                    this.TextBlock1Shanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe2Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe2Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe2.ToolTip = null;
                    }
                    break;
                case 16:
                    this.TextBlock2Shanbe2.Text = tmpPersian;
                    this.TextBlock2Shanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe2Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe2Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe2.ToolTip = null;
                    }
                    break;
                case 17:
                    this.TextBlock3Shanbe2.Text = tmpPersian;
                    this.TextBlock3Shanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe2Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe2Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe2.ToolTip = null;
                    }
                    break;
                case 18:
                    this.TextBlock4Shanbe2.Text = tmpPersian;
                    this.TextBlock4Shanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe2Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe2Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe2.ToolTip = null;
                    }
                    break;
                case 19:
                    this.TextBlock5Shanbe2.Text = tmpPersian;
                    this.TextBlock5Shanbe2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe2Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe2Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe2.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe2.ToolTip = null;
                    }
                    break;
                case 20:
                    this.TextBlockJome2.Text = tmpPersian;
                    this.TextBlockJome2.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome2Miladi.Text = tmpMiladi;
                    this.TextBlockJome2Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome2Hijri.Text = tmpHijri;
                    this.TextBlockJome2Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome2.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome2.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome2.ToolTip = null;
                    }
                    break;
                case 21:
                    this.TextBlockShanbe3.Text = tmpPersian;
                    this.TextBlockShanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe3Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe3Hijri.Text = tmpHijri;
                    this.TextBlockShanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridShanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe3.ToolTip = null;
                    }
                    break;
                case 22:
                    this.TextBlock1Shanbe3.Text = tmpPersian;
                    this.TextBlock1Shanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe3Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe3Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe3.ToolTip = null;
                    }
                    break;
                case 23:
                    this.TextBlock2Shanbe3.Text = tmpPersian;
                    this.TextBlock2Shanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe3Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe3Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe3.ToolTip = null;
                    }
                    break;
                case 24:
                    this.TextBlock3Shanbe3.Text = tmpPersian;
                    this.TextBlock3Shanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe3Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe3Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe3.ToolTip = null;
                    }
                    break;
                case 25:
                    this.TextBlock4Shanbe3.Text = tmpPersian;
                    this.TextBlock4Shanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe3Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe3Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe3.ToolTip = null;
                    }
                    break;
                case 26:
                    this.TextBlock5Shanbe3.Text = tmpPersian;
                    this.TextBlock5Shanbe3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe3Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe3Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe3.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe3.ToolTip = null;
                    }
                    break;
                case 27:
                    this.TextBlockJome3.Text = tmpPersian;
                    this.TextBlockJome3.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome3Miladi.Text = tmpMiladi;
                    this.TextBlockJome3Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome3Hijri.Text = tmpHijri;
                    this.TextBlockJome3Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome3.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome3.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome3.ToolTip = null;
                    }
                    break;
                case 28:
                    this.TextBlockShanbe4.Text = tmpPersian;
                    this.TextBlockShanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe4Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe4Hijri.Text = tmpHijri;
                    this.TextBlockShanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridShanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe4.ToolTip = null;
                    }
                    break;
                case 29:
                    this.TextBlock1Shanbe4.Text = tmpPersian;
                    this.TextBlock1Shanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe4Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe4Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe4.ToolTip = null;
                    }
                    break;
                case 30:
                    this.TextBlock2Shanbe4.Text = tmpPersian;
                    this.TextBlock2Shanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe4Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe4Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe4.ToolTip = null;
                    }
                    break;
                case 31:
                    this.TextBlock3Shanbe4.Text = tmpPersian;
                    this.TextBlock3Shanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe4Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe4Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe4.ToolTip = null;
                    }
                    break;
                case 32:
                    this.TextBlock4Shanbe4.Text = tmpPersian;
                    this.TextBlock4Shanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe4Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe4Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe4.ToolTip = null;
                    }
                    break;
                case 33:
                    this.TextBlock5Shanbe4.Text = tmpPersian;
                    this.TextBlock5Shanbe4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe4Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe4Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe4.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe4.ToolTip = null;
                    }
                    break;
                case 34:
                    this.TextBlockJome4.Text = tmpPersian;
                    this.TextBlockJome4.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome4Miladi.Text = tmpMiladi;
                    this.TextBlockJome4Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome4Hijri.Text = tmpHijri;
                    this.TextBlockJome4Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome4.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome4.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome4.ToolTip = null;
                    }
                    break;
                case 35:
                    this.TextBlockShanbe5.Text = tmpPersian;
                    this.TextBlockShanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockShanbe5Miladi.Text = tmpMiladi;
                    this.TextBlockShanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockShanbe5Hijri.Text = tmpHijri;
                    this.TextBlockShanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleShanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridShanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.GridShanbe5.ToolTip = null;
                    }
                    break;
                case 36:
                    this.TextBlock1Shanbe5.Text = tmpPersian;
                    this.TextBlock1Shanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock1Shanbe5Miladi.Text = tmpMiladi;
                    this.TextBlock1Shanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock1Shanbe5Hijri.Text = tmpHijri;
                    this.TextBlock1Shanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle1Shanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid1Shanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid1Shanbe5.ToolTip = null;
                    }
                    break;
                case 37:
                    this.TextBlock2Shanbe5.Text = tmpPersian;
                    this.TextBlock2Shanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock2Shanbe5Miladi.Text = tmpMiladi;
                    this.TextBlock2Shanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock2Shanbe5Hijri.Text = tmpHijri;
                    this.TextBlock2Shanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle2Shanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid2Shanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid2Shanbe5.ToolTip = null;
                    }
                    break;
                case 38:
                    this.TextBlock3Shanbe5.Text = tmpPersian;
                    this.TextBlock3Shanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock3Shanbe5Miladi.Text = tmpMiladi;
                    this.TextBlock3Shanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock3Shanbe5Hijri.Text = tmpHijri;
                    this.TextBlock3Shanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle3Shanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid3Shanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid3Shanbe5.ToolTip = null;
                    }
                    break;
                case 39:
                    this.TextBlock4Shanbe5.Text = tmpPersian;
                    this.TextBlock4Shanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock4Shanbe5Miladi.Text = tmpMiladi;
                    this.TextBlock4Shanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock4Shanbe5Hijri.Text = tmpHijri;
                    this.TextBlock4Shanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle4Shanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid4Shanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid4Shanbe5.ToolTip = null;
                    }
                    break;
                case 40:
                    this.TextBlock5Shanbe5.Text = tmpPersian;
                    this.TextBlock5Shanbe5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlock5Shanbe5Miladi.Text = tmpMiladi;
                    this.TextBlock5Shanbe5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlock5Shanbe5Hijri.Text = tmpHijri;
                    this.TextBlock5Shanbe5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.Rectangle5Shanbe5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.Grid5Shanbe5.ToolTip = toolTipText;
                    }
                    else {
                        this.Grid5Shanbe5.ToolTip = null;
                    }
                    break;
                // Bottom-right cell, the last that FillMonth's loop writes.
                case 41:
                    this.TextBlockJome5.Text = tmpPersian;
                    this.TextBlockJome5.Style = ((System.Windows.Style)(this.FindResource(style)));
                    this.TextBlockJome5Miladi.Text = tmpMiladi;
                    this.TextBlockJome5Miladi.Style = ((System.Windows.Style)(this.FindResource(persianStyle)));
                    this.TextBlockJome5Hijri.Text = tmpHijri;
                    this.TextBlockJome5Hijri.Style = ((System.Windows.Style)(this.FindResource(hijriStyle)));
                    this.RectangleJome5.Style = ((System.Windows.Style)(this.FindResource(textStyle)));
                    if ((toolTipText != "")) {
                        this.GridJome5.ToolTip = toolTipText;
                    }
                    else {
                        this.GridJome5.ToolTip = null;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Moves forward one month, rolling month 12 to month 1 of the next year through
        /// AdvanceMonth, which updates the fields by reference before FillMonth redraws. The
        /// mouse-wheel handler also calls this with null arguments, which the method does not read.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NextMonth_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.AdvanceMonth(ref this.currentYear, ref this.currentMonth, 1);
            this.FillMonth(this.currentYear, this.currentMonth);
        }
        
        /// <summary>
        /// Moves back one month, so month 1 becomes month 12 of the previous year. The wheel
        /// handler calls it with null arguments.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PreviousMonth_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ReduceMonth(ref this.currentYear, ref this.currentMonth, 1);
            this.FillMonth(this.currentYear, this.currentMonth);
        }
        
        /// <summary>
        /// Changes only the year and keeps the shown month, so FillMonth redraws the same month
        /// number one year earlier.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PreviousYear_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.currentYear = (this.currentYear - 1);
            this.FillMonth(this.currentYear, this.currentMonth);
        }
        
        /// <summary>
        /// Moves the shown year forward by one and keeps the month number.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NextYear_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.currentYear = (this.currentYear + 1);
            this.FillMonth(this.currentYear, this.currentMonth);
        }
        
        /// <summary>
        /// Draws the month of the date RefreshToday last stored, not the clock's month. ChangeState
        /// calls it with nulls right after RefreshToday when showing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GoToToday_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.FillMonth(this.todayYear, this.todayMonth);
        }
        
        /// <summary>
        /// Opens the reminder editor for a clicked cell. The sender must be a cell Grid whose name
        /// starts with Grid. The method fills the selected date fields, the three date headers and
        /// the time and text boxes from the table or the clock, then plays the show storyboard.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Day_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // The pattern is anchored and case-insensitive, so only a leading Grid is removed:
            // GridJome3 gives Jome3.
            this.selectedCellName = System.Text.RegularExpressions.Regex.Replace(((System.Windows.Controls.Grid)(sender)).Name, "^Grid", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The Rectangle is found by the same suffix. A cell whose Rectangle is not named this
            // way gives null here, and the Style test below would then throw.
            System.Windows.Shapes.Rectangle clickedGrey = (this.FindName("Rectangle" + this.selectedCellName) as System.Windows.Shapes.Rectangle);
            // Style references are compared by identity with the shared resource instances. Cells
            // drawn in those three styles (Fridays and the days of other months) open no editor.
            if (((clickedGrey.Style == this.FindResource("NakhodDay")) 
                        || (clickedGrey.Style == this.FindResource("AnotherMonthNakhod"))
                        || (clickedGrey.Style == this.FindResource("AnotherMonth")))) {
                return;
            }
            // Cleared first so a day without a reminder opens with an empty box.
            this.TextBoxEventText.Text = "";
            // Year and month come from the shown month, because neighbouring-month cells were
            // turned away above.
            this.selectedYear = this.currentYear;
            this.selectedMonth = this.currentMonth;
            // The day is read back from the cell's day-number text, which FillMonth wrote through
            // convertToPersianNumber.
            this.selectedDay = Drabera.Logic.Extensions.convertToInteger((this.FindName("TextBlock" + this.selectedCellName) as System.Windows.Controls.TextBlock).Text);
            // One DateTime supplies the Gregorian parts directly and the Hijri parts through
            // hijriCalendar.
            System.DateTime date = this.persianCalendar.ToDateTime(this.selectedYear, this.selectedMonth, this.selectedDay, 1, 1, 1, 1);
            this.selectedMiladiDay = date.Day;
            this.selectedMiladiMonth = date.Month;
            this.selectedMiladiYear = date.Year;
            this.selectedHijriYear = this.hijriCalendar.GetYear(date);
            this.selectedHijriMonth = this.hijriCalendar.GetMonth(date);
            this.selectedHijriDay = this.hijriCalendar.GetDayOfMonth(date);
            // The Persian header joins the cell's day text with the month header, which already
            // holds the month name and year.
            this.TextBlockSelectedDateShamsi.Text = ((this.FindName("TextBlock" + this.selectedCellName) as System.Windows.Controls.TextBlock).Text + " " + this.TextBlockThisMonth.Text);
            this.TextBlockSelectedDateMiladi.Text = ((this.FindName("TextBlock" + this.selectedCellName + "Miladi") as System.Windows.Controls.TextBlock).Text);
            this.TextBlockSelectedDateHijri.Text = ((this.FindName("TextBlock" + this.selectedCellName + "Hijri") as System.Windows.Controls.TextBlock).Text);
            // Delete is enabled only when a reminder row exists, because HasEvent with true skips
            // holiday rows. A day with only a holiday opens as a new reminder.
            this.btnDelete.IsEnabled = this.HasEvent(this.selectedYear, this.selectedMonth, this.selectedDay, true);
            if (this.btnDelete.IsEnabled) {
                // GetEventTime uses the same filter as the HasEvent call above, so Value is
                // present here.
                System.Nullable<System.TimeSpan> timespan = this.GetEventTime(this.selectedYear, this.selectedMonth, this.selectedDay);
                this.txtHour.Text = timespan.Value.Hours.ToString();
                this.txtMin.Text = timespan.Value.Minutes.ToString();
                this.TextBoxEventText.Text = this.GetEventText(this.selectedYear, this.selectedMonth, this.selectedDay);
            }
            else {
                // A new reminder starts at the current hour and minute in two-digit form, for
                // example 09 and 05.
                System.DateTime now = System.DateTime.Now;
                this.txtHour.Text = now.ToString("HH");
                this.txtMin.Text = now.ToString("mm");
            }
            System.Windows.Media.Animation.Storyboard storyboard = ((System.Windows.Media.Animation.Storyboard)(this.TryFindResource("Show2HitCalendarEvent")));
            // The handler is taken off the storyboard before it is added, so handlers do not pile
            // up across repeated opens.
            storyboard.Completed -= this.ShowEventStoryboard_Completed;
            storyboard.Completed += this.ShowEventStoryboard_Completed;
            // Begin runs the show animation, and ShowEventStoryboard_Completed puts focus in the
            // text box once it ends.
            storyboard.Begin();
            Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.ClickSound, false);
        }
        
        /// <summary>
        /// Runs when the show animation ends. It detaches itself from the sender, the ClockGroup
        /// that WPF passes for a storyboard, and focuses the reminder text box so typing can start
        /// at once.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowEventStoryboard_Completed(object sender, System.EventArgs e) {
            ((System.Windows.Media.Animation.ClockGroup)(sender)).Completed -= this.ShowEventStoryboard_Completed;
            this.TextBoxEventText.Focus();
        }
        
        /// <summary>
        /// With true, it outlines the reminder text box in red, focuses it and plays the warning
        /// sound. With false, it restores the normal border colour silently. Save calls it with
        /// false first so an earlier error border does not outlast a valid entry, and ChangeState
        /// calls it with false when the editor closes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowEventTextError(bool showError) {
            this.TextBoxEventText.BorderBrush = (showError ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red) : new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFFFD768")))));
            if (showError) {
                this.TextBoxEventText.Focus();
                Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.WarningSound, false);
            }
        }
        
        /// <summary>
        /// Saves the editor's text and time as the reminder for the selected date, then redraws,
        /// reloads today's alarm and closes the editor. The text is trimmed first, so a box holding
        /// only spaces counts as empty and shows the error instead of saving.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BtnSave_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ShowEventTextError(false);
            string eventText = this.TextBoxEventText.Text.Trim();
            if (string.IsNullOrEmpty(eventText)) {
                this.ShowEventTextError(true);
                return;
            }
            // A blank or unreadable box counts as 0, the lowest hour and minute NumericTextBox
            // allows, as its LostFocus does.
            int hour;
            int minute;
            int.TryParse(this.txtHour.Text, out hour);
            int.TryParse(this.txtMin.Text, out minute);
            // Updates the first reminder row for the date if one exists, otherwise adds a row.
            // Holiday rows for the same date are not touched, because the query filters on
            // xIsHoliday false. SaveChanges writes either case before the context is disposed.
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                Drabera.Data.tblCalendarEvent dbRow = entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == false) 
                                && ((calendar.xYear == this.selectedYear) 
                                && ((calendar.xMonth == this.selectedMonth) 
                                && (calendar.xDay == this.selectedDay))))).FirstOrDefault();
                if ((dbRow == null)) {
                    Drabera.Data.tblCalendarEvent newRow = new Drabera.Data.tblCalendarEvent();
                    newRow.xYear = this.selectedYear;
                    newRow.xMonth = this.selectedMonth;
                    newRow.xDay = this.selectedDay;
                    newRow.xHour = hour;
                    newRow.xMinute = minute;
                    newRow.xContent = eventText;
                    entity.tblCalendarEvents.AddObject(newRow);
                }
                else {
                    // The key fields get the values they were matched on, so in effect only hour,
                    // minute and content change.
                    dbRow.xYear = this.selectedYear;
                    dbRow.xMonth = this.selectedMonth;
                    dbRow.xDay = this.selectedDay;
                    dbRow.xHour = hour;
                    dbRow.xMinute = minute;
                    dbRow.xContent = eventText;
                }
                entity.SaveChanges();
            }
            System.Windows.Shapes.Rectangle clickedGrey = (this.FindName(("Rectangle" + this.selectedCellName)) as System.Windows.Shapes.Rectangle);
            if (this.IsHoliday(this.selectedYear, this.selectedMonth, this.selectedDay)) {
                clickedGrey.Style = (this.FindResource("EventAnotherMonthNakhod") as System.Windows.Style);
            }
            else {
                clickedGrey.Style = (this.FindResource("EventAnotherMonth") as System.Windows.Style);
            }
            // FillMonth rebuilds every cell from the table, so the saved day shows its new style
            // and tooltip. RefreshToday then reloads alarmTime, so a reminder saved for today with
            // a later time will fire.
            this.FillMonth(this.currentYear, this.currentMonth);
            this.RefreshToday();
            Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.CalendarRegulate, false);
            // Setting Hide while the editor is visible closes only the editor, through
            // ChangeState's first branch, and the calendar stays shown.
            this.State = Drabera.Controls.Calendar.CalendarState.Hide;
        }
        
        /// <summary>
        /// Removes the first reminder row for a date, if any, and redraws. Tick calls it for
        /// today's date after raising an alarm, and BtnDelete_Click calls it for the selected date.
        /// Holiday rows are kept in both cases.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DeleteEvent(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                Drabera.Data.tblCalendarEvent dbRow = entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == false) 
                                && ((calendar.xYear == year) 
                                && ((calendar.xMonth == month) 
                                && (calendar.xDay == day))))).FirstOrDefault();
                if ((dbRow != null)) {
                    entity.tblCalendarEvents.DeleteObject(dbRow);
                    entity.SaveChanges();
                }
            }
            // No cell is selected when the alarm deletes a reminder before any click; FillMonth
            // redraws every cell just after.
            if ((this.selectedCellName != null)) {
                System.Windows.Shapes.Rectangle clickedGrey = (this.FindName(("Rectangle" + this.selectedCellName)) as System.Windows.Shapes.Rectangle);
                // A selected name containing Jome belongs to column 6 and gets NakhodDay, and
                // other cells get NormalDay. FillMonth then restyles every cell from the table.
                if (System.Text.RegularExpressions.Regex.IsMatch(this.selectedCellName, "Jome|Tnakhod", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
                    clickedGrey.Style = (this.FindResource("NakhodDay") as System.Windows.Style);
                }
                else {
                    clickedGrey.Style = (this.FindResource("NormalDay") as System.Windows.Style);
                }
            }
            // The redraw uses currentYear and currentMonth. When Tick deletes today's reminder
            // while another month is being browsed, that browsed month is what gets redrawn.
            this.FillMonth(this.currentYear, this.currentMonth);
        }
        
        /// <summary>
        /// حذف یادآوری
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BtnDelete_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Deletes the reminder for the selected date, which the editor's Delete button allows
            // only when one exists. Afterwards the method plays the click sound and asks to hide,
            // which closes the editor while it is visible.
            this.DeleteEvent(this.selectedYear, this.selectedMonth, this.selectedDay);
            // Reloads alarmTime, as save does, so a deleted reminder for today raises no alarm.
            this.RefreshToday();
            Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.ClickSound, false);
            this.State = Drabera.Controls.Calendar.CalendarState.Hide;
        }
        
        /// <summary>
        /// Opens its own RubiDB context and reports whether any row matches the date. With
        /// ignoreHolidays false, the first condition is always true, so holiday and reminder rows
        /// both count. With true, only rows whose xIsHoliday is false count. FillMonth calls this
        /// up to twice per current-month cell, so each redraw runs many short queries.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasEvent(int year, int month, int day, bool ignoreHolidays = false) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                return (entity.tblCalendarEvents.Where(calendar => (((ignoreHolidays == false) 
                                    || (calendar.xIsHoliday == false)) 
                                    && ((calendar.xYear == year) 
                                    && ((calendar.xMonth == month) 
                                    && (calendar.xDay == day))))).FirstOrDefault() != null);
            }
        }
        
        /// <summary>
        /// True when the date has a row with xIsHoliday true. FillMonth uses it for the red day
        /// text, and BtnSave_Click uses it to choose the Rectangle style.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsHoliday(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                return (entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == true) 
                                    && ((calendar.xYear == year) 
                                    && ((calendar.xMonth == month) 
                                    && (calendar.xDay == day))))).FirstOrDefault() != null);
            }
        }
        
        /// <summary>
        /// Same test as HasEvent with ignoreHolidays true: true when a non-holiday row exists for
        /// the date.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasReminder(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                return (entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == false) 
                                    && ((calendar.xYear == year) 
                                    && ((calendar.xMonth == month) 
                                    && (calendar.xDay == day))))).FirstOrDefault() != null);
            }
        }
        
        /// <summary>
        /// Builds a TimeSpan from the first reminder row's hour and minute with zero seconds, or
        /// returns null when the date has no reminder. xHour and xMinute are read through Value, so
        /// a matched row with either column null throws InvalidOperationException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Nullable<System.TimeSpan> GetEventTime(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                Drabera.Data.tblCalendarEvent dbRow = entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == false) 
                                && ((calendar.xYear == year) 
                                && ((calendar.xMonth == month) 
                                && (calendar.xDay == day))))).FirstOrDefault();
                if ((dbRow != null)) {
                    return new System.Nullable<System.TimeSpan>(new System.TimeSpan(((int)(dbRow.xHour.Value)), ((int)(dbRow.xMinute.Value)), 0));
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns the content of the first reminder row for the date, or string.Empty when there
        /// is none. SetDayCell treats an empty result as no tooltip, and Tick passes the result to
        /// OnAlarm unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetEventText(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                Drabera.Data.tblCalendarEvent dbRow = entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == false) 
                                && ((calendar.xYear == year) 
                                && ((calendar.xMonth == month) 
                                && (calendar.xDay == day))))).FirstOrDefault();
                if ((dbRow != null)) {
                    return dbRow.xContent;
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Holiday counterpart of GetEventText: returns the content of the first row with
        /// xIsHoliday true for the date, or string.Empty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetHolidayText(int year, int month, int day) {
            using (Drabera.Data.RubiDB entity = Drabera.Data.RubiDB.Connect()) {
                Drabera.Data.tblCalendarEvent dbRow = entity.tblCalendarEvents.Where(calendar => ((calendar.xIsHoliday == true) 
                                && ((calendar.xYear == year) 
                                && ((calendar.xMonth == month) 
                                && (calendar.xDay == day))))).FirstOrDefault();
                if ((dbRow != null)) {
                    return dbRow.xContent;
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// با چرخش چه به جلو چه به عقب ماه تغییر میکند
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalendarData_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
            // Acts only while CalendarData is visible. A negative Delta, from the wheel turned
            // toward the user, goes back a month. Any other value, zero included, goes forward.
            // The event is not marked handled, so it keeps routing.
            if ((this.CalendarData.Visibility == System.Windows.Visibility.Visible)) {
                if ((0 > e.Delta)) {
                    this.PreviousMonth_Click(null, null);
                }
                else {
                    this.NextMonth_Click(null, null);
                }
            }
        }
        
        /// <summary>
        /// Plays the click sound, then asks to hide. ChangeState plays the click sound again when
        /// the state really changes, and closes only the editor while the editor is open.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BtnClose_Click(object sender, System.Windows.RoutedEventArgs e) {
            Drabera.Logic.Utility.PlaySound(Drabera.Logic.Config.ClickSound, false);
            this.State = Drabera.Controls.Calendar.CalendarState.Hide;
        }
        
        /// <summary>
        /// Marks the right-button release handled so it goes no further. In WPF this also keeps the
        /// TextBox's default context menu from opening, because that menu opens only for an
        /// unhandled release.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBox_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            e.Handled = true;
        }
    }
}
