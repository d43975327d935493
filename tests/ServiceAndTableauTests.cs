/*
 * Exercises the service and tableau-de-bord front clients against the shared server fixture of the
 * "Server" collection. Most tests call one client method, read the result back through a Read
 * method or check the returned values, and then pass a repeat call to the fixture's AssertRefused.
 * Tests that change data each use ids that no other test here touches (s5/a5, s6/a6, s7/a7, t3/a3,
 * t4/a4, a8), because the fixture's data is shared by every test in the collection. The last test
 * compares the fixture's request counter before and after its calls, which shows that blank agency
 * ids are rejected before any HTTP request.
 */
using Dravotra.Communs.Front.Services;
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Communs.Models.Dto.TableauxDeBord;

namespace Dravotra.Communs.Front.Tests;

[Collection("Server")]
public class ServiceAndTableauTests(ServerFixture server)
{
    /// <summary>
    /// Both clients use the fixture's HttpClient, so their requests show up in the fixture's
    /// LastRequest and RequestCount.
    /// </summary>
    private readonly GestionServiceService _services = new(server.HttpClient);
    private readonly GestionTableauDeBordService _tableaux = new(server.HttpClient);

    [Fact]
    public async Task AddOrUpdateService_stores_the_service()
    {
        // The service is upserted with an explicit Id, and reading agency a6 must then yield
        // exactly this one service.
        await _services.AddOrUpdateService(new ServiceFormData { Id = "s6", Libelle = "Neuf", IdAgence = "a6", Etat = true });
        Assert.Equal("Neuf", Assert.Single(await _services.ReadServices(new ServiceFilter { IdAgence = "a6" })).Libelle);
        // This upsert reuses the Id s6 without an IdAgence, and the test only expects the fixture
        // to report it as refused.
        await server.AssertRefused(() => _services.AddOrUpdateService(new ServiceFormData { Id = "s6", Libelle = "Refusé" }));
    }

    [Fact]
    public async Task DeleteService_removes_the_service()
    {
        await _services.DeleteService("s7");
        Assert.Empty(await _services.ReadServices(new ServiceFilter { IdAgence = "a7" }));
        // The refused delete targets s1, which ReadServices_answers_the_agencys_services still
        // expects to find in agency a1.
        await server.AssertRefused(() => _services.DeleteService("s1"));
    }

    [Fact]
    public async Task GetMontantDelegationInfo_answers_the_tableaus_amount()
    {
        var info = await _services.GetMontantDelegationInfo("t1");
        // A tuple comparison checks both fields in one assertion, and 1500m is the amount the
        // fixture holds for t1.
        Assert.Equal(("t1", 1500m), (info.IdTdb, info.MontantDelegation));
        await server.AssertRefused(() => _services.GetMontantDelegationInfo("t1"));
    }

    [Fact]
    public async Task GetUserByAgence_lists_the_agencys_users()
    {
        var found = await _services.GetUserByAgence("a1");
        // Users come back as select items, where Value holds the identifier and Text the display
        // name, in the order u1 then u2.
        Assert.Equal([("u1", "Alice"), ("u2", "Bruno")], found.Select(u => (u.Value, u.Text)));
        await server.AssertRefused(() => _services.GetUserByAgence("a1"));
    }

    [Fact]
    public async Task GetUserByService_lists_the_services_users()
    {
        Assert.Equal("u2", Assert.Single(await _services.GetUserByService("s2", "a1")).Value);
        await server.AssertRefused(() => _services.GetUserByService("s2", "a1"));
    }

    [Fact]
    public async Task ReadServices_answers_the_agencys_services()
    {
        var found = await _services.ReadServices(new ServiceFilter { IdAgence = "a1" });
        // This test is read-only and has no refusal check.
        Assert.Equal(["s1", "s2"], found.Select(s => s.Id));
    }

    [Fact]
    public async Task GetCheckInfoDisabled_counts_the_tableaux_that_use_the_service()
    {
        var info = await _services.GetCheckInfoDisabled("s1", "a1");
        // NbTableauxDeBord is the number of tableaux that use service s1, here 1.
        Assert.Equal(("s1", 1), (info.IdService, info.NbTableauxDeBord));
        await server.AssertRefused(() => _services.GetCheckInfoDisabled("s1", "a1"));
    }

    [Fact]
    public async Task Service_ToggleEtat_sets_the_state()
    {
        await _services.ToggleEtat(false, "s5", "a5");
        Assert.False(Assert.Single(await _services.ReadServices(new ServiceFilter { IdAgence = "a5" })).Etat);
        await server.AssertRefused(() => _services.ToggleEtat(true, "s5", "a5"));
    }

    [Fact]
    public async Task AddOrUpdateTableauDeBord_stores_the_tableau()
    {
        // No Id is given, so the assertion that Id is not empty below shows that the server
        // assigned one.
        await _tableaux.AddOrUpdateTableauDeBord(new TableauDeBordFormData { Libelle = "Neuf", IdAgence = "a8", MontantDelegation = 12.5m });
        var tableau = Assert.Single(await _tableaux.ReadTableauxDeBord(new TableauDeBordFilter { IdAgence = "a8" }));
        Assert.Equal(("Neuf", 12.5m), (tableau.Libelle, tableau.MontantDelegation));
        Assert.NotEmpty(tableau.Id);
        await server.AssertRefused(() => _tableaux.AddOrUpdateTableauDeBord(new TableauDeBordFormData { Libelle = "Refusé", IdAgence = "a8" }));
    }

    [Fact]
    public async Task DeleteTableauDeBord_removes_the_tableau()
    {
        await _tableaux.DeleteTableauDeBord("t4");
        Assert.Empty(await _tableaux.ReadTableauxDeBord(new TableauDeBordFilter { IdAgence = "a4" }));
        await server.AssertRefused(() => _tableaux.DeleteTableauDeBord("t1"));
    }

    [Fact]
    public async Task GetCheckToggleInfo_counts_the_affaires_that_use_the_tableau()
    {
        var info = await _tableaux.GetCheckToggleInfo("t1", "a1");
        // NbNumerosAffaire counts the affaires linked to t1, here 2.
        Assert.Equal(("t1", 2), (info.IdTdb, info.NbNumerosAffaire));
        await server.AssertRefused(() => _tableaux.GetCheckToggleInfo("t1", "a1"));
    }

    [Fact]
    public async Task GetManagerSelectDatasByService_lists_the_services_users_and_sends_an_empty_tdbId()
    {
        var found = await _tableaux.GetManagerSelectDatasByService("s1", "a1");
        Assert.Equal("Alice", Assert.Single(found).Text);
        // The request has no tableau argument, but its query string must still carry a tdbId
        // parameter, even if that parameter is empty.
        Assert.Contains("tdbId=", server.LastRequest.Query);
        await server.AssertRefused(() => _tableaux.GetManagerSelectDatasByService("s1", "a1"));
    }

    [Fact]
    public async Task Tableau_GetServiceSelectDatasByAgence_lists_the_agencys_services()
    {
        var found = await _tableaux.GetServiceSelectDatasByAgence("a1");
        Assert.Equal([("s1", "Travaux"), ("s2", "Etudes")], found.Select(s => (s.Value, s.Text)));
        await server.AssertRefused(() => _tableaux.GetServiceSelectDatasByAgence("a1"));
    }

    [Fact]
    public async Task GetTdbReferentSelectDatasByService_lists_the_services_users()
    {
        var found = await _tableaux.GetTdbReferentSelectDatasByService("s2", "t2", "a1");
        Assert.Equal("u2", Assert.Single(found).Value);
        await server.AssertRefused(() => _tableaux.GetTdbReferentSelectDatasByService("s2", "t2", "a1"));
    }

    [Fact]
    public async Task ReadTableauxDeBord_answers_the_agencys_tableaux()
    {
        var found = await _tableaux.ReadTableauxDeBord(new TableauDeBordFilter { IdAgence = "a1" });
        // t2 has u2 as both manager and referent, so one user can hold both roles.
        Assert.Equal([("t1", "u1", "u2"), ("t2", "u2", "u2")], found.Select(t => (t.Id, t.IdManager, t.IdReferent)));
    }

    [Fact]
    public async Task Tableau_ToggleEtat_sets_the_state()
    {
        await _tableaux.ToggleEtat(false, "t3", "a3");
        Assert.False(Assert.Single(await _tableaux.ReadTableauxDeBord(new TableauDeBordFilter { IdAgence = "a3" })).Etat);
        await server.AssertRefused(() => _tableaux.ToggleEtat(true, "t3", "a3"));
    }

    [Fact]
    public async Task A_blank_agenceId_is_refused_before_any_request()
    {
        // The counter is read first, so the final equality proves that none of the four calls
        // reached the server.
        int before = server.RequestCount;
        // The agency id is omitted here, so its default is used and must be rejected; the calls
        // that follow show that whitespace and the empty string are rejected the same way.
        await Assert.ThrowsAsync<ArgumentNullException>(() => _services.GetUserByService("s1"));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _tableaux.GetManagerSelectDatasByService("s1", " "));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _tableaux.GetServiceSelectDatasByAgence(""));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _tableaux.GetTdbReferentSelectDatasByService("s1"));
        Assert.Equal(before, server.RequestCount);
    }
}
