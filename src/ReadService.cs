/*
 * Gives the derived services one shared way to fetch a list: the filter is sent as a JSON POST
 * body, and the response is parsed as a List of T; a status outside 2xx throws NotCode200Exception.
 */
using Dravotra.Abstractions.Extents;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public abstract partial class ReadService
{
    protected async Task<List<T>> Read<T>(HttpClient httpClient, object filter, Uri uri, ClaimsPrincipal? claimsPrincipal = null) where T : class
    {
        IBody body = new JsonBody
        {
            Data = filter
        };
        var builder = Hydra.Http.RequestBuilder.Create()
            .SetUrl(uri)
            .SetBody(body)
            .SetMethod(HttpMethod.Post);

        // Headers built from the claims are added only when a principal is given.
        if (claimsPrincipal != null)
        {
            builder.SetHeaders(claimsPrincipal.GenerateHeaders());
        }

        return await (await httpClient.SendAsync(builder.Build()).EnsureCode200()).ReadJsonContent<List<T>>();
    }
}
