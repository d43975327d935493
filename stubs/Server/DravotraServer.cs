/*
 * Stand-in for the Dravotra server, which can't be had here: an ASP.NET Core minimal API on the
 * loopback address that keeps its records in memory and answers every route that the front
 * library calls, from the records it was given (--data FILE) and those it has since stored.
 */
namespace Dravotra.Server.Stub;

public static class DravotraServer
{
    /// <summary>
    /// The server, ready to start. Arguments: --urls (default http://127.0.0.1:5080), and an
    /// optional --data FILE, a JSON object from collection name to list of records.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] is null)
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        var store = new RecordStore(builder.Configuration["data"]);
        var app = builder.Build();

        var server = app.MapGroup("/Server");
        server.MapPost("/EntrepriseExterne/ReadEntreprisesExternes", (HttpRequest c) => store.Read(c, "EntrepriseExterne"));
        server.MapPost("/Poste/ReadPostes", (HttpRequest c) => store.Read(c, "Poste"));
        server.MapPost("/TypeContrat/ReadTypeContrats", (HttpRequest c) => store.Read(c, "TypeContrat"));

        server.MapGet("/Commun/GetInfoTools", () => store.Project("InfoTool", r => true, "Tool", "IdAgence", "Url"));
        server.MapPost("/GestionInfoTool/GetApiPanigationContainer", (HttpRequest c) => store.Page(c, "InfoTool"));
        server.MapPost("/GestionInfoTool/ToggleEtat", (HttpRequest c) => store.Toggle(c, "InfoTool", "idInfoTool"));
        server.MapGet("/GestionInfoTool/GetLogoutUrls", () => store.Project("InfoTool", r => RecordStore.Text(r, "Etat") == "true", "Tool", "LogoutUrl"));
        server.MapPost("/GestionInfoTool/UpdateInfoTool", (HttpRequest c) => store.Save(c, "InfoTool"));

        server.MapPost("/User/ReadUsers", (HttpRequest c) => store.Read(c, "User"));
        server.MapPost("/User/UpdateUserRole", (HttpRequest c) => store.UpdateUser(c));
        server.MapPost("/User/UpdateUserPhoneNumber", (HttpRequest c) => store.UpdateUser(c));
        server.MapGet("/User/GetTableauDeBordByUser", (string userIdentifiant, string idAgence) =>
            store.Project("TableauDeBord", r => RecordStore.Text(r, "IdAgence") == idAgence
                && (RecordStore.Text(r, "IdManager") == userIdentifiant || RecordStore.Text(r, "IdReferent") == userIdentifiant),
                ("IdTdb", "Id"), ("Libelle", "Libelle")));

        server.MapPost("/GestionClient/AddOrUpdateClient", (HttpRequest c) => store.Save(c, "Client"));
        server.MapDelete("/GestionClient/DeleteClient", (HttpRequest c) => store.Delete(c, "Client", "idClient"));
        server.MapPost("/GestionClient/ReadClients", (HttpRequest c) => store.Read(c, "Client"));
        server.MapPost("/GestionClient/GetApiPanigationContainer", (HttpRequest c) => store.Page(c, "Client"));
        server.MapGet("/GestionClient/GetClient", (HttpRequest c) => store.Get(c, "Client", "idClient"));

        MapNumeros(server.MapGroup("/GestionNumeroCompte"), store, "NumeroCompte", "NumeroComptes", "NumeroCompteEditData", "NumeroDeCompte", "NumeroCompte", "idNumeroDeCompte");
        MapNumeros(server.MapGroup("/GestionNumeroAffaire"), store, "NumeroAffaire", "NumeroAffaires", "NumeroAffaireEditData", "NumeroAffaire", "NumeroAffaire", "idNumeroAffaire");

        server.MapPost("/Service/AddOrUpdateService", (HttpRequest c) => store.Save(c, "Service"));
        server.MapDelete("/Service/DeleteService", (HttpRequest c) => store.Delete(c, "Service", "idService"));
        server.MapGet("/Service/GetMontantDelegationInfo", (string tdbId) =>
            store.Project("TableauDeBord", r => RecordStore.Text(r, "Id") == tdbId, ("IdTdb", "Id"), ("MontantDelegation", "MontantDelegation")).OneOrNotFound($"tableau de bord {tdbId}"));
        server.MapGet("/Service/GetUserByAgence", (HttpRequest c) => store.Select(c, "User"));
        server.MapGet("/Service/GetUserByService", (HttpRequest c) => store.Select(c, "User"));
        server.MapPost("/Service/ReadServices", (HttpRequest c) => store.Read(c, "Service"));
        server.MapGet("/Service/GetCheckInfoDisabled", (string idService, string idAgence) => new
        {
            IdService = idService,
            NbTableauxDeBord = store.Count("TableauDeBord", r => RecordStore.Text(r, "IdService") == idService && RecordStore.Text(r, "IdAgence") == idAgence),
        });
        server.MapPatch("/Service/ToggleEtat", (HttpRequest c) => store.Toggle(c, "Service", "idService"));

        server.MapPost("/TableauDeBord/AddOrUpdateTableauDeBord", (HttpRequest c) => store.Save(c, "TableauDeBord"));
        server.MapDelete("/TableauDeBord/DeleteTableauDeBord", (HttpRequest c) => store.Delete(c, "TableauDeBord", "idTableauDeBord"));
        server.MapGet("/TableauDeBord/GetCheckToggleInfo", (string idTdb, string idAgence) => new
        {
            IdTdb = idTdb,
            NbNumerosAffaire = store.Count("NumeroAffaire", r => RecordStore.Text(r, "IdTdb") == idTdb && RecordStore.Text(r, "IdAgence") == idAgence),
        });
        server.MapGet("/TableauDeBord/GetManagerSelectDatasByService", (HttpRequest c) => store.Select(c, "User"));
        server.MapGet("/TableauDeBord/GetServiceSelectDatasByAgence", (HttpRequest c) => store.Select(c, "Service"));
        server.MapGet("/TableauDeBord/GetTdbReferentSelectDatasByService", (HttpRequest c) => store.Select(c, "User"));
        server.MapPost("/TableauDeBord/ReadTableauxDeBord", (HttpRequest c) => store.Read(c, "TableauDeBord"));
        server.MapPatch("/TableauDeBord/ToggleEtat", (HttpRequest c) => store.Toggle(c, "TableauDeBord", "idTdb"));
        return app;
    }

    /// <summary>
    /// The routes that the numéro de compte and numéro d'affaire controllers share, but for names.
    /// </summary>
    private static void MapNumeros(RouteGroupBuilder group, RecordStore store, string collection,
        string readName, string editDataName, string saveName, string deleteName, string idKey)
    {
        group.MapPost("/GetApiPanigationContainer", (HttpRequest c) => store.Page(c, collection));
        group.MapPost("/GetServiceSelectDatasByAgence", (HttpRequest c) => store.Select(c, "Service"));
        group.MapPost("/GetTdbSelectDatasByAgence", (HttpRequest c) => store.Select(c, "TableauDeBord"));
        group.MapPost($"/Read{readName}", (HttpRequest c) => store.Read(c, collection));
        group.MapGet($"/Get{editDataName}", (HttpRequest c) => store.Get(c, collection, idKey));
        group.MapPost($"/AddOrUpdate{saveName}", (HttpRequest c) => store.Save(c, collection));
        group.MapPost($"/AddExternal{saveName}", (HttpRequest c) => store.Save(c, collection, external: true));
        group.MapDelete($"/Delete{deleteName}", (HttpRequest c) => store.Delete(c, collection, idKey));
    }
}
