/*
 * Drives the level-select screen. Each of the five commands plays a click and passes its level
 * number to allowedLevel. Only the level equal to settings.AllowedLevelSetting opens
 * GameViewModel. Any other level stores the choice in SelectedLevelSetting, shows a locked-level
 * alert and then sets IsFromDialogBox. Game progress lives in IGameSettings, which GameViewModel
 * updates when a level is finished.
 */
using CelebGame.Core.Services;
using Chance.MvvmCross.Plugins.UserInteraction;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using System;

namespace CelebGame.Core.ViewModels
{
    public class LevelsViewModel : MvxViewModel
    {
        ISoundManager soundManager;
        IGameSettings settings;
        /// <summary>
        /// The services are resolved before the commands are created, because every command handler
        /// uses both of them.
        /// </summary>
        public LevelsViewModel()
        {
            soundManager = Mvx.Resolve<ISoundManager>();
            settings = Mvx.Resolve<IGameSettings>();

            BtnLevel1 = new MvxCommand(BtnLevel1Exec);
            BtnLevel2 = new MvxCommand(BtnLevel2Exec);
            BtnLevel3 = new MvxCommand(BtnLevel3Exec);
            BtnLevel4 = new MvxCommand(BtnLevel4Exec);
            BtnLevel5 = new MvxCommand(BtnLevel5Exec);
        }

        public IMvxCommand BtnLevel1 { get; protected set; }
        protected void BtnLevel1Exec()
        {
            allowedLevel(1);
        }

        public IMvxCommand BtnLevel2 { get; protected set; }
        protected void BtnLevel2Exec()
        {
            allowedLevel(2);
        }

        public IMvxCommand BtnLevel3 { get; protected set; }
        protected void BtnLevel3Exec()
        {
            allowedLevel(3);
        }

        public IMvxCommand BtnLevel4 { get; protected set; }
        protected void BtnLevel4Exec()
        {
            allowedLevel(4);
        }

        public IMvxCommand BtnLevel5 { get; protected set; }
        protected void BtnLevel5Exec()
        {
            allowedLevel(5);
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value has not changed. A view is
        /// therefore notified each time true is assigned again after a later alert.
        /// </summary>
        private bool isFromDialogBox;
        public bool IsFromDialogBox
        {
            get { return isFromDialogBox; }
            set
            {
                isFromDialogBox = value;
                RaisePropertyChanged(() => IsFromDialogBox);
            }
        }

        #region allowed level values
        private bool isLevel1Allowed;
        public bool IsLevel1Allowed
        {
            get { return isLevel1Allowed; }
            set
            {
                if (isLevel1Allowed != value)
                {
                    isLevel1Allowed = value;
                    RaisePropertyChanged(() => IsLevel1Allowed); 
                }
            }
        }

        private bool isLevel2Allowed;
        public bool IsLevel2Allowed
        {
            get { return isLevel2Allowed; }
            set
            {
                if (isLevel2Allowed != value)
                {
                    isLevel2Allowed = value;
                    RaisePropertyChanged(() => IsLevel2Allowed);
                }
            }
        }

        private bool isLevel3Allowed;
        public bool IsLevel3Allowed
        {
            get { return isLevel3Allowed; }
            set
            {
                if (isLevel3Allowed != value)
                {
                    isLevel3Allowed = value;
                    RaisePropertyChanged(() => IsLevel3Allowed);
                }
            }
        }

        private bool isLevel4Allowed;
        public bool IsLevel4Allowed
        {
            get { return isLevel4Allowed; }
            set
            {
                if (isLevel4Allowed != value)
                {
                    isLevel4Allowed = value;
                    RaisePropertyChanged(() => IsLevel4Allowed);
                }
            }
        }

        private bool isLevel5Allowed;
        public bool IsLevel5Allowed
        {
            get { return isLevel5Allowed; }
            set
            {
                if (isLevel5Allowed != value)
                {
                    isLevel5Allowed = value;
                    RaisePropertyChanged(() => IsLevel5Allowed);
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens a level only when it exactly equals AllowedLevelSetting. For example, with the
        /// setting at 2, button 2 opens GameViewModel with Level 2, while buttons 1 and 3 both show
        /// the locked alert. The method is async void, so ShowViewModel runs without an await and
        /// the alert path continues after the await.
        /// </summary>
        private async void allowedLevel(int level)
        {
            soundManager.PlaySound("click");

            if (level == settings.AllowedLevelSetting)
            {
                ShowViewModel<GameViewModel>(new GameViewModel.Parameters() { Level = level });
            }
            else
            {
                // The selection is stored before the alert, so it is already set while the dialog
                // is open.
                settings.SelectedLevelSetting = level;
                string message = "dialogmessage_level_locked";
                string title = "dialogtitle_level_locked";

                // The message and title strings are passed to AlertAsync exactly as written, with
                // "OK" as the button label.
                await Mvx.Resolve<IUserInteraction>()
                        .AlertAsync(message, title, "OK");

                // Runs only after the awaited alert task has completed, so anything bound to
                // IsFromDialogBox reacts after the alert has finished.
                IsFromDialogBox = true;
            }
        }
    }
}
