/*
 * Sends client management requests to the Server/GestionClient controller: add or update, delete,
 * single fetch, paged listing and filtered reads. ReadClients is the only method that accepts a
 * claims principal; the others throw NotSupportedException before any request is built when one is
 * given. A status outside 2xx throws NotCode200Exception.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.Clients;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionClientService : ReadService, IGestionClientService
{
    private readonly HttpClient _httpClient;

    public GestionClientService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task AddOrUpdateClient(EditClientData form, string idAgence, ClaimsPrincipal? claims = null)
    {
        // Throwing before the URI is built means no request is sent when claims are supplied.
        if (claims is not null)
            throw new NotSupportedException();

        var uri = GetBasePathController().Combine("AddOrUpdateClient");
        var urlParameters = new Dictionary<string, object>();

        // The agency id goes as a URL parameter, while the client form goes in the JSON body.
        urlParameters["idAgence"] = idAgence;

        IBody body = new JsonBody()
        {
            Data = form,
        };

        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Post)
            .SetUrlParameters(urlParameters)
            .SetBody(body);

        _ = await _httpClient.SendAsync(builder.Build()).EnsureCode200();
    }

    public async Task DeleteClient(string idClient, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null)
            throw new NotSupportedException();

        var uri = GetBasePathController().Combine("DeleteClient");
        var urlParameters = new Dictionary<string, object>();

        urlParameters["idClient"] = idClient;
        urlParameters["idAgence"] = idAgence;

        // The DELETE carries no body; both ids reach the server only through URL parameters.
        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Delete)
            .SetUrlParameters(urlParameters);

        _ = await _httpClient.SendAsync(builder.Build()).EnsureCode200();
    }

    /// <summary>
    /// This method forwards the claims principal to Read, which adds headers built from it.
    /// </summary>
    public Task<List<ClientReadData>> ReadClients(ClientFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("ReadClients");

        return Read<ClientReadData>(_httpClient, filter, uri, claimsPrincipal);
    }

    public async Task<ApiPaginationContainer<GestionClientViewModel>> GetApiPanigationContainer(GestionClientFilterData filter, ClaimsPrincipal? claims = null)
    {
        if (claims is not null)
            throw new NotSupportedException();

        var uri = GetBasePathController().Combine("GetApiPanigationContainer");
        IBody body = new JsonBody()
        {
            Data = filter,
        };
        RequestBuilder requestBuilder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Post)
            .SetBody(body);

        // Both awaits are needed: the first waits for the response, the second for the JSON to be
        // parsed into the paged container.
        return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<ApiPaginationContainer<GestionClientViewModel>>();
    }

    public async Task<EditClientData> GetClient(string idClient, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null)
            throw new NotSupportedException();

        var uri = GetBasePathController().Combine("GetClient");
        var urlParameters = new Dictionary<string, object>();

        urlParameters["idClient"] = idClient;
        urlParameters["idAgence"] = idAgence;

        // Fetches the client's edit data with a GET keyed by the same client and agency id pair
        // that DeleteClient uses.
        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Get)
            .SetUrlParameters(urlParameters);

        return await (await _httpClient.SendAsync(builder.Build()).EnsureCode200()).ReadJsonContent<EditClientData>();
    }

    /// <summary>
    /// Base route shared by every action of this service; a fresh Uri is created from the
    /// configured base address on each call.
    /// </summary>
    private Uri GetBasePathController()
    {
        return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionClient");
    }
}
