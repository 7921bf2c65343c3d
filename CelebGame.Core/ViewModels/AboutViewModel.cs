/*
 * Backs the about screen: it passes through the four text values that IAppInfo gives and turns
 * each of its seven actions into a command that first plays the click sound. Both services are
 * resolved from the MvvmCross container in the constructor, so they must already be registered
 * when the view model is created, as Setup does in InitializeLastChance. The text getters read
 * appInfo on every call and keep no copy.
 */
using CelebGame.Core.Services;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace CelebGame.Core.ViewModels
{
    public class AboutViewModel : MvxViewModel
    {
        ISoundManager soundManager;
        IAppInfo appInfo;
        public AboutViewModel()
        {
            soundManager = Mvx.Resolve<ISoundManager>();
            appInfo = Mvx.Resolve<IAppInfo>();

            BtnMoreAppsClick = new MvxCommand(() => clickExec(appInfo.MoreApps));
            BtnEmailUsClick = new MvxCommand(() => clickExec(appInfo.EmailUs));
            BtnRateThisGameClick = new MvxCommand(() => clickExec(appInfo.RateThisGame));
            BtnFacebookClick = new MvxCommand(() => clickExec(appInfo.Facebook));
            BtnTwitterClick = new MvxCommand(() => clickExec(appInfo.Twitter));
            BtnWebsiteClick = new MvxCommand(() => clickExec(appInfo.Website));
            BtnChangeLogClick = new MvxCommand(() => clickExec(appInfo.ChangeLog));
        }

        public string AppTitle { get { return appInfo.AppTitle; } }
        public string Version { get { return appInfo.Version; } }
        public string CopyrightYear { get { return appInfo.CopyrightYear; } }
        public string Publisher { get { return appInfo.Publisher; } }

        public IMvxCommand BtnMoreAppsClick { get; protected set; }
        public IMvxCommand BtnEmailUsClick { get; protected set; }
        public IMvxCommand BtnRateThisGameClick { get; protected set; }
        public IMvxCommand BtnFacebookClick { get; protected set; }
        public IMvxCommand BtnTwitterClick { get; protected set; }
        public IMvxCommand BtnWebsiteClick { get; protected set; }
        public IMvxCommand BtnChangeLogClick { get; protected set; }

        /// <summary>
        /// The sound plays before the action runs; with the Droid SoundManager, a "click" sound
        /// that was never loaded throws there and the action is not run.
        /// </summary>
        private void clickExec(System.Action action)
        {
            soundManager.PlaySound("click");
            action();
        }
    }
}
