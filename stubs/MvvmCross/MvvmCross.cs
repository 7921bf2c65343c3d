/*
 * Stand-in for MvvmCross 3's portable MvvmCross library (Cirrious.MvvmCross: application, view
 * models, commands), its Visibility plugin and the Chance UserInteraction plugin's portable part,
 * holding only the members this project calls. The platform shows the views (IMvxViewDispatcher).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Plugins;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        void Start();
    }

    public interface IMvxViewModel : INotifyPropertyChanged
    {
    }

    // Shown by the platform: a view model type with its Init parameter, and closing.
    public interface IMvxViewDispatcher
    {
        void ShowViewModel(Type viewModelType, object parameter);
        void Close(IMvxViewModel viewModel);
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes() => GetType().Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start() => Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(typeof(TViewModel), null);
    }

    public abstract class MvxViewModel : IMvxViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));

        protected bool ShowViewModel<TViewModel>(object parameter = null) where TViewModel : IMvxViewModel
        {
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(typeof(TViewModel), parameter);
            // Always returns true in this stub, whereas MvvmCross returns the view dispatcher's
            // answer, or false when there is no dispatcher.
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            Mvx.Resolve<IMvxViewDispatcher>().Close(viewModel);
            // As with ShowViewModel, this stub always returns true instead of the dispatcher's
            // result.
            return true;
        }
    }

    public interface IMvxCommand
    {
        void Execute(object parameter);
    }

    public class MvxCommand : IMvxCommand
    {
        readonly Action execute;

        public MvxCommand(Action execute) => this.execute = execute;

        public void Execute(object parameter) => execute();
    }
}

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    // Turns an MvxVisibility into the platform's own visibility value.
    public interface IMvxNativeVisibility
    {
        object ToNative(MvxVisibility visibility);
    }

    public class PluginLoader : MvxPluginLoader
    {
    }

    public abstract class MvxBaseVisibilityValueConverter<T> : IMvxValueConverter
    {
        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Mvx.Resolve<IMvxNativeVisibility>().ToNative(Convert((T)value, parameter, culture));
    }

    public class MvxInvertedVisibilityValueConverter : MvxBaseVisibilityValueConverter<bool>
    {
        protected override MvxVisibility Convert(bool value, object parameter, CultureInfo culture) => value ? MvxVisibility.Gone : MvxVisibility.Visible;
    }
}

namespace Chance.MvvmCross.Plugins.UserInteraction
{
    public interface IUserInteraction
    {
        Task AlertAsync(string message, string title = "", string okButton = "OK");
    }

    public class PluginLoader : MvxPluginLoader
    {
    }
}
