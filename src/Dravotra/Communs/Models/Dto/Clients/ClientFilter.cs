/*
 * Filter for ReadClients, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.Clients;

public class ClientFilter
{
    public string? IdAgence { get; set; }
}
