/*
 * Registers the UserInteraction plugin's loader with MvvmCross setup, which picks up bootstrap
 * action classes and loads the plugin; the generic base class does all the work.
 */
using Android.Views;
using Android.Widget;
using Chance.MvvmCross.Plugins.UserInteraction;
using Chance.MvvmCross.Plugins.UserInteraction.Droid.Platform;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace CelebGame.Droid.Bootstrap
{
    public class UserInteractionPluginBootstrap
        : MvxPluginBootstrapAction<Chance.MvvmCross.Plugins.UserInteraction.PluginLoader>
    {
    }
}
