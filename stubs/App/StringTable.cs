// Stand-in for the maker's table of hidden strings: hands back a placeholder made from the id,
// never the text.
namespace App
{
	internal static class StringTable
	{
		public static string Get(int id)
		{
			return "s" + id;
		}
	}
}
