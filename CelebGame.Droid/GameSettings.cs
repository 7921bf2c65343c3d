/*
 * Keeps the player's settings in the Android shared preferences file "CelebGame". Each property
 * reads its own key and falls back to a default when the key is missing. Each set commits at once,
 * so the value is written before the setter returns. Setup registers one instance.
 */
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
    public class GameSettings : IGameSettings
    {
        /// <summary>
        /// The field initializer runs when Setup creates the instance, so Application.Context must
        /// already be available at that point.
        /// </summary>
        ISharedPreferences prefs = Application.Context.GetSharedPreferences("CelebGame", FileCreationMode.Private);

        /// <summary>
        /// AllowedLevel starts at 1, while SelectedLevel and QuestionNo start at 0.
        /// </summary>
        public int AllowedLevelSetting { get { return prefs.GetInt("AllowedLevel", 1); } set { prefs.Edit().PutInt("AllowedLevel", value).Commit(); } }
        public int SelectedLevelSetting { get { return prefs.GetInt("SelectedLevel", 0); } set { prefs.Edit().PutInt("SelectedLevel", value).Commit(); } }
        public int QuestionNoSetting { get { return prefs.GetInt("QuestionNo", 0); } set { prefs.Edit().PutInt("QuestionNo", value).Commit(); } }
        /// <summary>
        /// With no saved balance, the getter asks IGameHelper for InitCoins on every read. That
        /// default is not stored, so it is asked for again until a value is set.
        /// </summary>
        public int UserCoinsSetting { get { return prefs.GetInt("UserCoins", Mvx.Resolve<IGameHelper>().InitCoins); } set { prefs.Edit().PutInt("UserCoins", value).Commit(); } }
        public int PurchasedCoinsSetting { get { return prefs.GetInt("PurchasedCoins", 0); } set { prefs.Edit().PutInt("PurchasedCoins", value).Commit(); } }
        public int ShareCountSetting { get { return prefs.GetInt("ShareCount", 0); } set { prefs.Edit().PutInt("ShareCount", value).Commit(); } }
        public int UsageCountSetting { get { return prefs.GetInt("UsageCount", 0); } set { prefs.Edit().PutInt("UsageCount", value).Commit(); } }
        public bool IsFreeCoinsSetting { get { return prefs.GetBoolean("IsFreeCoins", false); } set { prefs.Edit().PutBoolean("IsFreeCoins", value).Commit(); } }
        public bool IsDefaultLanguageSetting { get { return prefs.GetBoolean("IsDefaultLanguage", true); } set { prefs.Edit().PutBoolean("IsDefaultLanguage", value).Commit(); } }
        public float SoundVolumeSetting { get { return prefs.GetFloat("SoundVolume", 1f); } set { prefs.Edit().PutFloat("SoundVolume", value).Commit(); } }
    }
}
