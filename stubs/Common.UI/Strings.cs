// Stand-in for the maker's string hiding (Common.Core): hands back a placeholder made from the
// argument and decodes nothing.
using System;

namespace Common.Core
{
    public static class TranslateHelper
    {
        public static string _(string hidden)
        {
            return "T(" + hidden + ")";
        }

        public static string _(byte[] hidden)
        {
            return _(Convert.ToBase64String(hidden));
        }
    }

    public static class StringSecurer
    {
        public static string _(string hidden)
        {
            return "S(" + hidden + ")";
        }
    }
}
