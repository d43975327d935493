/*
 * Front-end client for the GestionClient server controller: each method builds a request with
 * RequestBuilder, sends it and turns any non-success status into a NotCode200Exception carrying
 * the response text. The write and single-record methods accept no caller identity and reject a
 * supplied principal, while ReadClients goes through the inherited Read, which can attach headers
 * derived from one. Every endpoint hangs off GetBasePathController, so the base address in
 * DravotraCommunsConfig must be absolute before any call.
 */
using Dravotra.Communs.Abstractions.IManagers;
using Dravotra.Communs.Abstractions.IServices;
using Hydra.Http.Extents;
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Communs.Models.Dto.Clients;
using Hydra.Http.Config;
using System.Security.Claims;
using Hydra.Http.Body;
using Hydra.Http;

namespace Dravotra.Communs.Front.Services;

public class GestionClientService : ReadService, IGestionClientService
{
    /// <summary>
    /// Posts the edited client as a JSON body, with the agency id passed through SetUrlParameters;
    /// it completes with no value, so success is signalled only by the absence of an exception.
    /// </summary>
    public async Task AddOrUpdateClient(EditClientData form, string idAgence, ClaimsPrincipal? claims = null)
    {
        // Any non-null principal is refused, so callers must omit the argument; the request
        // carries no identity headers.
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("AddOrUpdateClient");

        Dictionary<string, object?> urlParams = new()
        {
           { "idAgence" , idAgence }
        };

        IBody bodyData = new JsonBody()
        {
            Data = form
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Post)
                                               .SetUrlParameters(urlParams)
                                               .SetBody(bodyData);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());
        
        // IsSuccessStatusCode covers 200 through 299, so a 201 or 204 passes, while a 404, for
        // example, throws with the server's body text as the message.
        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());
    }

    /// <summary>
    /// Sends a DELETE with no body, passing both ids as URL parameters.
    /// </summary>
    public async Task DeleteClient(string idClient, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("DeleteClient");

        Dictionary<string, object?> urlParams = new()
        {
           { "idClient" , idClient },
           { "idAgence" , idAgence }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Delete)
                                               .SetUrlParameters(urlParams);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());
    }

    public Task<List<ClientReadData>> ReadClients(ClientFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("ReadClients");

        return Read<ClientReadData>(filter, uri, claimsPrincipal);
    }

    /// <summary>
    /// Posts the filter as JSON and deserializes the response into a pagination container of view
    /// models.
    /// </summary>
    public async Task<ApiPaginationContainer<GestionClientViewModel>> GetApiPanigationContainer(GestionClientFilterData filter, ClaimsPrincipal? claims = null)
    {
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("GetApiPanigationContainer");

        IBody bodyData = new JsonBody()
        {
            Data = filter
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Post)
                                               .SetBody(bodyData);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<ApiPaginationContainer<GestionClientViewModel>>();
    }

    /// <summary>
    /// Fetches one client's edit form with a GET; both ids travel as URL parameters.
    /// </summary>
    public async Task<EditClientData> GetClient(string idClient, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("GetClient");

        Dictionary<string, object?> urlParams = new()
        {
           { "idClient" , idClient },
           { "idAgence" , idAgence }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Get)
                                               .SetUrlParameters(urlParams);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<EditClientData>();
    }

    /// <summary>
    /// Evaluated on each call, so a change to ServerBaseUri after construction is picked up by the
    /// next request.
    /// </summary>
    private Uri GetBasePathController() => UriExtent.Combine(new Uri(DravotraCommunsConfig.ServerBaseUri), "Server", "GestionClient");
}
