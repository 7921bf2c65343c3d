/*
 * Stand-in for MvvmCross 3's Android layer (Cirrious.MvvmCross.Droid, Cirrious.CrossCore.Droid) and
 * the Android parts of the Visibility and UserInteraction plugins: setup, the splash screen, the
 * view presenter (a view model XViewModel is shown by the activity XView) and MvxActivity, which
 * applies the layout's local:MvxBind bindings to its view model.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace Cirrious.MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : IMvxAndroidCurrentTopActivity, IMvxViewDispatcher
    {
        protected MvxAndroidSetup(Context applicationContext) => ApplicationContext = applicationContext;

        protected Context ApplicationContext { get; }
        protected abstract IMvxApplication CreateApp();
        protected virtual IMvxTrace CreateDebugTrace() { return null; }
        protected virtual void InitializeLastChance() { }

        // New IoC container, trace, presenter, the app's bootstrap actions (plugins), the app, then InitializeLastChance.
        public void Initialize()
        {
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(CreateDebugTrace());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(this);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(this);
            foreach (var bootstrap in GetType().Assembly.GetTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t)))
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrap)).Run();
            CreateApp().Initialize();
            InitializeLastChance();
        }

        public Activity Activity => Device.Top;

        public void ShowViewModel(Type viewModelType, object parameter)
        {
            var viewName = viewModelType.Name.Substring(0, viewModelType.Name.Length - "Model".Length);
            var view = GetType().Assembly.GetTypes().First(t => t.Name == viewName && typeof(Activity).IsAssignableFrom(t));
            ApplicationContext.StartActivity(new Intent(ApplicationContext, view) { Request = (viewModelType, parameter) });
        }

        /// <summary>
        /// Any activity on the stack whose view model matches is finished. MvvmCross's presenter
        /// finishes only the activity in front, and only when its view model is the one given.
        /// </summary>
        public void Close(IMvxViewModel viewModel) => Device.Stack.OfType<Views.MvxActivity>().First(a => a.ViewModel == viewModel).Finish();
    }
}

namespace Cirrious.MvvmCross.Droid.Views
{
    // Runs the app's Setup once the splash layout shows, then the app's start.
    public class MvxSplashScreenActivity : Activity
    {
        readonly int resourceId;

        public MvxSplashScreenActivity(int resourceId) => this.resourceId = resourceId;

        protected internal override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(resourceId);
            var setup = GetType().Assembly.GetTypes().First(t => typeof(Platform.MvxAndroidSetup).IsAssignableFrom(t));
            ((Platform.MvxAndroidSetup)Activator.CreateInstance(setup, ApplicationContext)).Initialize();
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }

    public class MvxActivity : Activity
    {
        public IMvxViewModel ViewModel { get; set; }

        // Creates the view model asked for, and calls its Init with the parameter given.
        protected internal override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            var type = Intent.Request.ViewModel;
            ViewModel = (IMvxViewModel)Activator.CreateInstance(type);
            // Only Init runs, with the request's parameter object as it is. MvvmCross's loader
            // also reloads saved state and then calls the view model's Start, which never happens
            // here.
            type.GetMethod("Init")?.Invoke(ViewModel, new[] { Intent.Request.Parameter });
            base.OnCreate(savedInstanceState);
        }

        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);
            bindAll(Content);
        }

        void bindAll(View view)
        {
            if (view.Bind != null)
                foreach (var clause in view.Bind.Split(';')) bind(view, clause.Trim());
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++) bindAll(group.GetChildAt(i));
        }

        // "Target Path" or "Target Converter(Path, 'parameter')"; a failing source leaves the target as it is.
        void bind(View view, string clause)
        {
            // Only these two clause shapes are read. MvvmCross's binding syntax also takes named
            // parts such as Converter= and ConverterParameter=, dotted paths and fallback values.
            var m = Regex.Match(clause, @"^(\w+) +(?:(\w+)\((\w+)(?:, *'([^']*)')?\)|(\w+))$");
            var target = m.Groups[1].Value;
            var path = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[5].Value;
            var converter = m.Groups[2].Success ? findConverter(m.Groups[2].Value) : null;
            var property = ViewModel.GetType().GetProperty(path);
            var parameter = m.Groups[4].Success ? m.Groups[4].Value : null;
            if (target == "Click")
            {
                // The command runs without asking CanExecute first, unlike MvvmCross's click
                // binding, which skips Execute when CanExecute is false.
                view.Click += (s, e) => ((IMvxCommand)property.GetValue(ViewModel)).Execute(null);
                return;
            }
            if (target == "Progress")
                ((SeekBar)view).ProgressChanged += (s, e) => property.SetValue(ViewModel, e.Progress);
            Action update = () =>
            {
                object value;
                try
                {
                    value = property.GetValue(ViewModel);
                    if (converter != null) value = converter.Convert(value, typeof(object), parameter, CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return;
                }
                if (target == "Text") ((TextView)view).Text = value?.ToString();
                if (target == "Visibility") view.Visibility = (ViewStates)value;
                if (target == "Progress") ((SeekBar)view).Progress = (int)value;
            };
            update();
            // Only a change named exactly after the path refreshes the target. MvvmCross also
            // refreshes when PropertyChanged names no property, meaning all of them changed.
            ViewModel.PropertyChanged += (s, e) => { if (e.PropertyName == path) update(); };
        }

        // A converter "X" is the class XValueConverter or MvxXValueConverter of the app or the assemblies it uses.
        static IMvxValueConverter findConverter(string name)
        {
            var type = Device.App.GetReferencedAssemblies().Select(Assembly.Load).Append(Device.App).SelectMany(a => a.GetTypes())
                .First(t => (t.Name == name + "ValueConverter" || t.Name == "Mvx" + name + "ValueConverter") && typeof(IMvxValueConverter).IsAssignableFrom(t));
            return (IMvxValueConverter)Activator.CreateInstance(type);
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.Visibility.Droid
{
    public class Plugin : Cirrious.CrossCore.Plugins.IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxNativeVisibility>(new NativeVisibility());

        class NativeVisibility : IMvxNativeVisibility
        {
            public object ToNative(MvxVisibility visibility) => visibility == MvxVisibility.Visible ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}

namespace Chance.MvvmCross.Plugins.UserInteraction.Droid
{
    public class Plugin : Cirrious.CrossCore.Plugins.IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IUserInteraction>(new Platform.UserInteraction());
    }
}

namespace Chance.MvvmCross.Plugins.UserInteraction.Droid.Platform
{
    // Alerts as dialogs on the activity in front.
    public class UserInteraction : IUserInteraction
    {
        public Task AlertAsync(string message, string title = "", string okButton = "OK")
        {
            var answered = new TaskCompletionSource<object>();
            new AlertDialog.Builder(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity)
                .SetTitle(title).SetMessage(message)
                .SetPositiveButton(okButton, (s, e) => answered.SetResult(null))
                .Show();
            return answered.Task;
        }
    }
}
