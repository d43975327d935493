/*
 * A client as ReadClients returns it; unset strings start empty.
 */
namespace Dravotra.Communs.Models.Dto.Clients;

public class ClientReadData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
}
