/*
 * Drives the start screen. Each of its two commands plays the "click" sound and then navigates,
 * one to LevelsViewModel and one to AboutViewModel.
 */
using CelebGame.Core.Services;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace CelebGame.Core.ViewModels
{
    public class StartViewModel : MvxViewModel
    {
        ISoundManager soundManager;
        /// <summary>
        /// The sound manager is resolved before the commands are created, because both handlers use
        /// it every time they run.
        /// </summary>
        public StartViewModel()
        {
            soundManager = Mvx.Resolve<ISoundManager>();

            BtnPlayClick = new MvxCommand(BtnPlayClickExec);
            BtnAboutClick = new MvxCommand(BtnAboutClickExec);
        }

        public IMvxCommand BtnPlayClick { get; protected set; }
        protected void BtnPlayClickExec()
        {
            soundManager.PlaySound("click");
            ShowViewModel<LevelsViewModel>();
        }

        public IMvxCommand BtnAboutClick { get; protected set; }
        protected void BtnAboutClickExec()
        {
            soundManager.PlaySound("click");
            ShowViewModel<AboutViewModel>();
        }
    }
}
