using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;

// The engine writes its exports in the Windows code pages, which .NET serves through this provider.
System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
var app = builder.Build();
// The viewer and designer read the request body synchronously.
app.Use((context, next) => { context.Features.Get<IHttpBodyControlFeature>().AllowSynchronousIO = true; return next(); });
app.MapDefaultControllerRoute();
app.Run();

public partial class Program { }
