/*
 * Caches the tool information list fetched from Server/Commun/GetInfoTools and answers lookups by
 * tool and agency from that cache. Its base URI comes from NavigationManager.BaseUri. A lookup
 * loads the list first whenever the cache is empty.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Utilisateurs.Models.Entities;
using Hydra.Http.Extents;
using System.Net.Http;
using Microsoft.AspNetCore.Components;

namespace Dravotra.Communs.Front.Services;

public class ToolService : IToolService
{
	public ToolService(NavigationManager navigationManager)
	{
		_navigationManager = navigationManager;
        // An empty array marks the cache as not yet loaded, which GetInfoTool checks with Any().
        _toolInfos = Array.Empty<ToolInfoData>();
	}

	NavigationManager _navigationManager;
	IEnumerable<ToolInfoData> _toolInfos;

	public async Task<ToolInfoData?> GetInfoTool(EDravotraTool tool, string idAgence)
	{
		// If the server returns an empty list, the cache stays empty, so every lookup fetches
		// again.
		if(!_toolInfos.Any())
		{
			await GetInfoTools();
		}

		// Returns null when no entry matches both the tool and the agency id.
		return _toolInfos.FirstOrDefault(t => t.Tool == tool && t.IdAgence == idAgence);
	}

	public async Task<IEnumerable<ToolInfoData>> GetInfoTools()
	{
		var url = GetBasePathController().Combine(nameof(GetInfoTools));

		//Controller sans parametre pour utiliser la cache de la methode pour les common data
		var request = await RequestBuilder.Create()
			.SetUrl(url)
			.SetMethod(HttpMethod.Get)
			.Build();

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request);

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		var content = await responseMessage.ReadJsonContent<IEnumerable<ToolInfoData>>();
		
		// Every fetch replaces the cache, including direct calls from outside GetInfoTool.
		return _toolInfos = content;
	}

	private Uri GetBasePathController()
	{
		return new Uri(_navigationManager.BaseUri).Combine("Server", "Commun");
    }
}
