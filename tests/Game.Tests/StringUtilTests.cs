/*
 * Checks the display strings the screens use: ordinals, cash and count strings, weekday and short
 * month names, goal descriptions, and a font size scaled to fit. Cash and count checks run under
 * the invariant culture so the "," grouping does not depend on the machine. The helper puts back
 * the culture it found even when an assertion throws.
 */
using System.Globalization;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.Utility;
using Xunit;

namespace Game.Tests
{
    public class StringUtilTests
    {
        /// <summary>Runs the checks with "," grouping, whatever the machine's culture.</summary>
        static void in_invariant_culture( System.Action checks )
        {
            var before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try { checks(); }
            finally { CultureInfo.CurrentCulture = before; }
        }

        [Fact]
        public void Display_strings_read_as_the_screens_show_them()
        {
            Assert.Equal( new[] { "1st", "2nd", "3rd", "4th" },
                new[] { 1, 2, 3, 4 }.Select( StringUtil.MakeOrdinalString ) );
            in_invariant_culture( () =>
            {
                Assert.Equal( "$1,234,567", StringUtil.MakeCashString( 1234567 ) );
                // The int and long overloads give the same text.
                Assert.Equal( "$1,234,567", StringUtil.MakeCashString( 1234567L ) );
                Assert.Equal( "1,234", StringUtil.MakeCountString( 1234 ) );
            } );
            Assert.Equal( "Monday", StringUtil.ConvertWeekdayToString( DayOfWeek.MONDAY ) );
            Assert.Equal( "Sunday", StringUtil.ConvertWeekdayToString( DayOfWeek.SUNDAY ) );
            Assert.Equal( "Jan", StringUtil.MakeMonthNameShort( 0 ) );
            Assert.Equal( "Dec", StringUtil.MakeMonthNameShort( 11 ) );
            // The goal index is 0-based: 0 is a win and 2 a top 3.
            Assert.Equal( "WIN", StringUtil.MakeGoalDescription( 0, true ) );
            Assert.Equal( "TOP 3 Finish", StringUtil.MakeGoalDescription( 2, true ) );
            // The size is scaled by the third argument over the second: 24 × 150/300 = 12.
            Assert.Equal( 12, StringUtil.CalculateDesiredFontSize( 24, 300f, 150f ) );
        }

        [Fact]
        public void Ordinals_give_the_teens_th_and_a_lone_zero_no_suffix()
        {
            // 11, 12 and 13, and also 111 and 112, take th; 21 to 23 and 101 take st, nd and rd; a
            // lone 0 gets no suffix.
            Assert.Equal( new[] { "11th", "12th", "13th", "21st", "22nd", "23rd", "10th", "111th", "112th", "101st", "0" },
                new[] { 11, 12, 13, 21, 22, 23, 10, 111, 112, 101, 0 }.Select( StringUtil.MakeOrdinalString ) );
        }

        [Fact]
        public void Edges_give_dashes_null_a_throw_or_the_unscaled_size()
        {
            in_invariant_culture( () =>
            {
                Assert.Equal( "-$1,500", StringUtil.MakeCashString( -1500L ) );
                // long.MinValue, which has no positive counterpart, still prints in full with a
                // leading minus.
                Assert.Equal( "-$9,223,372,036,854,775,808", StringUtil.MakeCashString( long.MinValue ) );
            } );
            // Zero and negative counts both show --.
            Assert.Equal( "--", StringUtil.MakeCountString( 0 ) );
            Assert.Equal( "--", StringUtil.MakeCountString( -3 ) );
            // Without the flag, index 2 gives just TOP 3, with no Finish.
            Assert.Equal( "TOP 3", StringUtil.MakeGoalDescription( 2, false ) );
            // LENGTH, past the last weekday, gives null rather than a name.
            Assert.Null( StringUtil.ConvertWeekdayToString( DayOfWeek.LENGTH ) );
            // Month indices run 0 to 11, and any index outside them throws.
            Assert.Throws<System.IndexOutOfRangeException>( () => StringUtil.MakeMonthNameShort( 12 ) );
            Assert.Throws<System.IndexOutOfRangeException>( () => StringUtil.MakeMonthNameShort( -1 ) );
            // The scale never exceeds 1, and the size is truncated: 25 × 100/300 = 8.33 → 8.
            Assert.Equal( 24, StringUtil.CalculateDesiredFontSize( 24, 100f, 150f ) );
            Assert.Equal( 8, StringUtil.CalculateDesiredFontSize( 25, 300f, 100f ) );
        }
    }
}
