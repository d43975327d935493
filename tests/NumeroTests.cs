using Dravotra.Communs.Front.Services;
using Dravotra.Communs.Models.Dto.NumeroAffaires;
using Dravotra.Communs.Models.Dto.NumeroComptes;
using Dravotra.Utilisateurs.Models.Dto.Filters;

namespace Dravotra.Communs.Front.Tests;

[Collection("Server")]
public class NumeroTests(ServerFixture server)
{
    private readonly GestionNumeroCompteService _comptes = new();
    private readonly GestionNumeroAffaireService _affaires = new(server.HttpClient);

    [Fact]
    public async Task Compte_GetApiPanigationContainer_answers_the_agencys_page()
    {
        var page = await _comptes.GetApiPanigationContainer(new GestionNumeroCompteFilterData { IdAgence = "a1" });
        // Only nc1 is seeded for a1, and the writes below use a2, a3 and a6, so the total stays 1.
        Assert.Equal(1, page.TotalCount);
        Assert.Equal("411000", Assert.Single(page.Items).Libelle);
    }

    [Fact]
    public async Task Compte_GetServiceSelectDatasByAgence_lists_the_agencys_services()
    {
        var found = await _comptes.GetServiceSelectDatasByAgence("a1");
        // The select items carry each Service record's Id and Libelle in seed order; s5 and s7
        // belong to other agencies and are left out.
        Assert.Equal([("s1", "Travaux"), ("s2", "Etudes")], found.Select(s => (s.Value, s.Text)));
    }

    [Fact]
    public async Task Compte_GetTdbSelectDatasByAgence_lists_the_agencys_tableaux()
    {
        var found = await _comptes.GetTdbSelectDatasByAgence("a1");
        // t1 and t2 are the a1 tableaux; t3 and t4 belong to a3 and a4.
        Assert.Equal(["t1", "t2"], found.Select(s => s.Value));
    }

    [Fact]
    public async Task ReadNumeroComptes_answers_the_agencys_comptes_without_a_token_when_no_principal()
    {
        var found = await _comptes.ReadNumeroComptes(new NumeroDeCompteFilter { IdAgence = "a1" });
        Assert.Equal("nc1", Assert.Single(found).Id);
        // The fixture reads the token header as text, so an empty string means the request carried
        // none or an empty one.
        Assert.Equal("", server.LastRequest.Token);
    }

    [Fact]
    public async Task ReadNumeroComptes_takes_a_principal_only_when_its_first_role_is_token()
    {
        // Both principals below must be turned down before any request leaves, so the count must
        // not move.
        int before = server.RequestCount;
        var filter = new NumeroDeCompteFilter { IdAgence = "a1" };
        // The first role is admin, not token, so the call throws even though token is among the
        // roles.
        await Assert.ThrowsAsync<NotSupportedException>(() => _comptes.ReadNumeroComptes(filter, ServerFixture.Principal("admin", "token")));
        // A principal with no roles at all throws as well.
        await Assert.ThrowsAsync<NotSupportedException>(() => _comptes.ReadNumeroComptes(filter, ServerFixture.Principal()));
        Assert.Equal(before, server.RequestCount);

        // With token as its first role the principal is accepted, and its NameIdentifier,
        // jeton-42, is sent in the token header.
        Assert.Single(await _comptes.ReadNumeroComptes(filter, ServerFixture.Principal("token")));
        Assert.Equal("jeton-42", server.LastRequest.Token);
    }

    [Fact]
    public async Task GetNumeroCompteEditData_answers_the_compte()
    {
        Assert.Equal("411000", (await _comptes.GetNumeroCompteEditData("nc1")).Libelle);
    }

    [Fact]
    public async Task AddOrUpdateNumeroDeCompte_stores_the_compte()
    {
        await _comptes.AddOrUpdateNumeroDeCompte(new EditNumeroCompteData { Id = "nc8", Libelle = "512000", IdAgence = "a2" });
        Assert.Equal("512000", (await _comptes.GetNumeroCompteEditData("nc8")).Libelle);
    }

    [Fact]
    public async Task AddExternalNumeroDeCompte_stores_the_compte()
    {
        await _comptes.AddExternalNumeroDeCompte(new EditNumeroCompteData { Libelle = "401000", IdAgence = "a6" });
        Assert.Equal("401000", Assert.Single(await _comptes.ReadNumeroComptes(new NumeroDeCompteFilter { IdAgence = "a6" })).Libelle);
    }

    [Fact]
    public async Task DeleteNumeroCompte_removes_the_compte()
    {
        // nc3 is the only a3 compte, so an empty read shows that the delete took effect.
        await _comptes.DeleteNumeroCompte("nc3");
        Assert.Empty(await _comptes.ReadNumeroComptes(new NumeroDeCompteFilter { IdAgence = "a3" }));
    }

    [Fact]
    public async Task Affaire_GetApiPanigationContainer_answers_the_asked_page_and_the_total()
    {
        // Page 2 of size 1 over na1 and na2 skips one record and returns na2, with a total of 2.
        var page = await _affaires.GetApiPanigationContainer(new GestionNumeroAffaireFilterData { IdAgence = "a1", Page = 2, PageSize = 1 });
        Assert.Equal(2, page.TotalCount);
        Assert.Equal("na2", Assert.Single(page.Items).Id);
        await server.AssertRefused(() => _affaires.GetApiPanigationContainer(new GestionNumeroAffaireFilterData { IdAgence = "a1" }));
    }

    [Fact]
    public async Task Affaire_GetServiceSelectDatasByAgence_lists_the_agencys_services()
    {
        var found = await _affaires.GetServiceSelectDatasByAgence("a1");
        Assert.Equal([("s1", "Travaux"), ("s2", "Etudes")], found.Select(s => (s.Value, s.Text)));
        await server.AssertRefused(() => _affaires.GetServiceSelectDatasByAgence("a1"));
    }

    [Fact]
    public async Task Affaire_GetTdbSelectDatasByAgence_lists_the_agencys_tableaux()
    {
        var found = await _affaires.GetTdbSelectDatasByAgence("a1");
        Assert.Equal([("t1", "Chantiers"), ("t2", "Bureau")], found.Select(s => (s.Value, s.Text)));
        await server.AssertRefused(() => _affaires.GetTdbSelectDatasByAgence("a1"));
    }

    [Fact]
    public async Task ReadNumeroAffaires_answers_the_agencys_affaires()
    {
        var found = await _affaires.ReadNumeroAffaires(new NumeroAffaireFilter { IdAgence = "a1" });
        // na3 belongs to a3 and no test adds an a1 affaire, so exactly na1 and na2 come back, in
        // seed order.
        Assert.Equal(["na1", "na2"], found.Select(a => a.Id));
    }

    [Fact]
    public async Task GetNumeroAffaireEditData_answers_the_affaire()
    {
        var affaire = await _affaires.GetNumeroAffaireEditData("na1");
        Assert.Equal(("AFF-1", "t1"), (affaire.Libelle, affaire.IdTdb));
        await server.AssertRefused(() => _affaires.GetNumeroAffaireEditData("na1"));
    }

    [Fact]
    public async Task AddOrUpdateNumeroAffaire_stores_the_affaire_and_answers_success_only_when_the_server_takes_it()
    {
        var result = await _affaires.AddOrUpdateNumeroAffaire(new EditNumeroAffaireData { Id = "na8", Libelle = "AFF-8", IdAgence = "a2" });
        Assert.True(result.IsSuccess);
        Assert.Equal("AFF-8", (await _affaires.GetNumeroAffaireEditData("na8")).Libelle);
        // The refused save must throw NotCode200Exception rather than answer a result, and nothing
        // from it reaches the store.
        await server.AssertRefused(() => _affaires.AddOrUpdateNumeroAffaire(new EditNumeroAffaireData { Id = "na8", Libelle = "AFF-9" }));
    }

    [Fact]
    public async Task AddExternalNumeroAffaire_stores_the_affaire()
    {
        await _affaires.AddExternalNumeroAffaire(new EditNumeroAffaireData { Libelle = "EXT-1", IdAgence = "a6" });
        Assert.Equal("EXT-1", Assert.Single(await _affaires.ReadNumeroAffaires(new NumeroAffaireFilter { IdAgence = "a6" })).Libelle);
        // The second call is refused before it reaches the store, so a6 keeps only EXT-1.
        await server.AssertRefused(() => _affaires.AddExternalNumeroAffaire(new EditNumeroAffaireData { Libelle = "EXT-2", IdAgence = "a6" }));
    }

    [Fact]
    public async Task DeleteNumeroAffaire_removes_the_affaire()
    {
        await _affaires.DeleteNumeroAffaire("na3");
        Assert.Empty(await _affaires.ReadNumeroAffaires(new NumeroAffaireFilter { IdAgence = "a3" }));
        // The refused delete names na1, which the read tests need; the refusal keeps the request
        // from the store, so na1 survives.
        await server.AssertRefused(() => _affaires.DeleteNumeroAffaire("na1"));
    }
}
