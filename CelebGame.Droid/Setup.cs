/*
 * Starts MvvmCross on Android: it creates the core App and a debug trace, and in
 * InitializeLastChance registers one instance of each Droid service before the base call runs.
 * View models such as AboutViewModel resolve these services in their constructors, so the services
 * must be registered before any view model is created.
 */
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            return new Core.App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        protected override void InitializeLastChance()
        {
            Mvx.RegisterSingleton<IGameHelper>(new GameHelper());
            Mvx.RegisterSingleton<IGameSettings>(new GameSettings());
            Mvx.RegisterSingleton<ISoundManager>(new SoundManager());
            Mvx.RegisterSingleton<IAnswers>(new Answers());
            Mvx.RegisterSingleton<IAppInfo>(new AppInfo(ApplicationContext));
            // A single shared instance, so its ProductId holds the last product GameView asked to
            // buy.
            Mvx.RegisterSingleton<IInAppPurchase>(new InAppPurchase());
            base.InitializeLastChance();
        }
    }
}
