/*
 * Client for the server's Server/TableauDeBord controller, covering dashboard create, update,
 * delete, listing, state toggling and the select lists used by dashboard forms. Each method names
 * its endpoint after itself, attaches URL parameters or a JSON body, sends through a new
 * HttpClient and throws NotCode200Exception with the response text on a non-success status.
 * Successful responses are deserialized from JSON where a result is returned. The three
 * select-list methods reject a blank agency id before any request is sent. Filtered listing goes
 * through the inherited Read helper.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using Dravotra.Utilisateurs.Models.Dto;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionTableauDeBordService : ReadService, ITableauDeBordService
{
	/// <summary>
	/// Posts the form data as a JSON body; the task completes without a value on success.
	/// </summary>
	public async Task AddOrUpdateTableauDeBord(TableauDeBordFormData data, ClaimsPrincipal? claimsPrincipal = null)
	{
		var url = this.GetBasePathController().Combine(nameof(AddOrUpdateTableauDeBord));
		var body = new JsonBody { Data = data };

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Post)
			.SetUrl(url)
			.SetBody(body);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}
	}

	/// <summary>
	/// Sends DELETE with the id added as a URL parameter from a one-entry dictionary.
	/// </summary>
	public async Task DeleteTableauDeBord(string idTableauDeBord, ClaimsPrincipal? claimsPrincipal = null)
	{
		var url = this.GetBasePathController().Combine(nameof(DeleteTableauDeBord));
		var data = new Dictionary<string, object> { { nameof(idTableauDeBord), idTableauDeBord } };

		var request = RequestBuilder.Create().SetMethod(HttpMethod.Delete)
			.SetUrl(url)
			.AddUrlParameters(data);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}
	}

	/// <summary>
	/// Adds both ids as URL parameters and returns the InfoToggleTdB read from the JSON body.
	/// </summary>
	public async Task<InfoToggleTdB> GetCheckToggleInfo(string idTdb, string idAgence)
	{
		var request = RequestBuilder.Create()
			.SetUrl(this.GetBasePathController().Combine(nameof(GetCheckToggleInfo)))
			.AddUrlParameters(nameof(idTdb), idTdb)
			.AddUrlParameters(nameof(idAgence), idAgence)
			;

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<InfoToggleTdB>();
	}

	/// <summary>
	/// agenceId is non-nullable yet still checked: null, empty or whitespace all throw
	/// ArgumentNullException, not ArgumentException, before any request is built.
	/// </summary>
	public async Task<IEnumerable<SelectData<string>>> GetManagerSelectDatasByService(string serviceId, string agenceId, string? tdbId = null)
	{
		if (string.IsNullOrWhiteSpace(agenceId))
		{
			throw new ArgumentNullException(nameof(agenceId));
		}

		var url = this.GetBasePathController().Combine(nameof(GetManagerSelectDatasByService));

		// tdbId null is replaced by "", so the tdbId key is always sent; for serviceId "s1",
		// agenceId "a1" and no tdbId the request carries three parameters with tdbId empty.
		var pathData = new Dictionary<string, object>
		{
			{ nameof(serviceId), serviceId},
			{ nameof(agenceId), agenceId},
			{ nameof(tdbId), tdbId ?? ""},
		};

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Get)
			.SetUrl(url)
			.AddUrlParameters(pathData);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
	}

	/// <summary>
	/// Same guard as the other select-list methods: a blank agency id throws ArgumentNullException
	/// before any request is built.
	/// </summary>
	public async Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId)
	{
		if (string.IsNullOrWhiteSpace(agenceId))
		{
			throw new ArgumentNullException(nameof(agenceId));
		}

		var url = this.GetBasePathController().Combine(nameof(GetServiceSelectDatasByAgence));

		var pathData = new Dictionary<string, object>
		{
			{ nameof(agenceId), agenceId},
		};

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Get)
			.SetUrl(url)
			.AddUrlParameters(pathData);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
	}

	/// <summary>
	/// Parameter order differs from GetManagerSelectDatasByService: here tdbId comes before
	/// agenceId, so positional callers must check the order; agenceId defaults to null but is still
	/// required at run time.
	/// </summary>
	public async Task<IEnumerable<SelectData<string>>> GetTdbReferentSelectDatasByService(string serviceId, string? tdbId = null, string? agenceId = null)
	{
		if (string.IsNullOrWhiteSpace(agenceId))
		{
			throw new ArgumentNullException(nameof(agenceId));
		}

		var url = this.GetBasePathController().Combine(nameof(GetTdbReferentSelectDatasByService));

		// Same rule as the manager list: a null tdbId is sent as an empty string, so the key is
		// always present.
		var pathData = new Dictionary<string, object>
		{
			{ nameof(serviceId), serviceId},
			{ nameof(agenceId), agenceId},
			{ nameof(tdbId), tdbId ?? ""},
		};

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Get)
			.SetUrl(url)
			.AddUrlParameters(pathData);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
	}

	/// <summary>
	/// Only builds the URL; the filter, the URL and the principal go to the inherited Read, which
	/// produces the list.
	/// </summary>
	public Task<List<TableauDeBordReadData>> ReadTableauxDeBord(TableauDeBordFilter filter, ClaimsPrincipal? claimsPrincipal = null)
	{
		var uri = this.GetBasePathController().Combine(nameof(ReadTableauxDeBord));
		return Read<TableauDeBordReadData>(filter, uri, claimsPrincipal);
	}

	/// <summary>
	/// Sends PATCH with etat ("True" or "False"), idTdb and idAgence as URL parameters.
	/// </summary>
	public async Task ToggleEtat(bool etat, string idTdb, string idAgence)
	{
		var body = new JsonBody { Data = (etat, idTdb, idAgence) };

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Patch)
			.SetUrl(this.GetBasePathController().Combine(nameof(ToggleEtat)))
			.AddUrlParameters(nameof(etat), etat.ToString())
			.AddUrlParameters(nameof(idTdb), idTdb)
			.AddUrlParameters(nameof(idAgence), idAgence);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}
	}

	#region Privates
	/// <summary>
	/// Reads ServerBaseUri on every call and appends "Server" and "TableauDeBord".
	/// </summary>
	private Uri GetBasePathController()
	{
		return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "TableauDeBord");
	}
	#endregion Privates
}
