/*
 * Checks the start screen at launch, navigation to Levels and About and back, and the rate
 * reminder that a saved usage record brings up at launch.
 */
using System;
using Android;
using Xunit;

namespace CelebGame.Tests
{
    public class StartTests : DeviceTest
    {
        [Fact]
        public void LaunchShowsStartScreenAfterLoadingSoundsAndAnalytics()
        {
            Launch();
            var screen = Device.Screen();
            Assert.StartsWith("== StartView", screen);
            Assert.Contains("Button #btnPlay \"Play\" [KeepCalm-Medium.ttf Normal]", screen);
            Assert.Contains("Button #btnAbout \"About\" [KeepCalm-Medium.ttf Normal]", screen);
            // Nine sounds are loaded at launch, each logging one line.
            Assert.Equal(9, LogCount("D/SoundPool: loaded"));
            Assert.Equal(1, LogCount("FlurryAgent: session started for StartView"));
        }

        [Fact]
        public void PlayAndAboutOpenTheirScreensAndBackReturns()
        {
            Launch();
            Device.Tap("btnPlay");
            Assert.StartsWith("== LevelsView", Device.Screen());
            // Only the Play tap has played a click so far.
            Assert.Equal(1, LogCount("play click"));
            Device.Back();
            Device.Tap("btnAbout");
            Assert.StartsWith("== AboutView", Device.Screen());
            Device.Back();
            Assert.StartsWith("== StartView", Device.Screen());
        }

        [Fact]
        public void RateReminderReviewWithoutAppStoreShowsToast()
        {
            // A usage record with a first use one minute ago and five uses makes the rate dialog
            // appear at launch.
            Prefs("playstore_audit", "first_use=" + DateTime.UtcNow.AddMinutes(-1).Ticks, "uses=5");
            Launch();
            Assert.Contains("[dialog] Enjoying the game? Please rate it / buttons: Rate now | Remind me later | No, thanks", Device.Screen());
            // While the dialog is open, the start screen's buttons are not shown.
            Assert.DoesNotContain("btnPlay", Device.Screen());
            Device.Answer("Rate now");
            var screen = Device.Screen();
            // Choosing Rate now with no app store on the device shows a toast and returns to the
            // start screen.
            Assert.Contains("[toast] Cannot find appstore", screen);
            Assert.Contains("btnPlay", screen);
        }
    }
}
