/*
 * Manages departments through the Server/Service controller: saving and deleting, filtered list
 * reads, delegation amount info, user select lists by agency or department, a disabled-state check
 * and state toggling. Routes come from GetBasePathController on the configured base address. Ids
 * go as URL parameters and filter or form data as JSON bodies. Only GetMontantDelegationInfo and
 * ReadServices attach headers built from a claims principal, and a status outside 2xx throws
 * NotCode200Exception.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Dto.Services;
using BlazorParameter.Commons.Interfaces;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services
{
    public class GestionServiceService : ReadService, IServiceService
    {
        private readonly HttpClient _httpClient;

        public GestionServiceService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task AddOrUpdateService(ServiceFormData data, ClaimsPrincipal? claimsPrincipal = null)
        {
            var uri = GetBasePathController().Combine("AddOrUpdateService");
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

        public async Task DeleteService(string idService, ClaimsPrincipal? claimsPrincipal = null)
        {
            Uri uri = GetBasePathController().Combine("DeleteService");
            // nameof(idService) yields the key idService, so renaming the parameter would change
            // the name sent in the URL.
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { nameof(idService), idService }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Delete);

            _ = await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
        }

        /// <summary>
        /// A GET keyed by tdbId that returns the delegation amount info parsed from JSON.
        /// </summary>
        public async Task<MontantDelegationInfo> GetMontantDelegationInfo(string tdbId, ClaimsPrincipal? claimsPrincipal = null)
        {
            var uri = GetBasePathController().Combine("GetMontantDelegationInfo");
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "tdbId", tdbId }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Get);

            // Headers from the principal are added only when one is given; without them the GET
            // goes out with the id alone.
            if (claimsPrincipal is not null)
            {
                requestBuilder.SetHeaders(claimsPrincipal.GenerateHeaders());
            }

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<MontantDelegationInfo>();
        }

        /// <summary>
        /// Returns the agency's users as SelectData&lt;string&gt; items read from a GET.
        /// </summary>
        public async Task<IEnumerable<SelectData<string>>> GetUserByAgence(string agenceId)
        {
            var uri = GetBasePathController().Combine("GetUserByAgence");
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "agenceId", agenceId }
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Get);

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<IEnumerable<SelectData<string>>>();
        }

        public async Task<IEnumerable<SelectData<string>>> GetUserByService(string serviceId, string? agenceId = null)
        {
            // Although agenceId is optional in the signature, a null, empty or whitespace value
            // throws ArgumentNullException before any request is built, so callers must always
            // pass it.
            if (string.IsNullOrWhiteSpace(agenceId))
            {
                throw new ArgumentNullException(nameof(agenceId));
            }

            var uri = GetBasePathController().Combine("GetUserByService");
            // The literal serviceId and nameof(agenceId) both produce keys that match the argument
            // names.
            Dictionary<string, object?> urlParameters = new Dictionary<string, object?>
            {
                { "serviceId", serviceId },
                { nameof(agenceId), agenceId },
            };

            RequestBuilder requestBuilder = RequestBuilder.Create()
                .SetUrl(uri)
                .SetUrlParameters(urlParameters)
                .SetMethod(HttpMethod.Get);

            return await (await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200()).ReadJsonContent<IEnumerable<SelectData<string>>>();
        }

        /// <summary>
        /// Delegates to ReadService.Read, so the filter is posted as JSON and a given principal
        /// adds headers.
        /// </summary>
        public Task<List<ServiceReadData>> ReadServices(ServiceFilter filter, ClaimsPrincipal? claimsPrincipal = null)
        {
            Uri uri = GetBasePathController().Combine("ReadServices");

            return Read<ServiceReadData>(_httpClient, filter, uri, claimsPrincipal);
        }

        public async Task<InfoDisabledService> GetCheckInfoDisabled(string idService, string idAgence)
        {
            // Adds the parameters one at a time with AddUrlParameters; no HTTP method is set
            // explicitly on this request.
            var builder = RequestBuilder.Create()
                 .SetUrl(GetBasePathController().Combine("GetCheckInfoDisabled"))
                 .AddUrlParameters(nameof(idService), idService)
                 .AddUrlParameters(nameof(idAgence), idAgence);

            return await(await _httpClient.SendAsync(builder.Build()).EnsureCode200()).ReadJsonContent<InfoDisabledService>();
        }

        public async Task ToggleEtat(bool etat, string idService, string idAgence)
        {
            // Sent as PATCH; etat is passed as etat.ToString(), so the URL carries True or False.
            var builder = RequestBuilder.Create()
                .SetMethod(HttpMethod.Patch)
                .SetUrl(GetBasePathController().Combine("ToggleEtat"))
                .AddUrlParameters(nameof(etat), etat.ToString())
                .AddUrlParameters(nameof(idService), idService)
                .AddUrlParameters(nameof(idAgence), idAgence);

            _ = await _httpClient.SendAsync(builder.Build()).EnsureCode200();
        }

        /// <summary>
        /// Every route of this service sits under Server/Service, built anew from
        /// DravotraCommunsConfig.ServerBaseUri on each call.
        /// </summary>
        private Uri GetBasePathController()
        {
            return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "Service");
        }
    }
}
