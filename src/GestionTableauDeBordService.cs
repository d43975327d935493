/*
 * Sends dashboard requests from the front end to the server's TableauDeBord controller and returns
 * the decoded JSON replies. Each public method builds an action address from GetBasePathController
 * plus an action name. It then attaches a JSON body or query parameters with the Hydra request
 * builder and sends the request through the injected HttpClient; a status outside 2xx throws
 * NotCode200Exception. Listing is handed to the
 * inherited Read helper with a filter and the caller's principal. The select-data lookups check
 * agenceId before any network call, so a blank branch id fails locally.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using System.Security.Claims;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Communs.Abstractions.IServices;

namespace Dravotra.Communs.Front.Services;

public class GestionTableauDeBordService : ReadService, ITableauDeBordService
{
  /// <summary>
  /// Injected client shared by every call in this class; it is set once in the constructor and
  /// never replaced.
  /// </summary>
  private HttpClient _httpClient;

  public GestionTableauDeBordService(HttpClient httpClient)
  {
    _httpClient = httpClient;
  }

  public async Task AddOrUpdateTableauDeBord(TableauDeBordFormData data, ClaimsPrincipal? claimsPrincipal = null)
  {
    var uri = UriExtent.Combine(GetBasePathController(), false, "AddOrUpdateTableauDeBord");
    // The form data travels as a JSON POST body to the AddOrUpdateTableauDeBord action.
    IBody body = new JsonBody() { Data = data };

    var request = RequestBuilder.Create().SetBody(body).SetMethod(HttpMethod.Post).SetUrl(uri);
    await _httpClient.SendAsync(request.Build()).EnsureCode200();
  }

  public async Task DeleteTableauDeBord(string idTableauDeBord, ClaimsPrincipal? claimsPrincipal = null)
  {
    var uri = UriExtent.Combine(GetBasePathController(), false, "DeleteTableauDeBord");

    // nameof turns the parameter name into the query key, so renaming idTableauDeBord also renames
    // what the server receives.
    var urlParameters = new Dictionary<string, object>
    {
      { nameof(idTableauDeBord), idTableauDeBord }
    };

    var request = RequestBuilder.Create().SetMethod(HttpMethod.Delete).SetUrl(uri).AddUrlParameters(urlParameters);
    await _httpClient.SendAsync(request.Build()).EnsureCode200();
  }

  public async Task<InfoToggleTdB> GetCheckToggleInfo(string idTdb, string idAgence)
  {
    var request = RequestBuilder.Create().SetUrl(UriExtent.Combine(GetBasePathController(), false, "GetCheckToggleInfo")).AddUrlParameters("idTdb", idTdb).AddUrlParameters("idAgence", idAgence);
    var response = await _httpClient.SendAsync(request.Build()).EnsureCode200();
    return await response.ReadJsonContent<InfoToggleTdB>();
  }

  public async Task<IEnumerable<SelectData<string>>> GetManagerSelectDatasByService(string serviceId, string agenceId, string? tdbId = default)
  {
    // Rejects a null, empty or whitespace agenceId with ArgumentNullException before any request
    // is built.
    if (string.IsNullOrWhiteSpace(agenceId))
    {
      throw new ArgumentNullException(nameof(agenceId));
    }

    var uri = UriExtent.Combine(GetBasePathController(), false, "GetManagerSelectDatasByService");

    // A null tdbId is sent as an empty value, so all three keys are always present in the query
    // string.
    var urlParameters = new Dictionary<string, object>()
    {
      { nameof(serviceId), serviceId },
      { nameof(agenceId), agenceId },
      { nameof(tdbId), tdbId ?? ""},
    };

    var request = RequestBuilder.Create().SetMethod(HttpMethod.Get).SetUrl(uri).AddUrlParameters(urlParameters);
    var response = await _httpClient.SendAsync(request.Build()).EnsureCode200();
    return await response.ReadJsonContent<IEnumerable<SelectData<string>>>();
  }

  public async Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId)
  {
    if (string.IsNullOrWhiteSpace(agenceId))
    {
      throw new ArgumentNullException(nameof(agenceId));
    }

    var uri = UriExtent.Combine(GetBasePathController(), false, "GetServiceSelectDatasByAgence");

    var urlParameters = new Dictionary<string, object>()
    {
      { nameof(agenceId), agenceId }
    };

    var request = RequestBuilder.Create().SetMethod(HttpMethod.Get).SetUrl(uri).AddUrlParameters(urlParameters);
    var response = await _httpClient.SendAsync(request.Build()).EnsureCode200();
    return await response.ReadJsonContent<IEnumerable<SelectData<string>>>();
  }

  public async Task<IEnumerable<SelectData<string>>> GetTdbReferentSelectDatasByService(string serviceId, string? tdbId = default, string? agenceId = default)
  {
    // Though agenceId defaults to null, this check makes it required: a call that passes only
    // serviceId always throws.
    if (string.IsNullOrWhiteSpace(agenceId))
    {
      throw new ArgumentNullException(nameof(agenceId));
    }

    var uri = UriExtent.Combine(GetBasePathController(), false, "GetTdbReferentSelectDatasByService");

    var urlParameters = new Dictionary<string, object>()
    {
      { nameof(serviceId), serviceId },
      { nameof(agenceId), agenceId },
      { nameof(tdbId), tdbId ?? ""},
    };

    var request = RequestBuilder.Create().SetMethod(HttpMethod.Get).SetUrl(uri).AddUrlParameters(urlParameters);
    var response = await _httpClient.SendAsync(request.Build()).EnsureCode200();
    return await response.ReadJsonContent<IEnumerable<SelectData<string>>>();
  }

  public Task<List<TableauDeBordReadData>> ReadTableauxDeBord(TableauDeBordFilter filter, ClaimsPrincipal? claimsPrincipal = null)
  {
    var uri = UriExtent.Combine(GetBasePathController(), false, "ReadTableauxDeBord");

    // Sending the filter and any principal is left to the inherited Read helper; only the action
    // address is chosen here.
    return Read<TableauDeBordReadData>(_httpClient, filter, uri, claimsPrincipal);
  }

  public async Task ToggleEtat(bool etat, string idTdb, string idAgence)
  {
    // bool.ToString gives True or False, so etat reaches the server as etat=True or etat=False,
    // alongside idTdb and idAgence, in a PATCH request.
    var request = RequestBuilder.Create().SetMethod(HttpMethod.Patch).SetUrl(UriExtent.Combine(GetBasePathController(), false, "ToggleEtat")).AddUrlParameters("etat", etat.ToString()).AddUrlParameters("idTdb", idTdb).AddUrlParameters("idAgence", idAgence);
    await _httpClient.SendAsync(request.Build()).EnsureCode200();
  }

  private Uri GetBasePathController()
  {
    // Every action address is the configured server base followed by the Server and TableauDeBord
    // segments, and it is rebuilt on each call. An invalid or relative ServerBaseUri makes the Uri
    // constructor throw.
    var basePath = new Uri(DravotraCommunsConfig.ServerBaseUri);

    return UriExtent.Combine(basePath, false, "Server", "TableauDeBord");
  }
}
