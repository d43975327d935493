/*
 * Client-side reader for three reference lists: external companies, positions and contract types.
 * Each method builds its endpoint from DravotraCommunsConfig.ServerBaseUri and hands the filter to
 * the inherited Read, which posts it and deserializes the returned list.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.EntreprisesExternes;
using Dravotra.Communs.Models.Dto.Poste;
using Dravotra.Communs.Models.Dto.TypeDeContrat;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Config;
using Hydra.Http.Extents;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;

namespace Dravotra.Communs.Front.Services;

/// <summary>
/// Implements three service interfaces in one class; all of them share ReadService.Read, so error
/// handling and header handling come from there.
/// </summary>
public class CommunService : ReadService,
    IEntrepriseExterneService,
    IPosteService,
    ITypeDeContratService
{

    public Task<List<EntrepriseExterneReadData>> ReadEntreprisesExternes(EntrepriseExterneFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        // The Uri constructor throws if ServerBaseUri still holds its non-absolute default, so the
        // configuration must be set before the first call.
        Uri uri = UriExtent.Combine(new Uri(DravotraCommunsConfig.ServerBaseUri), "Server", "EntrepriseExterne", "ReadEntreprisesExternes");
        return Read<EntrepriseExterneReadData>(filter, uri, claimsPrincipal);
    }

    public Task<List<PosteReadData>> ReadPostes(PosteFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = UriExtent.Combine(new Uri(DravotraCommunsConfig.ServerBaseUri), "Server", "Poste", "ReadPostes");
        return Read<PosteReadData>(filter, uri, claimsPrincipal);
    }

    public Task<List<TypeContratReadData>> ReadTypeContrats(TypeContratFilter filter, ClaimsPrincipal? claimsPrincipal = null)
    {
        Uri uri = UriExtent.Combine(new Uri(DravotraCommunsConfig.ServerBaseUri), "Server", "TypeContrat", "ReadTypeContrats");
        return Read<TypeContratReadData>(filter, uri, claimsPrincipal);
    }
}
