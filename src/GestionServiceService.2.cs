/*
 * Client for the server's Server/Service controller, used to create, update, delete, list and
 * toggle services and to fetch related lookups. Each method builds its URL from
 * GetBasePathController plus its own method name, adds URL parameters or a JSON body, and sends
 * the request through a new HttpClient. Any non-success status throws NotCode200Exception carrying
 * the response text; otherwise the JSON body is deserialized when a result is expected. Filtered
 * listing is delegated to the inherited Read helper.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Dto.Services;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionServiceService : ReadService, IServiceService
{
	/// <summary>
	/// Posts the form data as a JSON body; the task completes without a value on success.
	/// </summary>
	public async Task AddOrUpdateService(ServiceFormData data, ClaimsPrincipal? claimsPrincipal = null)
	{
		// Combine receives nameof of this method, so the endpoint is named after the method and
		// renaming the method changes the request URL.
		var url = this.GetBasePathController().Combine(nameof(AddOrUpdateService));
		var body = new JsonBody { Data = data };

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetMethod(HttpMethod.Post)
			.SetBody(body);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			// The server's response text is passed to the exception, so callers see the server's
			// message rather than only the status code.
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}
	}

	/// <summary>
	/// Sends DELETE with the id as a URL parameter and no body.
	/// </summary>
	public async Task DeleteService(string idService, ClaimsPrincipal? claimsPrincipal = null)
	{
		var url = this.GetBasePathController().Combine(nameof(DeleteService));
		// The key comes from nameof(idService), so it is "idService"; renaming the parameter
		// renames the key the server receives.
		var data = new Dictionary<string, object> { { nameof(idService), idService } };

		var request = RequestBuilder.Create().SetUrl(url).SetUrlParameters(data).SetMethod(HttpMethod.Delete);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}
	}
	/// <summary>
	/// Returns the amount-delegation info for one dashboard id, read from the JSON body of a GET.
	/// </summary>
	public async Task<MontantDelegationInfo> GetMontantDelegationInfo(string tdbId, ClaimsPrincipal? claimsPrincipal = null)
	{
		var url = this.GetBasePathController().Combine(nameof(GetMontantDelegationInfo));

		var pathData = new Dictionary<string, object>
		{
			{ nameof(tdbId), tdbId},
		};

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetUrlParameters(pathData)
			.SetMethod(HttpMethod.Get);
		// Headers generated from the principal are added only when one is given; with null the
		// request goes out without them.
		if (claimsPrincipal is not null)
		{
			request.SetHeaders(claimsPrincipal.GenerateHeaders());
		}

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<MontantDelegationInfo>();
	}
	/// <summary>
	/// Sends agenceId as the only URL parameter; unlike GetUserByService, nothing checks it for
	/// empty before sending.
	/// </summary>
	public async Task<IEnumerable<SelectData<string>>> GetUserByAgence(string agenceId)
	{
		var url = this.GetBasePathController().Combine(nameof(GetUserByAgence));

		var pathData = new Dictionary<string, object>
		{
			{ nameof(agenceId), agenceId},
		};

		var request = RequestBuilder.Create().SetUrl(url).SetUrlParameters(pathData)
			.SetMethod(HttpMethod.Get);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
	}
	/// <summary>
	/// agenceId is optional in the signature but required at run time: null, empty or whitespace
	/// throws ArgumentNullException before any request is built.
	/// </summary>
	public async Task<IEnumerable<SelectData<string>>> GetUserByService(string serviceId, string? agenceId = null)
	{
		if (string.IsNullOrWhiteSpace(agenceId))
		{
			throw new ArgumentNullException(nameof(agenceId));
		}

		var url = this.GetBasePathController().Combine(nameof(GetUserByService));

		// Both ids go out as URL parameters named serviceId and agenceId.
		var pathData = new Dictionary<string, object>
		{
			{ nameof(serviceId), serviceId},
			{ nameof(agenceId), agenceId},
		};

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetUrlParameters(pathData)
			.SetMethod(HttpMethod.Get);

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<SelectData<string>>>();
	}
	/// <summary>
	/// Only builds the URL; the filter, the URL and the principal are handed to the inherited Read,
	/// which produces the list.
	/// </summary>
	public Task<List<ServiceReadData>> ReadServices(ServiceFilter filter, ClaimsPrincipal? claimsPrincipal = null)
	{
		var uri = this.GetBasePathController().Combine(nameof(ReadServices));
		return Read<ServiceReadData>(filter, uri, claimsPrincipal);
	}
	/// <summary>
	/// Both ids are added one at a time with AddUrlParameters; the result is the
	/// InfoDisabledService read from the JSON body.
	/// </summary>
	public async Task<InfoDisabledService> GetCheckInfoDisabled(string idService, string idAgence)
	{
		var request = RequestBuilder.Create()
			.SetUrl(this.GetBasePathController().Combine(nameof(GetCheckInfoDisabled)))
			.AddUrlParameters(nameof(idService), idService)
			.AddUrlParameters(nameof(idAgence), idAgence)
			;

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(request.Build());

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<InfoDisabledService>();
	}
	/// <summary>
	/// Sends PATCH with etat, idService and idAgence as URL parameters; etat.ToString() yields
	/// "True" or "False".
	/// </summary>
	public async Task ToggleEtat(bool etat, string idService, string idAgence)
	{
		var body = new JsonBody { Data = (etat, idService, idAgence) };

		var request = RequestBuilder.Create()
			.SetMethod(HttpMethod.Patch)
			.SetUrl(this.GetBasePathController().Combine(nameof(ToggleEtat)))
			.AddUrlParameters(nameof(etat), etat.ToString())
			.AddUrlParameters(nameof(idService), idService)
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
	/// Reads DravotraCommunsConfig.ServerBaseUri on every call and appends "Server" and "Service";
	/// new Uri throws if that value is not a valid absolute URI.
	/// </summary>
	private Uri GetBasePathController()
	{
		return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "Service");
	}
	#endregion Privates
}
