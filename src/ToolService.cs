/*
 * Fetches per-branch tool information from the app's own Server/Commun endpoint and keeps the last
 * list in memory. GetInfoTool loads that list on first use, then filters the cache by tool and
 * branch.
 */
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Utilisateurs.Models.Entities;
using Hydra.Http.Body;
using Hydra.Http;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using Microsoft.AspNetCore.Components;

namespace Dravotra.Communs.Front.Services;

public class ToolService: IToolService
{
  private NavigationManager _navigationManager;
  private HttpClient _httpClient;

  /// <summary>
  /// Starts empty; GetInfoTools replaces it on every call.
  /// </summary>
  private IEnumerable<ToolInfoData> _toolInfos;

  public ToolService(NavigationManager navigationManager, HttpClient httpClient)
  {
    _navigationManager = navigationManager;
    _httpClient = httpClient;
    _toolInfos = Array.Empty<ToolInfoData>();
  }

  public async Task<ToolInfoData?> GetInfoTool(EDravotraTool tool, string idAgence)
  {
    // An empty cache triggers a fetch, so if the server returns an empty list, every lookup
    // fetches again.
    if (!_toolInfos.Any())
    {
      await GetInfoTools();
    }

    return _toolInfos.FirstOrDefault(t => t.Tool == tool && t.IdAgence == idAgence);
  }

  public async Task<IEnumerable<ToolInfoData>> GetInfoTools()
  {
    var uri = UriExtent.Combine(GetBasePathController(), false, "GetInfoTools");
    var request = await RequestBuilder.Create().SetUrl(uri).SetMethod(HttpMethod.Get).Build();
    var response = await _httpClient.SendAsync(request).EnsureCode200();
    return _toolInfos = await response.ReadJsonContent<IEnumerable<ToolInfoData>>();
  }

  private Uri GetBasePathController()
  {
    // The base comes from NavigationManager.BaseUri, the app's own base address, not from the
    // configured server base.
    var basePath = new Uri(_navigationManager.BaseUri);
    return UriExtent.Combine(basePath, false, "Server", "Commun");
  }
}
