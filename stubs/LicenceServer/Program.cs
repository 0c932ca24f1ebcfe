// Stand-in for the vendor's licence server: answers every request with 401 Unauthorized, so it grants no token and no licence.
var app = WebApplication.CreateBuilder(args).Build();
app.Run(context =>
{
    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
    return Task.CompletedTask;
});
app.Run();
