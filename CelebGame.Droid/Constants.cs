namespace CelebGame.Droid
{
	public static class Constants
	{
		public const string SUPPORT_EMAIL = "support@games-publisher.example";
		public const int COPYRIGHT_YEAR_START = 2015;
		public const string PUBLISHER = "games-publisher.example";
	}
}
