/*
 * Checks the add-in's rules one by one: number parsing and its error texts under the short-code
 * and landline settings, sender ID checks, character and part counting of SMS texts, and
 * placeholder formatting. One started add-in is kept in a static field and reused by each test
 * instance while it is still Globals.PrireFen.
 */
using System;
using System.Linq;
using Xunit;

namespace PrireFen.Tests
{
    // the rules the jobs rest on: number and sender checks, SMS counting, text formatting
    [Collection("AddIn")]
    public class RulesTests
    {
        /// <summary>
        /// Static, because xUnit creates a new instance for every test case.
        /// </summary>
        private static PrireFen fAddIn;

        public RulesTests(GatewayFixture aFixture)
        {
            // Starts a new add-in when there is none yet or another class has started a newer one.
            if (fAddIn == null || !ReferenceEquals(fAddIn, Globals.PrireFen)) fAddIn = AddIn.Start(aFixture.Gateway);
        }

        /// <summary>
        /// A null ID stands for no error, expected as an empty string.
        /// </summary>
        private static string Text(string aID) { return aID == null ? "" : fAddIn.getRessourceString(aID); }

        [Theory]
        [InlineData("0171 2345678", false, false, "+491712345678", null)]                 // national -> account's country prefix, German mobile
        [InlineData("+49 (0) 171/234-5678", false, false, "+491712345678", null)]         // +, (0) and delimiters dropped
        [InlineData("+43 664 1234567", false, false, "+436641234567", null)]              // abroad: not checked further
        [InlineData("0171 234567a", false, false, null, "ErrorParseMSISDN_InvalidSigns")]
        [InlineData("  ", false, false, null, "ErrorParseMSISDN_Empty")]
        [InlineData("()/", false, false, null, "ErrorParseMSISDN_InvalidNumber")]         // no digit left
        [InlineData("000171 2345678", false, false, null, "ErrorParseMSISDN_InvalidNumber")]
        [InlineData("0", false, false, null, "ErrorParseMSISDN_ToShort")]
        [InlineData("22 333", true, false, "22333", null)]                                // short code allowed
        [InlineData("22333", false, false, null, "ErrorParseMSISDN_ShortCodeNotAllowed")]
        [InlineData("491712345678", true, false, null, "ErrorParseMSISDN_InvalidNumber")] // too long for a short code
        [InlineData("030 1234567", false, true, "+49301234567", null)]                    // landline allowed
        [InlineData("030 1234567", false, false, null, "ErrorParseMSISDN_LandlineNotAllowed")]
        [InlineData("0171 123", false, false, null, "ErrorParseMSISDN_InvalidNumber")]    // German mobile prefix, too few digits
        [InlineData("333 1234567", false, false, "+393331234567", null)]                  // Italian mobile
        public void ParseMSISDN(string aInput, bool aShortCode, bool aLandline, string aExpected, string aErrorID)
        {
            // The settings live on the shared add-in, so each row sets both fields again.
            typeof(PrireFen).GetField("fSetting_AllowShortCodeAsMSISDN", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(fAddIn, aShortCode);
            typeof(PrireFen).GetField("fSetting_AllowLandlineAsMSISDN", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(fAddIn, aLandline);
            string lClean, lError;
            // Parsing returns true only for rows with an expected number; for example "0171
            // 2345678" becomes +491712345678.
            Assert.Equal(aExpected != null, fAddIn.parseMSISDN(aInput, out lClean, out lError));
            Assert.Equal(Text(aErrorID), lError);
            if (aExpected != null) Assert.Equal(aExpected, lClean);
        }

        [Theory]
        [InlineData("", null)]
        [InlineData("+491712345678", null)]
        [InlineData("Praxis Dr-B", null)]
        [InlineData("123456789012345678901", "ErrorParseSourceID_NumericToLong")]
        [InlineData("PraxisDrBerg", "ErrorParseSourceID_AlphaNumericToLong")]
        [InlineData("Praxis!", "ErrorParseSourceID_InvalideSigns")]
        public void CheckSourceID(string aSourceID, string aErrorID)
        {
            string lError;
            Assert.Equal(aErrorID == null, fAddIn.checkSourceID(aSourceID, out lError));
            Assert.Equal(Text(aErrorID), lError);
        }

        [Theory]
        [InlineData("a", 160, 160, 1, 0, "")]
        [InlineData("a", 161, 161, 2, 145, "")]       // more than one SMS: parts of 153
        [InlineData("€", 80, 160, 1, 0, "")]          // extension characters count 2
        [InlineData("Grüße ☺ ç☺", 1, 13, 1, 147, "☺, ç")]
        public void SMSData_CountsCharactersAndParts(string aText, int aRepeat, int aChars, int aParts, int aLeft, string aInvalid)
        {
            // Repeating the text builds long inputs; for example 161 times "a".
            SMSData lData = new SMSData(string.Concat(Enumerable.Repeat(aText, aRepeat)));
            // For 161 "a", two parts of 153 give 306 places, and 306 minus 161 leaves 145; 80 "€"
            // count 160 and fill one SMS exactly.
            Assert.Equal(new object[] { aChars, aParts, aLeft, aInvalid, aInvalid == "" },
                new object[] { lData.CharCount, lData.SMSPartCount, lData.CharsLeft, lData.InvalideChars, lData.IsValide });
        }

        [Theory]
        [InlineData("{1}, {0}, {1}", "b, a, b", "a", "b")]
        public void Format_ReplacesPlaceholders(string aFormat, string aExpected, string aA, string aB)
        {
            // Placeholders may repeat and come in any order.
            Assert.Equal(aExpected, PrireFen.Format(aFormat, aA, aB));
        }
    }
}
