/*
 * Covers the coin sources on the game screen: the free-coins countdown, store purchases, share
 * rewards and the volume seek bar. Play writes preferences, launches the app and opens level 1, so
 * every test starts from the default total of 400 coins. The store's answer is a static delegate
 * that defaults to refusing, and tests run one at a time (set in DeviceTest), so a test that
 * changes it must put it back.
 */
using System;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Widget;
using CelebGame.Core.Services;
using CelebGame.Droid.Services;
using Cirrious.CrossCore;
using Xamarin.InAppBilling;
using Xunit;

namespace CelebGame.Tests
{
    public class CoinsTests : DeviceTest
    {
        [Fact]
        public void FreeCoinsCountDownThenAwardAtZero()
        {
            Play();
            // Before it is tapped, the button shows the reward it will give.
            Assert.Equal("100", Text("btnFreeCoins"));
            Device.Tap("btnFreeCoins");
            Assert.True(Game.IsFreeCoinsButtonClicked);
            // The timer text arrives asynchronously, so this polls up to 50 times at 100 ms, about
            // five seconds, until it appears.
            for (var i = 0; i < 50 && Text("textTimer") == null; i++) Thread.Sleep(100);
            // A fresh 24-hour countdown read within its first ten seconds, so anything from
            // 23:59:50 to 23:59:59 passes.
            Assert.Matches("^23:59:5[0-9]$", Text("textTimer"));
            Device.Run(() => Application.Context.SendBroadcast(new Intent(FreeCoinService.INTENTSTRING).PutExtra("countdown", 0)));
            // 500 is the starting 400 plus the 100 shown on the button.
            Assert.Equal(500, Game.UserCoins);
            Assert.Equal(1, LogCount("play freecoins"));
            Assert.False(Game.IsFreeCoinsButtonClicked);
        }

        [Fact]
        public void CoinPackIsBoughtOnlyWhenTheStoreCharges()
        {
            Play();
            // The store refuses by default, so the product id is recorded but no coins are added.
            Device.Tap("btnCoins1");
            Assert.Equal("coins350", Mvx.Resolve<IInAppPurchase>().ProductId);
            Assert.Contains("[toast] The purchase did not go through", Device.Screen());
            Assert.Equal(0, Game.PurchasedCoins);
            InAppBillingServiceConnection.Store = productId => true;
            try
            {
                Device.Tap("btnCoins4");
            }
            finally
            {
                // Restored in finally so that a failed tap cannot leave the store charging for
                // later tests.
                InAppBillingServiceConnection.Store = productId => false;
            }
            Assert.Equal(4500, Game.PurchasedCoins);
            // The total shown is 400 user coins plus 4500 purchased coins.
            Assert.Equal("4900", Text("textTotalCoins"));
        }

        [Fact]
        public void SharingAwardsCoinsForTheFirstThreeShares()
        {
            Play();
            for (var i = 0; i < 4; i++) Device.Tap("btnShare");
            Assert.Equal(4, LogCount("act=android.intent.action.SEND typ=text/plain"));
            Assert.Equal(4, Game.ShareCountSetting);
            // All four shares send an intent and are counted, but only the first three pay 350:
            // 400 + 1050 = 1450.
            Assert.Equal(400 + 3 * 350, Game.UserCoins);
        }

        [Fact]
        public void VolumeSeekBarSetsTheVolumeSoundsPlayAt()
        {
            Play();
            Assert.Equal(100, Device.Find<SeekBar>("seekVolume").Progress);
            Device.SetProgress("seekVolume", 40);
            Device.Tap("tile1");
            // The seek bar's 40 out of 100 becomes a playback volume of 0.4.
            Assert.Equal(1, LogCount("play click at volume 0.4"));
            Assert.Equal(40, Game.SoundVolume);
        }
    }
}
