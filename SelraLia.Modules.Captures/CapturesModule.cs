/*
 * Registers the captures feature's components in a Windsor container and keeps the container.
 * CaptureManager and the configuration section use Windsor's default singleton lifestyle. The
 * overlay window and its view model are transient, so each factory call yields a fresh pair. The
 * tab view model is exposed as an ITabModule, and Initialize and Unload do nothing.
 */
using System;
using System.Reflection;
using SelraLia.Core.Bootstrap;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using SelraLia.Core.Common;
using SelraLia.Core.Common.Settings;
using SelraLia.Modules.Captures.Common;
using SelraLia.Modules.Captures.ViewModel;
using SelraLia.Modules.Captures.View;

namespace SelraLia.Modules.Captures {
    public class CapturesModule : IModule {
        IWindsorContainer _container;

        public string Name => "Captures Module";

        public bool HasResources => true;

        public bool IsMandatory => false;

        public void RegisterServices(IWindsorContainer container) {
            // The null check throws before any registration happens, so a failed call leaves the
            // container untouched.
            _container = container ?? throw new ArgumentNullException(nameof(container));

            container.Register(
                Component.For<CaptureManager>()
            );

            // A single component serves both interfaces. CapturesViewModel receives it as
            // IConfigurationSection and casts it, while ScreenViewModel receives
            // ICapturesConfiguration, and both get the same singleton instance.
            container.Register(
                Component.For<IConfigurationSection, ICapturesConfiguration>().ImplementedBy<CapturesConfigurationSection>().Named("CapturesSection")
            );

            container.Register(
                Component.For<ITabModule>().ImplementedBy<CapturesViewModel>().Named("Capturas")
            );

            container.Register(
                Component.For<ScreenViewModel>().LifestyleTransient()
            );
            // PropertiesIgnore(p => true) limits Windsor to constructor injection, so it never
            // sets the Window's many public properties. Transient matters because a closed WPF
            // window cannot be shown again.
            container.Register(
                Component.For<ScreenView>()
                         .PropertiesIgnore(p => true)
                         .LifestyleTransient()
            );
        }

        public void Initialize() {
        }

        public void Unload() {
        }
    }
}
