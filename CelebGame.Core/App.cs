/*
 * At startup, registers each creatable type whose name ends in "Service" as a lazy singleton
 * behind its interfaces, and makes StartViewModel the first screen.
 */
using CelebGame.Core.Services;
using CelebGame.Core.ViewModels;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.ViewModels;

namespace CelebGame.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            RegisterAppStart<StartViewModel>();
        }
    }
}
