/*
 * Supplies fixed game settings to the core through IGameHelper: starting coins, coin costs of the
 * letter and question actions, free and awarded coins, coin pack sizes and share rewards. Each
 * getter reads a private field set inline and never changed, so every instance reports the same
 * numbers. The level methods map levels 1 to 4 to a name and an image count, and ParamToInt turns
 * number words into integers. All three fall back to 1 or level 1 for input they do not recognise.
 */
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
	public class GameHelper : IGameHelper
	{
		public int TotalLevels { get { return totalLevels; } }
		public int InitCoins { get { return initCoins; } }
		public int ExposeALetterCoins { get { return exposeALetterCoins; } }
		public int RemoveLettersCoins { get { return removeLettersCoins; } }
		public int SolveQuestionCoins { get { return solveQuestionCoins; } }
		public int FreeCoins { get { return freeCoins; } }
		public int FreeCoinsDuration { get { return freeCoinsDuration; } }
		public int AwardedCoins { get { return awardedCoins; } }
		public int CoinsForSale1 { get { return coinsForSale1; } }
		public int CoinsForSale2 { get { return coinsForSale2; } }
		public int CoinsForSale3 { get { return coinsForSale3; } }
		public int CoinsForSale4 { get { return coinsForSale4; } }
		public int FreeCoinsForShare { get { return freeCoinsForShare; } }
		public int ShareCount { get { return shareCount; } }

		/// <summary>
		/// TotalLevels matches the four cases that the level switches below handle.
		/// </summary>
		private int totalLevels = 4;
		private int initCoins = 400;
		private int exposeALetterCoins = 60;
		private int removeLettersCoins = 80;
		private int solveQuestionCoins = 160;
		private int freeCoins = 100;
		private int freeCoinsDuration = 86400;
		private int awardedCoins = 5;
		private int coinsForSale1 = 350;
		private int coinsForSale2 = 750;
		private int coinsForSale3 = 2000;
		private int coinsForSale4 = 4500;
		private int freeCoinsForShare = 350;
		private int shareCount = 3;

		/// <summary>
		/// Every level has the same count, so GetLevelImageCount returns 40 for any input, in range
		/// or not.
		/// </summary>
		const int imageCountlevel1 = 40;
		const int imageCountlevel2 = 40;
		const int imageCountlevel3 = 40;
		const int imageCountlevel4 = 40;

		/// <summary>
		/// Levels 1 to 4 get their own name, while any other number, e.g. 0 or 5, gets "level1".
		/// </summary>
		public string GetLevelName(int level)
		{
			switch (level) 
			{
				case 1:
					return "level1";
				case 2:
					return "level2";
				case 3:
					return "level3";
				case 4:
					return "level4";
				default:
					return "level1";
			}
		}

		public int GetLevelImageCount(int level)
		{
			switch (level) 
			{
			case 1:
				return GameHelper.imageCountlevel1;
			case 2:
				return GameHelper.imageCountlevel2;
			case 3:
				return GameHelper.imageCountlevel3;
			case 4:
				return GameHelper.imageCountlevel4;
			default:
				return GameHelper.imageCountlevel1;
			}
		}

		/// <summary>
		/// Only the exact lowercase words listed match, so "Two" or "2" falls to the default and
		/// returns 1. A null string also returns 1, because a C# string switch sends null to
		/// default.
		/// </summary>
		public int ParamToInt(string param)
		{
			switch (param)
			{
			case "one":
				return 1;
			case "two":
				return 2;
			case "three":
				return 3;
			case "four":
				return 4;
			case "five":
				return 5;
			case "six":
				return 6;
			case "seven":
				return 7;
			case "eight":
				return 8;
			case "nine":
				return 9;
			case "ten":
				return 10;
			case "eleven":
				return 11;
			case "twelve":
				return 12;
			case "thirdteen":
				return 13;
			case "fourteen":
				return 14;
			case "fifteen":
				return 15;
			case "sixteen":
				return 16;
			case "seventeen":
				return 17;
			case "eighteen":
				return 18;
			case "nineteen":
				return 19;
			case "twenty":
				return 20;
			case "twentyone":
				return 21;
			case "twentytwo":
				return 22;
			case "twentythree":
				return 23;
			case "twentyfour":
				return 24;
			case "twentyfive":
				return 25;
			case "twentysix":
				return 26;
			case "twentyseven":
				return 27;
			default:
				return 1;
			}
		}
	}
}
