/*
 * Shared read path for the front-end services: it posts a filter as a JSON body to a given address
 * and returns the reply as a list of T.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public abstract partial class ReadService
{
    protected async Task<List<T>> Read<T>(object? filter, Uri uri, ClaimsPrincipal? claimsPrincipal = null) where T : class
    {
        IBody bodyData = new JsonBody()
        {
            Data = filter
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetBody(bodyData)
                                               .SetMethod(HttpMethod.Post);

        // Headers are added only when a principal is supplied; without one, no extra headers are
        // set here.
        if (claimsPrincipal is not null)
            request.SetHeaders(claimsPrincipal.GenerateHeaders());

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        // Any status outside 200 to 299 throws NotCode200Exception carrying the response text,
        // before deserialization is attempted.
        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<List<T>>();
    }
}
