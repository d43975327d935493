/*
 * Reads filtered lists of external companies, job positions and contract types from the server
 * through one injected HttpClient. Each method builds its URL from
 * DravotraCommunsConfig.ServerBaseUri plus Server, a controller segment and an action segment. It
 * then hands the filter to the inherited Read, which posts it as JSON and parses a list.
 */
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.EntreprisesExternes;
using Dravotra.Communs.Models.Dto.Poste;
using Dravotra.Communs.Models.Dto.TypeDeContrat;
using Hydra.Uri.Extents;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class CommunService : ReadService, IEntrepriseExterneService, ITypeDeContratService, IPosteService
{
    private readonly HttpClient _httpClient;
    public CommunService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public Task<List<EntrepriseExterneReadData>> ReadEntreprisesExternes(EntrepriseExterneFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "EntrepriseExterne", "ReadEntreprisesExternes");

        // The claims principal is passed on unchanged; when it is null, Read sends the request
        // without the headers built from it.
        return Read<EntrepriseExterneReadData>(_httpClient, filter, uri, claimsPrincipal);
    }

    public Task<List<PosteReadData>> ReadPostes(PosteFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "Poste", "ReadPostes");

        return Read<PosteReadData>(_httpClient, filter, uri, claimsPrincipal);
    }

    public Task<List<TypeContratReadData>> ReadTypeContrats(TypeContratFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "TypeContrat", "ReadTypeContrats");

        return Read<TypeContratReadData>(_httpClient, filter, uri, claimsPrincipal);
    }
}
