/*
 * Stand-in for Hydra's Hydra.Http.Extents (the package is not served): sends a built request and
 * reads a JSON answer with System.Text.Json's web defaults. No status check: callers make their own.
 */
using System.Net.Http.Json;

namespace Hydra.Http.Extents;

public static class HttpExtent
{
    public static async Task<HttpResponseMessage> SendAsync(this HttpClient httpClient, Task<HttpRequestMessage> request, CancellationToken cancellationToken = default)
    {
        return await httpClient.SendAsync(await request, cancellationToken);
    }

    public static async Task<T> ReadJsonContent<T>(this HttpResponseMessage response, CancellationToken cancellationToken = default)
    {
        return (await response.Content.ReadFromJsonAsync<T>(cancellationToken))!;
    }
}
