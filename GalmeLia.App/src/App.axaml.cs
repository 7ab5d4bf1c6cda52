/*
 * Builds the app's service provider once the framework is ready, publishes it through the static
 * Services field, and on a classic desktop lifetime hands that lifetime to AppLifetime to start
 * the app.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Hosting;
using System;

namespace GalmeLia.App;
public class App : Avalonia.Application
{
    public static IServiceProvider Services;
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
        GalmeLia.Themes.DockBrushes.Apply(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        var host = new AppServices().Build();
        // Set before the lifetime starts, so code run from StartAsync can already read
        // App.Services.
        Services = host;
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime c)
        {
            var life = host.GetRequiredService<AppLifetime>();
            // Inicia app principal
            life.StartAsync(c);
        }


        base.OnFrameworkInitializationCompleted();
    }
}
