/*
 * Front-end client for the GestionNumeroAffaire server controller, covering paged listing, select
 * lists per agency, reading, editing, adding and deleting business numbers. Most methods build a
 * request by hand with RequestBuilder, send it, and raise NotCode200Exception with the response
 * text on a non-success status; ReadNumeroAffaires reuses the inherited Read instead. Only
 * ReadNumeroAffaires passes its principal on; the other methods accept one without using it and do
 * not reject it, so their requests carry no identity headers. Every endpoint is rooted at
 * DravotraCommunsConfig.ServerBaseUri.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IManagers;
using Dravotra.Communs.Abstractions.IServices;
using Hydra.Http.Extents;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Communs.Models.Dto.NumeroAffaires;
using Dravotra.Utilisateurs.Models.Dto;
using Hydra.Http.Config;
using System.Security.Claims;
using Hydra.Http.Body;
using Hydra.Http;
using BlazorParameter.Commons.Interfaces;
using Dravotra.Communs.Models;

namespace Dravotra.Communs.Front.Services;

public class GestionNumeroAffaireService : ReadService, IGestionNumeroAffaireService
{
    /// <summary>
    /// Posts the filter as JSON and deserializes a pagination container of view models; the
    /// principal argument plays no part in the request.
    /// </summary>
    public async Task<ApiPaginationContainer<GestionNumeroAffaireViewModel>> GetApiPanigationContainer(GestionNumeroAffaireFilterData filter, ClaimsPrincipal? claimsPrincipal = null)
    {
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

        // The status is checked before deserializing, so an error body such as plain text becomes
        // the exception message rather than being parsed as JSON.
        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<ApiPaginationContainer<GestionNumeroAffaireViewModel>>();
    }

    /// <summary>
    /// Uses POST with the agency id as a URL parameter and no body; the reply is read as a sequence
    /// of SelectData&lt;string&gt; entries.
    /// </summary>
    public async Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId)
    {
        Uri uri = GetBasePathController().Combine("GetServiceSelectDatasByAgence");

        Dictionary<string, object?> urlParams = new()
        {
           { "agenceId" , agenceId }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetUrlParameters(urlParams)
                                               .SetMethod(HttpMethod.Post);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
    }

    /// <summary>
    /// Has the same request shape as GetServiceSelectDatasByAgence; only the final path segment
    /// differs.
    /// </summary>
    public async Task<IEnumerable<SelectData<string>>> GetTdbSelectDatasByAgence(string agenceId)
    {
        Uri uri = GetBasePathController().Combine("GetTdbSelectDatasByAgence");

        Dictionary<string, object?> urlParams = new()
        {
           { "agenceId" , agenceId }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetUrlParameters(urlParams)
                                               .SetMethod(HttpMethod.Post);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
    }

    /// <summary>
    /// Unlike the other methods here, this one forwards the principal, so Read can attach headers
    /// derived from it.
    /// </summary>
    public Task<List<NumeroAffaireReadData>> ReadNumeroAffaires(NumeroAffaireFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("ReadNumeroAffaires");

        return Read<NumeroAffaireReadData>(filter, uri, claimsPrincipal);
    }

    /// <summary>
    /// Fetches one record's edit data with a GET, passing the id as a URL parameter.
    /// </summary>
    public async Task<EditNumeroAffaireData> GetNumeroAffaireEditData(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("GetNumeroAffaireEditData");

        Dictionary<string, object?> urlParams = new()
        {
           { "idNumeroAffaire" , idNumeroAffaire }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetUrlParameters(urlParams)
                                               .SetMethod(HttpMethod.Get);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<EditNumeroAffaireData>();
    }

    /// <summary>
    /// The only return path is CRUDResult.Success(); a failed status throws instead, so callers
    /// never receive a failure result from this method and must catch NotCode200Exception.
    /// </summary>
    public async Task<CRUDResult> AddOrUpdateNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("AddOrUpdateNumeroAffaire");

        IBody bodyData = new JsonBody()
        {
            Data = data
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Post)
                                               .SetBody(bodyData);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        // The response body is not read; success is inferred from the status alone.
        return CRUDResult.Success();
    }

    /// <summary>
    /// Posts the same EditNumeroAffaireData shape as AddOrUpdateNumeroAffaire to a separate
    /// endpoint, but completes without a result object.
    /// </summary>
    public async Task AddExternalNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("AddExternalNumeroAffaire");

        IBody bodyData = new JsonBody()
        {
            Data = data
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Post)
                                               .SetBody(bodyData);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());
    }

    /// <summary>
    /// Sends a DELETE with the id as a URL parameter; completing without an exception is the only
    /// success signal.
    /// </summary>
    public async Task DeleteNumeroAffaire(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = GetBasePathController().Combine("DeleteNumeroAffaire");

        Dictionary<string, object?> urlParams = new()
        {
           { "idNumeroAffaire" , idNumeroAffaire }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetUrlParameters(urlParams)
                                               .SetMethod(HttpMethod.Delete);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());
    }

    /// <summary>
    /// Rebuilt on each call from ServerBaseUri, which must hold an absolute address or the Uri
    /// constructor throws.
    /// </summary>
    private Uri GetBasePathController() => UriExtent.Combine(new Uri(DravotraCommunsConfig.ServerBaseUri), "Server", "GestionNumeroAffaire");
}
