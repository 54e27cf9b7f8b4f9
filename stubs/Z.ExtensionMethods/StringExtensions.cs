// Stand-in for Z.ExtensionMethods, which no registry here serves: only the string extension that this project calls.
namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        public static string[] Split(this string text, string separator)
        {
            return text.Split(new[] { separator }, System.StringSplitOptions.None);
        }
    }
}
