/*
 * Android IInAppPurchase implementation that only carries a settable product identifier.
 */
using Android.App;

using Cirrious.MvvmCross.ViewModels;

using CelebGame.Core.Services;

namespace CelebGame.Droid
{
    public class InAppPurchase : IInAppPurchase
    {
        public string ProductId{get;set;}
    }
}
