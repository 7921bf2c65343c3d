/*
 * Stand-in for MvvmCross 3's portable CrossCore library (Cirrious.CrossCore): the IoC container,
 * tracing, converters and plugin loading, holding only the members this project calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;

namespace Cirrious.CrossCore
{
    /// <summary>
    /// An unregistered type throws InvalidOperationException in this stub, whereas the MvvmCross
    /// container throws its own MvxIoCResolveException.
    /// </summary>
    public static class Mvx
    {
        public static T Resolve<T>() where T : class
        {
            return (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            MvxSimpleIoCContainer.Instance.Register(typeof(T), () => instance);
        }

        public static void Trace(string message, params object[] args) => Resolve<IMvxTrace>().Trace(MvxTraceLevel.Diagnostic, "mvx", message, args);
    }
}

namespace Cirrious.CrossCore.IoC
{
    public class MvxSimpleIoCContainer
    {
        public static MvxSimpleIoCContainer Instance { get; private set; }
        readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public static void Initialize() => Instance = new MvxSimpleIoCContainer();

        public void Register(Type type, Func<object> factory) => factories[type] = factory;

        public object Resolve(Type type)
        {
            Func<object> factory;
            if (!factories.TryGetValue(type, out factory))
                throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            return factory();
        }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string ending) => types.Where(t => t.Name.EndsWith(ending));

        public static IEnumerable<KeyValuePair<Type, Type[]>> AsInterfaces(this IEnumerable<Type> types) => types.Select(t => new KeyValuePair<Type, Type[]>(t, t.GetInterfaces()));

        public static void RegisterAsLazySingleton(this IEnumerable<KeyValuePair<Type, Type[]>> pairs)
        {
            foreach (var pair in pairs)
            {
                var instance = new Lazy<object>(() => Activator.CreateInstance(pair.Key));
                foreach (var service in pair.Value)
                    MvxSimpleIoCContainer.Instance.Register(service, () => instance.Value);
            }
        }
    }
}

namespace Cirrious.CrossCore.Platform
{
    /// <summary>
    /// Only Diagnostic is defined in this stub; the MvvmCross trace level enum also has Warning and
    /// Error.
    /// </summary>
    public enum MvxTraceLevel { Diagnostic }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}

namespace Cirrious.CrossCore.Core
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}

namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxPlugin
    {
        void Load();
    }

    // Loads a plugin's platform part: the class Plugin in the namespace "(the loader's namespace).Droid" of any loaded assembly.
    public abstract class MvxPluginLoader
    {
        public void EnsureLoaded()
        {
            var name = GetType().Namespace + ".Droid.Plugin";
            var plugin = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
            ((IMvxPlugin)Activator.CreateInstance(plugin)).Load();
        }
    }

    public class MvxPluginBootstrapAction<TLoader> : Core.IMvxBootstrapAction where TLoader : MvxPluginLoader, new()
    {
        public void Run() => new TLoader().EnsureLoaded();
    }
}

namespace Cirrious.CrossCore.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert((TFrom)value, targetType, parameter, culture);
    }
}

namespace Cirrious.CrossCore.UI
{
    public enum MvxVisibility { Visible, Gone }
}
