using Dravotra.Communs.Front.Services;
using Dravotra.Communs.Models.Dto.EntreprisesExternes;
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Communs.Models.Dto.Poste;
using Dravotra.Communs.Models.Dto.TypeDeContrat;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.Communs.Front.Tests;

[Collection("Server")]
public class CommunAndToolTests(ServerFixture server)
{
    /// <summary>
    /// One service serves the whole class, built on the client that the fixture shares.
    /// </summary>
    private readonly CommunService _commun = new(server.HttpClient);

    [Fact]
    public async Task ReadEntreprisesExternes_answers_the_matching_ones()
    {
        var found = await _commun.ReadEntreprisesExternes(new EntrepriseExterneFilter { Libelle = "Elec" });
        Assert.Equal("ee2", Assert.Single(found).Id);
    }

    [Fact]
    public async Task ReadPostes_answers_all_for_an_empty_filter()
    {
        var found = await _commun.ReadPostes(new PosteFilter());
        // A filter with no values sets no criterion, so both Poste records come back, in the order
        // the seed lists them.
        Assert.Equal(["Comptable", "Chef"], found.Select(p => p.Libelle));
        await server.AssertRefused(() => _commun.ReadPostes(new PosteFilter()));
    }

    [Fact]
    public async Task ReadTypeContrats_answers_the_matching_ones()
    {
        var found = await _commun.ReadTypeContrats(new TypeContratFilter { Libelle = "CDD" });
        Assert.Equal("tc2", Assert.Single(found).Id);
    }

    [Fact]
    public async Task GetInfoTools_lists_each_agencys_tools_from_the_navigation_base()
    {
        var tools = await new ToolService(server.Navigation, server.HttpClient).GetInfoTools();
        // i2, the Utilisateurs tool of a1, is off in the seed yet still listed, so GetInfoTools
        // answers tools whatever their Etat.
        Assert.Contains(tools, t => t.Tool == EDravotraTool.Utilisateurs && t.IdAgence == "a1" && t.Url == "http://u/a1");
        // The path shows which route the service called, read from the last request the fixture
        // recorded.
        Assert.Equal("/Server/Commun/GetInfoTools", server.LastRequest.Path);
        await server.AssertRefused(() => new ToolService(server.Navigation, server.HttpClient).GetInfoTools());
    }

    [Fact]
    public async Task GetInfoTool_fetches_once_then_answers_from_the_cache_and_null_for_no_match()
    {
        var tools = new ToolService(server.Navigation, server.HttpClient);
        // The three lookups below may add only one request between them, the first fetch, whether
        // they hit or miss.
        int before = server.RequestCount;
        Assert.Equal("http://c/a1", (await tools.GetInfoTool(EDravotraTool.Communs, "a1"))?.Url);
        Assert.Equal("http://u/a1", (await tools.GetInfoTool(EDravotraTool.Utilisateurs, "a1"))?.Url);
        // a3 has only a Communs tool, so this lookup misses and answers null without another
        // request.
        Assert.Null(await tools.GetInfoTool(EDravotraTool.Utilisateurs, "a3"));
        Assert.Equal(before + 1, server.RequestCount);
    }

    [Fact]
    public async Task GetInfoTools_refreshes_the_cache_that_GetInfoTool_reads()
    {
        var tools = new ToolService(server.Navigation, server.HttpClient);
        Assert.Equal("http://c/a5", (await tools.GetInfoTool(EDravotraTool.Communs, "a5"))?.Url);
        await new GestionInfoToolService(server.Navigation, server.HttpClient).UpdateInfoTool(
            new GestionInfoToolData { Id = "i5", Libelle = "Communs", IdAgence = "a5", Etat = true, Url = "http://new/a5" });

        // The update has reached the server, yet the lookup still gives the old Url because it
        // reads the cache filled above.
        Assert.Equal("http://c/a5", (await tools.GetInfoTool(EDravotraTool.Communs, "a5"))?.Url);
        // GetInfoTools fetches again and refills that cache, so the next lookup sees the new Url.
        await tools.GetInfoTools();
        Assert.Equal("http://new/a5", (await tools.GetInfoTool(EDravotraTool.Communs, "a5"))?.Url);
    }

    [Fact]
    public async Task InfoTool_GetApiPanigationContainer_answers_the_asked_page_and_the_total()
    {
        var page = await new GestionInfoToolService(server.Navigation, server.HttpClient)
            .GetApiPanigationContainer(new GestionInfoToolFilterData { IdAgence = "a1", Page = 2, PageSize = 1 });
        // a1 has i1 and i2; page 2 of size 1 skips (2 - 1) * 1 = 1 record and takes one, so i2
        // comes back with a total of 2.
        Assert.Equal(2, page.TotalCount);
        Assert.Equal("i2", Assert.Single(page.Items).Id);
    }

    [Fact]
    public async Task InfoTool_ToggleEtat_sets_the_state_that_GetLogoutUrls_reads()
    {
        var infoTools = new GestionInfoToolService(server.Navigation, server.HttpClient);
        // i3 is off in the seed, so its LogoutUrl appears only once this toggle has turned it on.
        await infoTools.ToggleEtat(true, "i3", "a3");
        Assert.Contains(await infoTools.GetLogoutUrls(), t => t.LogoutUrl == "http://c3/out");
        await server.AssertRefused(() => infoTools.ToggleEtat(false, "i3", "a3"));
    }

    [Fact]
    public async Task GetLogoutUrls_lists_the_tools_that_are_on()
    {
        var urls = (await new GestionInfoToolService(server.Navigation, server.HttpClient).GetLogoutUrls()).ToList();
        Assert.Contains(urls, t => t.Tool == EDravotraTool.Communs && t.LogoutUrl == "http://c/out");
        // i2 is off in the seed and no test turns it on, so its LogoutUrl must be missing.
        Assert.DoesNotContain(urls, t => t.LogoutUrl == "http://u/out");
    }

    [Fact]
    public async Task UpdateInfoTool_stores_the_edited_record()
    {
        var infoTools = new GestionInfoToolService(server.Navigation, server.HttpClient);
        // i4 and agency a4 belong to this test alone, so the single item read back must be this
        // edit.
        await infoTools.UpdateInfoTool(new GestionInfoToolData { Id = "i4", Libelle = "Renamed", IdAgence = "a4", Etat = true, LogoutUrl = "http://c4/bye" });
        var page = await infoTools.GetApiPanigationContainer(new GestionInfoToolFilterData { IdAgence = "a4" });
        Assert.Equal("Renamed", Assert.Single(page.Items).Libelle);
        Assert.Contains(await infoTools.GetLogoutUrls(), t => t.LogoutUrl == "http://c4/bye");
        // The refusal stops the request before it reaches the store, so i4 keeps the Renamed
        // record.
        await server.AssertRefused(() => infoTools.UpdateInfoTool(new GestionInfoToolData { Id = "i4", Libelle = "Refused" }));
    }
}
