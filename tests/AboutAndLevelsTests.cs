using Android;
using Android.Views;
using CelebGame.Core.ViewModels;
using Xunit;

namespace CelebGame.Tests
{
    public class AboutAndLevelsTests : DeviceTest
    {
        [Fact]
        public void AboutShowsAppInfoAndEachButtonStartsItsIntent()
        {
            Launch();
            Device.Tap("btnAbout");
            var screen = Device.Screen();
            Assert.Contains("#textAppTitle \"CelebGame\"", screen);
            Assert.Contains("#textVersion \"1.0\"", screen);
            Assert.Contains("#textCopyrightYear \"Copyright 2015 - ", screen);
            foreach (var button in new[] { "MoreApps", "EmailUs", "RateThisGame", "Facebook", "Twitter", "Website", "ChangeLog" })
                Device.Tap("btn" + button);
            // Eight is the About tap plus the seven buttons above, each logging one click sound.
            Assert.Equal(8, LogCount("play click"));
            // LogCount matches substrings, so each intent is told apart by its full text; these
            // two store-page lines differ only in the flg value and are counted separately.
            Assert.Equal(1, LogCount("dat=http://play.google.com/store/search?q=pub:WeldeNo flg=0x10000000"));
            Assert.Equal(1, LogCount("act=android.intent.action.SEND typ=plain/text flg=0x10000000 android.intent.extra.EMAIL=support@mail.example"));
            Assert.Equal(1, LogCount("dat=http://play.google.com/store/apps/details?id=com.weldeno.celebgame flg=0x10000000"));
            Assert.Equal(1, LogCount("dat=http://play.google.com/store/apps/details?id=com.weldeno.celebgame flg=0x0"));
            Assert.Equal(1, LogCount("dat=https://www.facebook.com/WeldeNo"));
            Assert.Equal(1, LogCount("dat=https://twitter.com/weldeno"));
            Assert.Equal(1, LogCount("dat=http://www.weldeno.com"));
        }

        [Fact]
        public void LockedLevelShowsAlertAndAllowedLevelOpensGame()
        {
            Launch();
            Device.Tap("btnPlay");
            // With no saved preferences, level 1 starts unlocked and level 3 starts locked.
            Assert.Equal(ViewStates.Gone, Device.Find<View>("lockLevel1").Visibility);
            Assert.Equal(ViewStates.Visible, Device.Find<View>("lockLevel3").Visibility);
            Device.Tap("btnLevel3");
            // The dialog's title and message appear as resource names, and OK is its only button.
            Assert.Contains("[dialog] dialogtitle_level_locked / dialogmessage_level_locked / buttons: OK", Device.Screen());
            Device.Answer("OK");
            // Even a locked level is recorded as the selected level (3), and the view model notes
            // that the dialog was answered.
            Assert.True(ViewModel<LevelsViewModel>().IsFromDialogBox);
            Assert.Equal(3, Cirrious.CrossCore.Mvx.Resolve<Core.Services.IGameSettings>().SelectedLevelSetting);
            Device.Tap("btnLevel1");
            Assert.StartsWith("== GameView", Device.Screen());
        }
    }
}
