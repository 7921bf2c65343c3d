/*
 * Declares the game's fixed numbers and per-level lookups. Setup registers one GameHelper for it.
 * GameView reads ShareCount from it directly to cap share rewards. GameSettings uses InitCoins as
 * the coin balance a player has before any balance is saved.
 */
namespace CelebGame.Core.Services
{
    public interface IGameHelper
    {
        int TotalLevels { get; }
        int InitCoins { get; }
        int ExposeALetterCoins { get; }
        int RemoveLettersCoins { get; }
        int SolveQuestionCoins { get; }
        int FreeCoins { get; }
        int FreeCoinsDuration { get; }
        int AwardedCoins { get; }
        int CoinsForSale1 { get; }
        int CoinsForSale2 { get; }
        int CoinsForSale3 { get; }
        int CoinsForSale4 { get; }
        int FreeCoinsForShare { get; }
        int ShareCount { get; }

        string GetLevelName(int level);
        int GetLevelImageCount(int level);
        int ParamToInt(string param);
    }
}
