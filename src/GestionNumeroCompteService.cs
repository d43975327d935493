/*
 * A client that forwards account-number operations to a remote server over HTTP. Each method
 * builds its URL from the configured server base plus a fixed action segment. It then sends either
 * the argument as a JSON body or a small parameter dictionary, and returns the deserialized reply.
 * Only ReadNumeroComptes passes the caller's identity along, as a request header.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Models.Dto.Clients;
using Dravotra.Communs.Models.Dto.NumeroComptes;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Com.Specidev.Lib.WebUtils;
using Hydra.Uri.Extents;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services
{
    /// <summary>
    /// Each call builds a new sender against DravotraCommunsConfig.ServerBaseUri. The route is always
    /// Server/GestionNumeroCompte/ followed by the action name, so renaming a method here does not
    /// change the server route.
    /// </summary>
    public class GestionNumeroCompteService : Abstractions.IServices.IGestionNumeroCompteService
    {
        public List<NumeroDeCompteReadData> numerosDeComptes { get; set; } = new List<NumeroDeCompteReadData>();

		public GestionNumeroCompteService()
		{
		}

		/// <summary>
		/// The filter goes as the JSON body, with null for the parameter dictionary. The action
		/// segment keeps the spelling GetApiPanigationContainer, so renaming that string changes
		/// the route requested.
		/// </summary>
		public async Task<ApiPaginationContainer<GestionNumeroCompteViewModel>> GetApiPanigationContainer(GestionNumeroCompteFilterData filter, ClaimsPrincipal? claimsPrincipal = null)
        {
			return await new WebServiceRequestSender<ApiPaginationContainer<GestionNumeroCompteViewModel>>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "GetApiPanigationContainer").ToString(), HttpMethod.Post, null).SendRequestWithJsonBody(filter);
        }

        public async Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId)
		{
            // The agency id travels in the parameter dictionary rather than in a JSON body.
            return await new WebServiceRequestSender<IEnumerable<SelectData<string>>>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "GetServiceSelectDatasByAgence").ToString(), HttpMethod.Post, new Dictionary<string, object>()
            {
                { "agenceId" , agenceId}
            }).SendRequest();
		}

        /// <summary>
        /// Same request shape as GetServiceSelectDatasByAgence; only the action segment differs.
        /// </summary>
        public async Task<IEnumerable<SelectData<string>>> GetTdbSelectDatasByAgence(string agenceId)
        {
            return await new WebServiceRequestSender<IEnumerable<SelectData<string>>>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "GetTdbSelectDatasByAgence").ToString(), HttpMethod.Post, new Dictionary<string, object>()
            {
                { "agenceId" , agenceId}
            }).SendRequest();
        }

        public async Task<List<NumeroDeCompteReadData>> ReadNumeroComptes(NumeroDeCompteFilter filter, ClaimsPrincipal? claimsPrincipal = null)
        {
            // The sender is kept in a variable, not sent at once, so a header can be added before
            // the request goes out.
            var webServiceRequestSender = new WebServiceRequestSender<List<NumeroDeCompteReadData>>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "ReadNumeroComptes").ToString(), HttpMethod.Post, new Dictionary<string, object>());

            // With no principal, the request is sent without a token header.
            if (claimsPrincipal != null)
            {
                var claim = claimsPrincipal.FindFirst(c => c.Type == ClaimTypes.Role);

                // The first role claim must be exactly "token". A missing role claim or any other
                // value, such as "admin", throws NotSupportedException before anything is sent.
                if (claim?.Value != "token")
                    throw new NotSupportedException();

                // The NameIdentifier claim value becomes the token header; if that claim is
                // absent, the header is set to null.
                webServiceRequestSender.Headers["token"] = claimsPrincipal.FindFirst(c => c.Type == ClaimTypes.NameIdentifier)?.Value;
            }

            return await webServiceRequestSender.SendRequestWithJsonBody(filter);
        }
        public async Task<EditNumeroCompteData> GetNumeroCompteEditData(string idNumeroDeCompte, ClaimsPrincipal? claimsPrincipal = null)
        {
            // This is a GET, with the id passed as a parameter rather than in a body.
            return await new WebServiceRequestSender<EditNumeroCompteData>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "GetNumeroCompteEditData").ToString(), HttpMethod.Get, new Dictionary<string, object>()
            {
                { "idNumeroDeCompte" , idNumeroDeCompte}
            }).SendRequest();
        }

        public async Task AddOrUpdateNumeroDeCompte(EditNumeroCompteData data, ClaimsPrincipal? claimsPrincipal = null)
        {
            // The string reply is awaited and discarded, so the caller only learns that the call
            // finished.
            await new WebServiceRequestSender<string>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "AddOrUpdateNumeroDeCompte").ToString(), HttpMethod.Post, null).SendRequestWithJsonBody(data);            
        }

        public async Task AddExternalNumeroDeCompte(EditNumeroCompteData data, ClaimsPrincipal? claimsPrincipal = null)
        {
            // Sends the same data type as AddOrUpdateNumeroDeCompte, but to a separate server
            // action.
            await new WebServiceRequestSender<string>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "AddExternalNumeroDeCompte").ToString(), HttpMethod.Post, null).SendRequestWithJsonBody(data);
        }

        public async Task DeleteNumeroCompte(string idNumeroDeCompte, ClaimsPrincipal? claimsPrincipal = null)
        {
            // Uses the HTTP DELETE verb, with the id in the parameter dictionary; the reply is
            // discarded.
            await new WebServiceRequestSender<string>(new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "GestionNumeroCompte", "DeleteNumeroCompte").ToString(), HttpMethod.Delete, new Dictionary<string, object>()
            {
                { "idNumeroDeCompte" , idNumeroDeCompte}
            }).SendRequest();
        }
        
    }
}
