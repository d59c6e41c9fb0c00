using Admin;
using ApiServer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

namespace Admin.Tests;

// The site's own services and mapping profile, over HTTP to the stand-in API hosted in the test.
public abstract class SiteTest : BunitContext
{
    /// <summary>
    /// One API host per test, so data changes never leak between tests; Dispose stops it.
    /// </summary>
    protected readonly WebApplicationFactory<Store> Api = new();

    protected SiteTest()
    {
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        // Loose mode lets JS calls that have no setup return defaults instead of throwing.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddAdminServices();
        Services.AddSingleton(Api.CreateClient());
        Services.AddDataProtection();
        Services.AddScoped<ProtectedLocalStorage>();
        Services.AddSingleton<IWebHostEnvironment>(new TestWebHost());
    }

    // What the stand-in holds now
    protected Store Data => Api.Services.GetRequiredService<Store>();

    // Waits for the assertion, then for the render under way to end, so that clicks reach the current handlers
    protected static void Settle<T>(IRenderedComponent<T> cut, Action assertion) where T : IComponent
    {
        cut.WaitForAssertion(assertion);
        cut.InvokeAsync(() => { }).GetAwaiter().GetResult();
    }

    protected string Url => Services.GetRequiredService<NavigationManager>().Uri;

    protected override void Dispose(bool disposing)
    {
        // The page is disposed before the API it may still call.
        base.Dispose(disposing);
        Api.Dispose();
    }

    private class TestWebHost : IWebHostEnvironment
    {
        /// <summary>
        /// A fresh temporary web root per test keeps written files apart.
        /// </summary>
        public string WebRootPath { get; set; } = Directory.CreateTempSubdirectory().FullName;
        public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
        public string ApplicationName { get; set; } = "Admin";
        public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
        public string ContentRootPath { get; set; } = "";
        public string EnvironmentName { get; set; } = "Test";
    }
}
