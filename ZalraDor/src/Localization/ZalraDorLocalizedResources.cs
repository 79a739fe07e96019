/*
 * Provides one shared instance, built once by a generic resource factory in a static field
 * initializer, plus string properties for byte-size units and a zero-byte count in short and Full
 * forms; every property returns a literal equal to its own name.
 */
namespace ZalraDor.Localization
{
	public sealed class ZalraDorLocalizedResources
	{
		public ZalraDorLocalizedResources()
		{ }

		/// <summary>
		/// Runs at type initialization, so Current returns this same object on every call.
		/// </summary>
		private static readonly ZalraDorLocalizedResources current =
			Common.UI.ResxLocalizableObject.ResourceServices<ZalraDorLocalizedResources>.CreateResources();

		public static ZalraDorLocalizedResources Current
		{
			get
			{
				return current;
			}
		}

		public string Gb
		{
			get
			{
				return "Gb";
			}
		}

		public string GbFull
		{
			get
			{
				return "GbFull";
			}
		}

		public string Mb
		{
			get
			{
				return "Mb";
			}
		}

		public string MbFull
		{
			get
			{
				return "MbFull";
			}
		}

		public string Kb
		{
			get
			{
				return "Kb";
			}
		}

		public string KbFull
		{
			get
			{
				return "KbFull";
			}
		}

		public string B
		{
			get
			{
				return "B";
			}
		}

		public string BFull
		{
			get
			{
				return "BFull";
			}
		}

		public string ZeroBytesCount
		{
			get
			{
				return "ZeroBytesCount";
			}
		}

		public string ZeroBytesCountFull
		{
			get
			{
				return "ZeroBytesCountFull";
			}
		}
	}
}
