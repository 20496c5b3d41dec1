// Stand-in for the RTLService text-shaping library: RTL.GetText returns the text as given (no
// right-to-left shaping is done).
namespace RTLService
{
    public static class RTL
    {
        public enum NumberFormat { WesternArabicNumerals }

        public static string GetText(string text) => text;
        public static string GetText(string text, NumberFormat format) => text;
    }
}
