/*
 * Declares the player's saved state: level progress, question number, coin balances, share and
 * usage counts, two flags and the sound volume. GameSettings keeps each value in Android shared
 * preferences, and SoundManager reads the volume on every play.
 */
namespace CelebGame.Core.Services
{
    public interface IGameSettings
    {
        int AllowedLevelSetting { get; set; }
        int SelectedLevelSetting { get; set; }
        int QuestionNoSetting { get; set; }
        int UserCoinsSetting { get; set; }
        int PurchasedCoinsSetting { get; set; }
        int ShareCountSetting { get; set; }
        int UsageCountSetting { get; set; }
        bool IsFreeCoinsSetting { get; set; }
        bool IsDefaultLanguageSetting { get; set; }
        float SoundVolumeSetting { get; set; }
    }
}
