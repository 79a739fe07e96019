namespace App.Holders
{
	/// <summary>
	/// The device's kinds of track. There is one instance of each, so a kind can key a dictionary.
	/// </summary>
	public sealed class SectionKind
	{
		public enum Code
		{
			Media,
			Ringtone,
			Book,
			VoiceMemo
		}

		public static readonly SectionKind Media = new SectionKind(Code.Media);
		public static readonly SectionKind Ringtone = new SectionKind(Code.Ringtone);
		public static readonly SectionKind Book = new SectionKind(Code.Book);
		public static readonly SectionKind VoiceMemo = new SectionKind(Code.VoiceMemo);

		private Code kind;

		private SectionKind(Code kind)
		{
			this.kind = kind;
		}

		public Code Kind
		{
			get
			{
				return kind;
			}
		}
	}
}
