/*
 * Tests the user and client front services on the shared "Server" fixture: reading users and
 * clients by agency, changing a user's role and phone number, listing a user's tableaux, and
 * upserting, reading, paging and deleting clients. The tests also check how an optional principal
 * argument is handled. ReadClients forwards the principal's token in its request, while the other
 * client calls and the info-tool calls shown here throw NotSupportedException before any request
 * is sent. Writes go to agencies a2 and a3, apart from the a1 data that the read tests expect.
 */
using Dravotra.Communs.Front.Services;
using Dravotra.Communs.Models.Dto.Clients;
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Communs.Models.Dto.Users;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Roles;

namespace Dravotra.Communs.Front.Tests;

[Collection("Server")]
public class UserAndClientTests(ServerFixture server)
{
    private readonly GestionUserService _users = new(server.HttpClient);
    private readonly GestionClientService _clients = new(server.HttpClient);

    /// <summary>
    /// This concrete role supplies just the two names that UpdateUserRole sends, so the test knows
    /// exactly what should reach the user.
    /// </summary>
    private sealed class AdminRole : AbstractDravotraRole
    {
        public override string IdentityName => "Admin";
        public override string ResourceValueIdentity => "admin-a3";
    }

    [Fact]
    public async Task ReadUsers_answers_the_agencys_users()
    {
        var found = await _users.ReadUsers(new UserFilter { IdAgence = "a1" });
        Assert.Equal(["u1", "u2"], found.Select(u => u.Identifiant));
    }

    [Fact]
    public async Task UpdateUserRole_gives_the_user_the_roles_name_and_resource()
    {
        await _users.UpdateUserRole("u3", new AdminRole());
        var user = Assert.Single(await _users.ReadUsers(new UserFilter { IdAgence = "a3" }));
        // The test expects IdentityName to land in Fullname and ResourceValueIdentity in
        // ResourceValue.
        Assert.Equal(("Admin", "admin-a3"), (user.Fullname, user.ResourceValue));
        await server.AssertRefused(() => _users.UpdateUserRole("u3", new AdminRole()));
    }

    [Fact]
    public async Task UpdateUserPhoneNumber_sets_the_users_number()
    {
        // a3 holds a single user, so Assert.Single can pick out u3 after the update.
        await _users.UpdateUserPhoneNumber("u3", "0600000000", "a3");
        Assert.Equal("0600000000", Assert.Single(await _users.ReadUsers(new UserFilter { IdAgence = "a3" })).PhoneNumber);
        await server.AssertRefused(() => _users.UpdateUserPhoneNumber("u3", "0600000000", "a3"));
    }

    [Fact]
    public async Task GetTableauDeBordByUser_answers_those_the_user_manages_or_refers()
    {
        var found = await _users.GetTableauDeBordByUser("u2", "a1");
        // u2 is referent of t1 and both manager and referent of t2, and the entries come back in
        // the order t1 then t2.
        Assert.Equal(["t1", "t2"], found.Select(t => t.IdTdb));
        Assert.Equal("Chantiers", found.First().Libelle);
        await server.AssertRefused(() => _users.GetTableauDeBordByUser("u2", "a1"));
    }

    [Fact]
    public async Task AddOrUpdateClient_stores_the_client_under_the_agency()
    {
        // The agency is a separate argument, not part of EditClientData, and reading the client
        // back checks that it was stored as IdAgence.
        await _clients.AddOrUpdateClient(new EditClientData { Id = "c9", Libelle = "Gare" }, "a2");
        var client = await _clients.GetClient("c9", "a2");
        Assert.Equal(("Gare", "a2"), (client.Libelle, client.IdAgence));
        await server.AssertRefused(() => _clients.AddOrUpdateClient(new EditClientData { Id = "c9", Libelle = "Gare" }, "a2"));
    }

    [Fact]
    public async Task DeleteClient_removes_the_client()
    {
        await _clients.DeleteClient("c3", "a3");
        Assert.Empty(await _clients.ReadClients(new ClientFilter { IdAgence = "a3" }));
        await server.AssertRefused(() => _clients.DeleteClient("c1", "a1"));
    }

    [Fact]
    public async Task ReadClients_answers_the_agencys_clients_without_headers_when_no_principal()
    {
        var found = await _clients.ReadClients(new ClientFilter { IdAgence = "a1" });
        Assert.Equal(["c1", "c2"], found.Select(c => c.Id));
        // With no principal the request carries an empty token.
        Assert.Equal("", server.LastRequest.Token);
    }

    [Fact]
    public async Task Client_GetApiPanigationContainer_answers_the_asked_page_and_the_total()
    {
        // Page 1 with a size of 1 over a1's two clients gives TotalCount 2 and a single item, c1,
        // so the first page is numbered 1.
        var page = await _clients.GetApiPanigationContainer(new GestionClientFilterData { IdAgence = "a1", Page = 1, PageSize = 1 });
        Assert.Equal(2, page.TotalCount);
        Assert.Equal("c1", Assert.Single(page.Items).Id);
    }

    [Fact]
    public async Task GetClient_answers_the_client_of_the_agency()
    {
        var client = await _clients.GetClient("c2", "a1");
        Assert.Equal("Ecole", client.Libelle);
    }

    [Fact]
    public async Task A_principal_given_to_Read_sends_its_headers()
    {
        await _clients.ReadClients(new ClientFilter { IdAgence = "a1" }, ServerFixture.Principal("user"));
        // With the fixture's principal, the token "jeton-42" is expected in the request.
        Assert.Equal("jeton-42", server.LastRequest.Token);
    }

    [Fact]
    public async Task Client_and_info_tool_calls_refuse_a_principal_before_any_request()
    {
        var principal = ServerFixture.Principal("token");
        // The info-tool service is built here because it also needs the fixture's Navigation.
        var infoTools = new GestionInfoToolService(server.Navigation, server.HttpClient);
        int before = server.RequestCount;

        await Assert.ThrowsAsync<NotSupportedException>(() => _clients.AddOrUpdateClient(new EditClientData(), "a1", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => _clients.DeleteClient("c1", "a1", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => _clients.GetApiPanigationContainer(new GestionClientFilterData(), principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => _clients.GetClient("c1", "a1", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => infoTools.GetApiPanigationContainer(new GestionInfoToolFilterData(), principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => infoTools.ToggleEtat(true, "i1", "a1", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => infoTools.UpdateInfoTool(new GestionInfoToolData(), principal));
        // An unchanged counter shows that every call threw before sending anything.
        Assert.Equal(before, server.RequestCount);
    }
}
