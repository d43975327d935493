/*
 * Handles case numbers against the Server/GestionNumeroAffaire controller: paged and filtered
 * reads, fetching edit data, add or update, external add and delete. It also supplies select lists
 * of services and dashboards for an agency. Each method takes its route from GetBasePathController
 * and sends either a JSON body, for filters and edit data, or URL parameters, for ids. Supplying a
 * principal never throws here, unlike the client and info tool services, and a status outside 2xx
 * throws NotCode200Exception.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.NumeroAffaires;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Dto;
using BlazorParameter.Commons.Interfaces;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services
{
    public class GestionNumeroAffaireService : ReadService, IGestionNumeroAffaireService
    {
        private readonly HttpClient _httpClient;

        public GestionNumeroAffaireService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<ApiPaginationContainer<GestionNumeroAffaireViewModel>> GetApiPanigationContainer(GestionNumeroAffaireFilterData filter, ClaimsPrincipal? claimsPrincipal = null)
        {
            var uri = GetBasePathController().Combine("GetApiPanigationContainer");
            IBody body = new JsonBody()
            {
                Data = filter,
            };
            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetMethod(HttpMethod.Post)
                .SetBody(body);

            // One await gets the response and the second parses it into the paged container of
            // view models.
            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<ApiPaginationContainer<GestionNumeroAffaireViewModel>>();
        }

        public async Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId)
        {
            var uri = GetBasePathController().Combine("GetServiceSelectDatasByAgence");
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "agenceId", agenceId }
            };

            // The agency id is sent as a URL parameter on a POST with no body, and the reply is
            // parsed as SelectData<string> items.
            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Post);

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<IEnumerable<SelectData<string>>>();
        }

        /// <summary>
        /// Same request shape as GetServiceSelectDatasByAgence; only the action segment differs.
        /// </summary>
        public async Task<IEnumerable<SelectData<string>>> GetTdbSelectDatasByAgence(string agenceId)
        {
            var uri = GetBasePathController().Combine("GetTdbSelectDatasByAgence");
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "agenceId", agenceId }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Post);

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<IEnumerable<SelectData<string>>>();
        }
        /// <summary>
        /// Filtered list read routed through ReadService.Read, which posts the filter as JSON and
        /// adds claims headers when a principal is given.
        /// </summary>
        public Task<List<NumeroAffaireReadData>> ReadNumeroAffaires(NumeroAffaireFilter filter, ClaimsPrincipal? claimsPrincipal = null)
        {
            Uri uri = GetBasePathController().Combine("ReadNumeroAffaires");

            return Read<NumeroAffaireReadData>(_httpClient, filter, uri, claimsPrincipal);
        }

        public async Task<EditNumeroAffaireData> GetNumeroAffaireEditData(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null)
        {
            var uri = GetBasePathController().Combine("GetNumeroAffaireEditData");
            // The single id goes in the URL of a GET, and the response is read as the edit form
            // model.
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "idNumeroAffaire", idNumeroAffaire }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Get);

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<EditNumeroAffaireData>();
        }

        public async Task<CRUDResult> AddOrUpdateNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null)
        {
            var uri = GetBasePathController().Combine("AddOrUpdateNumeroAffaire");

            IBody body = new JsonBody()
            {
                Data = data,
            };
            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetMethod(HttpMethod.Post)
                .SetBody(body);

            // CRUDResult.Success() is returned once the server has taken the request; a refusal
            // throws NotCode200Exception instead.
            _ = await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
            return CRUDResult.Success();
        }

        /// <summary>
        /// Posts the same EditNumeroAffaireData model as AddOrUpdateNumeroAffaire, but to a
        /// separate action, and returns no result.
        /// </summary>
        public async Task AddExternalNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null)
        {
            Uri uri = GetBasePathController().Combine("AddExternalNumeroAffaire");
            IBody body = new JsonBody()
            {
                Data = data,
            };
            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetMethod(HttpMethod.Post)
                .SetBody(body);

            _ = await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
        }

        public async Task DeleteNumeroAffaire(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null)
        {
            Uri uri = GetBasePathController().Combine("DeleteNumeroAffaire");
            // nameof yields the key idNumeroAffaire, the same key GetNumeroAffaireEditData writes
            // as a literal.
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { nameof(idNumeroAffaire), idNumeroAffaire }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Delete);

            _ = await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
        }

        /// <summary>
        /// Uses the configured server base address rather than the navigation base, so that address
        /// must hold an absolute URI before the first call.
        /// </summary>
        private Uri GetBasePathController()
        {
            return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroAffaire");
        }
    }

}
