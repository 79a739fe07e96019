/*
 * Resolves the local host's DNS entry and returns the text of its last IPv4 address, or an empty
 * string if there is none.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace ZalraDor.Model
{
	public static class NetworkHelper
	{
		public static string GetLocalIP()
		{
			var localIP = string.Empty;
			var host = Dns.GetHostEntry(Dns.GetHostName());
			foreach (var ip in host.AddressList)
			{
				if (ip.AddressFamily.ToString().Equals("InterNetwork"))
				{
					localIP = ip.ToString();
				}
			}
			return localIP;
		}
	}
}
