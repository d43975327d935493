/*
 * Calls the server's User controller to list users, change a user's role or phone number, and
 * fetch the dashboards linked to a user in a branch. Writes wrap their data in the nested DTOs and
 * post them as JSON. When a principal is given, its generated headers are attached to the request.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using Dravotra.Communs.Models.Dto.Users;
using Dravotra.Utilisateurs.Models.Roles;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionUserService : ReadService, IUserService
{
  /// <summary>
  /// Injected client, which every call goes through.
  /// </summary>
  private HttpClient _httpClient;

  public GestionUserService(HttpClient httpClient)
  {
    _httpClient = httpClient;
  }

  public Task<List<UserReadData>> ReadUsers(UserFilter filter, ClaimsPrincipal? claimsPrincipal = null)
  {
    var uri = UriExtent.Combine(GetBasePathController(), false, "ReadUsers");

    return Read<UserReadData>(_httpClient, filter, uri, claimsPrincipal);
  }

  public async Task UpdateUserRole(string identifiant, AbstractDravotraRole role, ClaimsPrincipal? claimsPrincipal = null)
  {
    // The role is reduced to its identity name and resource value, which the server receives as
    // Fullname and ResourceValue.
    var data = new UpdateRoleData
    {
      UserIdentifiant = identifiant,
      Fullname = role.IdentityName,
      ResourceValue = role.ResourceValueIdentity,
    };

    var uri = UriExtent.Combine(GetBasePathController(), false, "UpdateUserRole");

    IBody body = new JsonBody { Data = data };
    var requestBuilder = RequestBuilder.Create().SetUrl(uri).SetMethod(HttpMethod.Post).SetBody(body);
    // Headers are added only for a non-null principal; without one, this method attaches none.
    if (claimsPrincipal is not null)
    {
      requestBuilder.SetHeaders(claimsPrincipal.GenerateHeaders());
    }
    await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
  }

  public async Task UpdateUserPhoneNumber(string identifiant, string phoneNumber, string agenceId, ClaimsPrincipal? claimsPrincipal = null)
  {
    // Identifier, number and branch id are posted together as one UpdatePhoneNumberData JSON body.
    var data = new UpdatePhoneNumberData
    {
      UserIdentifiant = identifiant,
      PhoneNumber = phoneNumber,
      AgenceId = agenceId
    };

    var uri = UriExtent.Combine(GetBasePathController(), false, "UpdateUserPhoneNumber");

    IBody body = new JsonBody { Data = data };
    var requestBuilder = RequestBuilder.Create().SetUrl(uri).SetMethod(HttpMethod.Post).SetBody(body);
    if (claimsPrincipal is not null)
    {
      requestBuilder.SetHeaders(claimsPrincipal.GenerateHeaders());
    }
    await _httpClient.SendAsync(requestBuilder.Build()).EnsureCode200();
  }

  public async Task<IEnumerable<TableauDeBordUserData>> GetTableauDeBordByUser(string userIdentifiant, string idAgence, ClaimsPrincipal? claimsPrincipal = null)
  {

    var uri = UriExtent.Combine(GetBasePathController(), false, "GetTableauDeBordByUser");

    // Query keys come from the parameter names through nameof, so renaming userIdentifiant or
    // idAgence changes the request.
    var urlParameters = new Dictionary<string, object>
    {
      { nameof(userIdentifiant), userIdentifiant },
      { nameof(idAgence), idAgence }
    };

    var requestBuilder = RequestBuilder.Create().SetUrl(uri).SetMethod(HttpMethod.Get).SetUrlParameters(urlParameters);
    if (claimsPrincipal is not null)
    {
      requestBuilder.SetHeaders(claimsPrincipal.GenerateHeaders());
    }
    var request = await requestBuilder.Build();
    var result = await _httpClient.SendAsync(request).EnsureCode200();
    return await result.ReadJsonContent<IEnumerable<TableauDeBordUserData>>();
  }

  private Uri GetBasePathController()
  {
    // Built like the dashboard service's base, but ending in the Server and User segments.
    var basePath = new Uri(DravotraCommunsConfig.ServerBaseUri);

    return UriExtent.Combine(basePath, false, "Server", "User");
  }

  /// <summary>
  /// Body shape for UpdateUserRole; the JSON body carries these property names, so renaming one
  /// changes what the server reads.
  /// </summary>
  public class UpdateRoleData
  {
    public string UserIdentifiant { get; set; }
    public string Fullname { get; set; }
    public string ResourceValue { get; set; }
  }

  /// <summary>
  /// Body shape for UpdateUserPhoneNumber, filled from the method's three arguments.
  /// </summary>
  public class UpdatePhoneNumberData
  {
    public string UserIdentifiant { get; set; }
    public string PhoneNumber { get; set; }
    public string AgenceId { get; set; }
  }
}
