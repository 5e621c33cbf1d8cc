using System.Text;
using DORNEMEX.GameState;

namespace DORNEMEX.Utility {
	public static class StringUtil {
		/// <summary>
		/// The suffix comes from the last digit, but 11-19 in the last two digits always get "th":
		/// 1 → "1st", 12 → "12th", 23 → "23rd", 111 → "111th". A lone 0 gets no suffix.
		/// </summary>
		public static string MakeOrdinalString(int num) {
			int num10 = num % 10;
			int num100 = num % 100;

			var sb = new StringBuilder( num.ToString(), num.ToString().Length + 2 );

			if ( num10 == 4 ||
				num10 == 5 ||
				num10 == 6 ||
				num10 == 7 ||
				num10 == 8 ||
				num10 == 9 ||
				( num10 == 0 && num >= 10 ) ||
				( num100 >= 11 && num100 <= 19 ) ) {
				sb.Append( "th" );
			}
			else if ( num10 == 1 ) {
				sb.Append( "st" );
			}
			else if ( num10 == 2 ) {
				sb.Append( "nd" );
			}
			else if ( num10 == 3 ) {
				sb.Append( "rd" );
			}

			return sb.ToString();
		}

		/// <summary>
		/// The index is zero-based, so 0 → "Jan" and 11 → "Dec". Anything outside 0-11 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string MakeMonthNameShort( int num ) {
			string[] monthNames = new string[12] {
			"Jan",
			"Feb",
			"Mar",
			"Apr",
			"May",
			"Jun",
			"Jul",
			"Aug",
			"Sep",
			"Oct",
			"Nov",
			"Dec"
			};

			return monthNames[num];
		}

		public static string MakeCashString( int amount ) {
			string str = "$";
			// N0 groups digits by the current culture and drops decimals, e.g. 1234567 →
			// "$1,234,567" under en-US.
			return str + amount.ToString( "N0" );
		}

		public static string MakeCashString( long amount ) {
			// The sign goes before the dollar sign: -1500 → "-$1,500". Casting to decimal first
			// keeps Math.Abs from overflowing on long.MinValue.
			string str = amount < 0L ? "-$" : "$";
			return str + System.Math.Abs( (decimal)amount ).ToString( "N0" );
		}

		public static string MakeCountString( int amount ) {
			// Zero and negative counts render as "--".
			if ( amount <= 0 ) {
				return "--";
			}
			return amount.ToString( "N0" );
		}

		public static string MakeGoalDescription(int desiredFinished, bool is_long) {
			// desiredFinished is zero-based: 0 → "WIN", 2 → "TOP 3", or "TOP 3 Finish" when
			// is_long is set.
			if ( desiredFinished == 0 ) {
				return "WIN";
			}
			int pos = desiredFinished + 1;
			string description = ("TOP " + pos);
			if (is_long) {
				description = description + " Finish";
			}
			return description;
		}

		public static string ConvertWeekdayToString( DayOfWeek day ) {
			switch ( day ) {
				case DayOfWeek.MONDAY:
					return "Monday";
				case DayOfWeek.TUESDAY:
					return "Tuesday";
				case DayOfWeek.WEDNESDAY:
					return "Wednesday";
				case DayOfWeek.THURSDAY:
					return "Thursday";
				case DayOfWeek.FRIDAY:
					return "Friday";
				case DayOfWeek.SATURDAY:
					return "Saturday";
				case DayOfWeek.SUNDAY:
					return "Sunday";
				case DayOfWeek.LENGTH:
					break;
				default:
					break;
			}
			// LENGTH and any unlisted value return null.
			return null;
		}

		/// helper function used by all widgets and controls to set a respective font size, based on available space
		/// IMPORTANT NOTE::
		/// Unity users need to make sure to initialize the text field to the EXACT same layout values 
		/// when initializing a text field as when making changes to the font size.
		/// A lot of static text is initialized manually from unity, while replacing text after it's been initalized by setting the 
		/// text values... So it's best to set the font size on any layout changes, only if the rendering context does not change
        /// This mistake will cause static text to sporadically have the incorrect font size, depending on how the user sets the text value.

		public static int CalculateDesiredFontSize( int initial_font_size, float preferred_width, float text_field_size ) {
			// The scale is capped at 1, so text only ever shrinks: size 24, preferred width 300,
			// field 150 → 24 × 0.5 = 12. The int cast truncates.
			float scale = DORNEMEXMath.Min( text_field_size / preferred_width, 1.0f );
			return (int)( initial_font_size * scale );
		}
	}
}
