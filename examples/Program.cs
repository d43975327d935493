/*
 * Does the host's part for the library and calls a few of its services: sets the server base,
 * gives the services an HttpClient and a NavigationManager based on the same address, as a Blazor
 * host would, and prints what comes back. Usage: dotnet run [SERVER_BASE]
 */
using Dravotra.Communs.Front;
using Dravotra.Communs.Front.Services;
using Dravotra.Communs.Models.Dto.Clients;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Entities;
using Microsoft.AspNetCore.Components;

string server = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
DravotraCommunsConfig.ServerBaseUri = server;
var httpClient = new HttpClient();
var navigationManager = new HostNavigationManager(server);

var clients = new GestionClientService(httpClient);
await clients.AddOrUpdateClient(new EditClientData { Libelle = "Ecole Jules Ferry" }, "a2");
foreach (var client in await clients.ReadClients(new ClientFilter { IdAgence = "a2" }))
    Console.WriteLine($"Client {client.Id}: {client.Libelle}, agence {client.IdAgence}");

var infoTools = await new GestionInfoToolService(navigationManager, httpClient)
    .GetApiPanigationContainer(new GestionInfoToolFilterData { IdAgence = "a1", Page = 1, PageSize = 1 });
Console.WriteLine($"Info tools of a1, page 1 of {infoTools.TotalCount}: {string.Join(", ", infoTools.Items.Select(t => $"{t.Libelle} ({t.Url})"))}");

foreach (var service in await new GestionTableauDeBordService(httpClient).GetServiceSelectDatasByAgence("a1"))
    Console.WriteLine($"Service of a1: {service.Value} = {service.Text}");

var tool = await new ToolService(navigationManager, httpClient).GetInfoTool(EDravotraTool.Communs, "a2");
Console.WriteLine($"Communs tool of a2: {tool?.Url}");

/// <summary>The host's NavigationManager, based on the app's address.</summary>
class HostNavigationManager : NavigationManager
{
    public HostNavigationManager(string baseUri) => Initialize(baseUri, baseUri);
}
