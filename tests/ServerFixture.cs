/*
 * Starts the server stand-in in this process on a free loopback port, with the tests' own records,
 * and points the library at it as a host would. It records each request the server receives, and
 * can have the server refuse one with an error status.
 */
using System.Security.Claims;
using Dravotra.Abstractions.Exceptions;
using Dravotra.Communs.Front;
using Dravotra.Server.Stub;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;

namespace Dravotra.Communs.Front.Tests;

public record ReceivedRequest(string Method, string Path, string Query, string Token);

public sealed class ServerFixture : IAsyncLifetime
{
    private WebApplication? _server;
    private readonly List<ReceivedRequest> _requests = new();
    private string? _refusal;

    public HttpClient HttpClient { get; } = new();

    public NavigationManager Navigation { get; private set; } = null!;

    public async Task InitializeAsync()
    {
        string data = Path.GetTempFileName();
        await File.WriteAllTextAsync(data, SeedData.Json);
        _server = DravotraServer.Build(["--urls", "http://127.0.0.1:0", "--data", data, "--Logging:LogLevel:Default=Warning"]);
        _server.Use(async (context, next) =>
        {
            lock (_requests)
                _requests.Add(new(context.Request.Method, context.Request.Path, context.Request.QueryString.Value ?? "", context.Request.Headers["token"].ToString()));
            if (Interlocked.Exchange(ref _refusal, null) is { } refusal)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                await context.Response.WriteAsync(refusal);
                return;
            }
            await next();
        });
        await _server.StartAsync();
        string baseUri = _server.Urls.First() + "/";
        DravotraCommunsConfig.ServerBaseUri = baseUri;
        Navigation = new HostNavigationManager(baseUri);
    }

    public async Task DisposeAsync()
    {
        if (_server is not null)
            await _server.DisposeAsync();
    }

    public int RequestCount
    {
        get { lock (_requests) return _requests.Count; }
    }

    public ReceivedRequest LastRequest
    {
        get { lock (_requests) return _requests[^1]; }
    }

    /// <summary>
    /// Has the server refuse the call's request with 400 and a message, and checks that the call
    /// throws NotCode200Exception with that message rather than taking the refusal as an answer.
    /// </summary>
    public async Task AssertRefused(Func<Task> call)
    {
        const string refusal = "Refusé par le serveur.";
        _refusal = refusal;
        try
        {
            Assert.Equal(refusal, (await Assert.ThrowsAsync<NotCode200Exception>(call)).Message);
        }
        finally
        {
            _refusal = null;
        }
    }

    public static ClaimsPrincipal Principal(params string[] roles) =>
        new(new ClaimsIdentity(roles.Select(r => new Claim(ClaimTypes.Role, r)).Append(new Claim(ClaimTypes.NameIdentifier, "jeton-42")), "tests"));

    private sealed class HostNavigationManager : NavigationManager
    {
        public HostNavigationManager(string baseUri) => Initialize(baseUri, baseUri);
    }
}

[CollectionDefinition("Server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}
