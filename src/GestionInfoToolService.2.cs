/*
 * Front-end client for the GestionInfoTool server controller, covering paged listing, enabling or
 * disabling a tool, updating a tool and fetching logout addresses. Each method composes a request
 * with RequestBuilder, sends it, and throws NotCode200Exception with the response text on a
 * non-success status. Methods that take a principal throw NotSupportedException when one is given,
 * so no caller identity is forwarded.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IManagers;
using Dravotra.Communs.Abstractions.IServices;
using Hydra.Http.Extents;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Communs.Models.Dto.InfoTools;
using Hydra.Http;
using Hydra.Http.Body;
using System.Net.Http;
using System.Security.Claims;
using Microsoft.AspNetCore.Components;

namespace Dravotra.Communs.Front.Services;

/// <summary>
/// Unlike the other services, this one targets the application's own host taken from
/// NavigationManager, not DravotraCommunsConfig.
/// </summary>
public class GestionInfoToolService : IGestionInfoToolService

{
    /// <summary>
    /// Injected through the constructor; its BaseUri is read on every call to build endpoint
    /// addresses.
    /// </summary>
    private NavigationManager _navigationManager;

    public GestionInfoToolService(NavigationManager navigationManager)
    {
        _navigationManager = navigationManager;
    }
    /// <summary>
    /// Posts the filter as a JSON body and deserializes the reply into a pagination container.
    /// </summary>
    public async Task<ApiPaginationContainer<GestionInfoToolData>> GetApiPanigationContainer(GestionInfoToolFilterData filter, ClaimsPrincipal? claims = null)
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

        // Statuses 200 through 299 pass; anything else surfaces as NotCode200Exception before any
        // deserialization is attempted.
        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<ApiPaginationContainer<GestionInfoToolData>>();
    }

    /// <summary>
    /// Posts with no body; the new state and both ids all go through SetUrlParameters, with the
    /// boolean stored as an object value in the dictionary.
    /// </summary>
    public async Task ToggleEtat(bool etat,string idInfoTool, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("ToggleEtat");

        Dictionary<string, object?> urlParams = new()
        {
           { "etat" , etat },
           { "idInfoTool" , idInfoTool },
           { "idAgence" , idAgence }
        };

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Post)
                                               .SetUrlParameters(urlParams);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());
    }

    /// <summary>
    /// Unlike the other methods, this one takes no principal and performs no identity check; it
    /// sends a GET and reads the JSON reply as a sequence of logout entries.
    /// </summary>
    public async Task<IEnumerable<LogoutInfoToolData>> GetLogoutUrls()
    {
        Uri uri = GetBasePathController().Combine("GetLogoutUrls");

        RequestBuilder request = RequestBuilder.Create()
                                               .SetUrl(uri)
                                               .SetMethod(HttpMethod.Get);

        HttpResponseMessage responseMessage = await new HttpClient().SendAsync(request.Build());

        if (!responseMessage.IsSuccessStatusCode)
            throw new NotCode200Exception(await responseMessage.ReadContentAsString());

        return await responseMessage.ReadJsonContent<IEnumerable<LogoutInfoToolData>>();
    }

    /// <summary>
    /// Posts the whole tool record as JSON and returns nothing, so a completed task means a success
    /// status.
    /// </summary>
    public async Task UpdateInfoTool(GestionInfoToolData data, ClaimsPrincipal? claims = null)
    {
        if (claims is not null) throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("UpdateInfoTool");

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
    /// Combines the current application base address with the segments Server and GestionInfoTool;
    /// NavigationManager.BaseUri is absolute, so the Uri constructor accepts it.
    /// </summary>
    private Uri GetBasePathController() => UriExtent.Combine(new Uri(_navigationManager.BaseUri), "Server", "GestionInfoTool");

}
