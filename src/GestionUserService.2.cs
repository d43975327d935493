/*
 * Client for the server's Server/User controller, covering user listing, role and phone-number
 * updates, and fetching the dashboards linked to a user within an agency. The update methods copy
 * their arguments into the nested DTOs declared at the bottom of the class and post them as JSON.
 * Every method other than ReadUsers adds headers generated from the ClaimsPrincipal when one is
 * given. A non-success status throws NotCode200Exception carrying the response text.
 */
using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using Dravotra.Communs.Models.Dto.Users;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Roles;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using System.Net.Http;
using System.Security.Claims;

namespace Dravotra.Communs.Front.Services;

public class GestionUserService : ReadService, IUserService
{
	public Task<List<UserReadData>> ReadUsers(UserFilter filter, ClaimsPrincipal? claimsPrincipal = null)
	{
		var uri = this.GetBasePathController().Combine(nameof(ReadUsers));
		return Read<UserReadData>(filter, uri, claimsPrincipal);
	}

	/// <summary>
	/// Maps the role into UpdateRoleData: IdentityName becomes Fullname and ResourceValueIdentity
	/// becomes ResourceValue; a null role throws before any request is built.
	/// </summary>
	public async Task UpdateUserRole(string identifiant, AbstractDravotraRole role, ClaimsPrincipal? claimsPrincipal = null)
	{
		var data = new UpdateRoleData
		{
			UserIdentifiant = identifiant,
			Fullname = role.IdentityName,
			ResourceValue = role.ResourceValueIdentity
		};

		var url = this.GetBasePathController().Combine(nameof(UpdateUserRole));
		var body = new JsonBody { Data = data };

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetMethod(HttpMethod.Post)
			.SetBody(body);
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
	}

	/// <summary>
	/// Copies the three values into UpdatePhoneNumberData and posts it as JSON.
	/// </summary>
	public async Task UpdateUserPhoneNumber(string identifiant, string phoneNumber, string agenceId, ClaimsPrincipal? claimsPrincipal = null)
	{
		var data = new UpdatePhoneNumberData
		{
			UserIdentifiant = identifiant,
			PhoneNumber = phoneNumber,
			AgenceId = agenceId
		};

		var url = this.GetBasePathController().Combine(nameof(UpdateUserPhoneNumber));
		var body = new JsonBody { Data = data };

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetMethod(HttpMethod.Post)
			.SetBody(body);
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
	}

	public async Task<IEnumerable<TableauDeBordUserData>> GetTableauDeBordByUser(string userIdentifiant, string idAgence, ClaimsPrincipal? claimsPrincipal = null)
	{
		var url = this.GetBasePathController().Combine(nameof(GetTableauDeBordByUser));

		// Both values go out as URL parameters named userIdentifiant and idAgence.
		var urlParameters = new Dictionary<string, object?>() { { nameof(userIdentifiant), userIdentifiant }, { nameof(idAgence), idAgence } };

		var request = RequestBuilder.Create()
			.SetUrl(url)
			.SetMethod(HttpMethod.Get)
			.SetUrlParameters(urlParameters);
		if (claimsPrincipal is not null)
		{
			request.SetHeaders(claimsPrincipal.GenerateHeaders());
		}
		// The message is built only after the headers are set, so it carries them; headers added
		// after Build would not be in this message.
		var message = await request.Build();

		HttpClient client = new();
		HttpResponseMessage responseMessage = await client.SendAsync(message);

		if (!responseMessage.IsSuccessStatusCode)
		{
			throw new NotCode200Exception(await responseMessage.ReadContentAsString());
		}

		return await responseMessage.ReadJsonContent<IEnumerable<TableauDeBordUserData>>();
	}

	#region Privates

	/// <summary>
	/// Reads ServerBaseUri on every call and appends "Server" and "User".
	/// </summary>
	private Uri GetBasePathController()
	{
		return new Uri(DravotraCommunsConfig.ServerBaseUri).Combine("Server", "User");
	}

	#endregion Privates

	#region Classes

	/// <summary>
	/// JSON body posted by UpdateUserRole; the property names become the JSON keys the server
	/// reads.
	/// </summary>
	public class UpdateRoleData
	{
		public string UserIdentifiant { get; set; }
		public string Fullname { get; set; }
		public string ResourceValue { get; set; }
	}

	/// <summary>
	/// JSON body posted by UpdateUserPhoneNumber; PhoneNumber is nullable here although the
	/// method's parameter is not.
	/// </summary>
	public class UpdatePhoneNumberData
	{
		public string UserIdentifiant { get; set; }
		public string? PhoneNumber { get; set; }
		public string AgenceId { get; set; }
    }

	#endregion Classes
}
