/*
 * Calls the Server/GestionInfoTool controller for paged info-tool listings, state toggling, logout
 * URL lookup and edits. Unlike the sibling services, it takes its base address from the Blazor
 * NavigationManager's BaseUri instead of DravotraCommunsConfig, so requests go to the host the app
 * was loaded from. Methods that take a claims principal throw NotSupportedException when one is
 * given, and a status outside 2xx throws NotCode200Exception.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using BlazorParameter.Commons.Interfaces;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionInfoToolService : IGestionInfoToolService
{
    private readonly NavigationManager _navigationManager;
    private readonly HttpClient _httpClient;

    public GestionInfoToolService(NavigationManager navigationManager, HttpClient httpClient)
    {
        _navigationManager = navigationManager;
        _httpClient = httpClient;
    }

    public async Task<ApiPaginationContainer<GestionInfoToolData>> GetApiPanigationContainer(GestionInfoToolFilterData filter, ClaimsPrincipal? claims = null)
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

        // The outer await yields the HttpResponseMessage and the inner one the parsed
        // ApiPaginationContainer.
        return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<ApiPaginationContainer<GestionInfoToolData>>();

    }

    public async Task ToggleEtat(bool etat, string idInfoTool, string idAgence, ClaimsPrincipal? claims = null)
    {
        if (claims is not null)
            throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("ToggleEtat");
        // The values are typed object? so the bool etat can sit beside the string ids; all three
        // go in the URL, and the POST has no body.
        Dictionary<string, object?> urlParameters = new Dictionary<string, object?>();

        urlParameters["etat"] = etat;
        urlParameters["idInfoTool"] = idInfoTool;
        urlParameters["idAgence"] = idAgence;

        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Post)
            .SetUrlParameters(urlParameters);

       _ = await _httpClient.SendAsync(builder.Build()).EnsureCode200();
    }

    /// <summary>
    /// Takes no claims parameter and sends a plain GET; the result is whatever enumerable the JSON
    /// parses to.
    /// </summary>
    public async Task<IEnumerable<LogoutInfoToolData>> GetLogoutUrls()
    {
        Uri uri = GetBasePathController().Combine("GetLogoutUrls");
        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Get);

        return await (await _httpClient.SendAsync(builder.Build()).EnsureCode200()).ReadJsonContent<IEnumerable<LogoutInfoToolData>>();
    }

    public async Task UpdateInfoTool(GestionInfoToolData data, ClaimsPrincipal? claims = null)
    {
        if (claims is not null)
            throw new NotSupportedException();

        Uri uri = GetBasePathController().Combine("UpdateInfoTool");
        IBody body = new JsonBody()
        {
            Data = data,
        };
        // The whole edited record is sent as JSON; no id is passed separately in the URL.
        RequestBuilder builder = RequestBuilder.Create()
            .SetUrl(uri)
            .SetMethod(HttpMethod.Post)
            .SetBody(body);

        _ = await _httpClient.SendAsync(builder.Build()).EnsureCode200();
    }

    /// <summary>
    /// Built from NavigationManager.BaseUri on each call, so the route follows the app's current
    /// base address.
    /// </summary>
    private Uri GetBasePathController()
    {
        return new Uri(_navigationManager.BaseUri).Combine("Server", "GestionInfoTool");
    }

}
