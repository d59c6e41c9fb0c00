/*
 * Starts the Admin Blazor server app and wires in its services. It also registers the HttpClient
 * used to call the API.
 */
using Admin;
using Admin.Components;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAdminServices();
// The base address is read from configuration; if the key is missing, building the Uri throws when
// a service first asks for the client.
builder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(builder.Configuration["ApiBaseAddress"]!) });

var app = builder.Build();

app.UseStaticFiles();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
