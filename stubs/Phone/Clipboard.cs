// Stand-in for the phone's jp.ne.donuts.uniclipboard.Clipboard (the UniClipboard plugin's Java side):
// keeps the text that was set.
namespace Phone
{
    public static class Clipboard
    {
        static string text;

        public static void setText(string value) => text = value;
        public static string getText() => text;

        internal static void ResetState() => text = null;
    }
}
