/*
 * Static service locator over an Autofac container, built once in the static constructor on first
 * use of Locator. QRCodeService is created anew on every Resolve. The XRay, settings, monitoring
 * and profile services are single shared instances, so every view model that resolves them sees
 * the same state. Resolving an unregistered type throws from Autofac.
 */
using Autofac;
using FenviFen.VPN.Services;
using FenviFen.VPN.Services.Network;
using FenviFen.VPN.Services.QRCode;
using System;
using XRay.Net.Services;

namespace FenviFen.VPN.IoC
{
    public static class Locator
    {
        private static readonly IContainer Container;

        static Locator()
        {
            ContainerBuilder builder = new ContainerBuilder();

            builder.RegisterType<QRCodeService>();

            builder.RegisterType<XRayService>().SingleInstance();
            builder.RegisterType<XRaySettingsService>().SingleInstance();
            builder.RegisterType<MonitoringNetworksService>().SingleInstance();
            builder.RegisterType<ProfileService>().SingleInstance();

            Container = builder.Build();
        }

        public static T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public static object Resolve(Type type) => Container.Resolve(type);
    }
}
