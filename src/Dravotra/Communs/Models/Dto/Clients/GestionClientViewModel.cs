/*
 * One row of the paged client list; strings start empty.
 */
namespace Dravotra.Communs.Models.Dto.Clients;

public class GestionClientViewModel
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
}
