/*
 * A client as edited and saved; the example sets only Libelle.
 */
namespace Dravotra.Communs.Models.Dto.Clients;

public class EditClientData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
}
