/*
 * An external company as ReadEntreprisesExternes returns it; strings start empty.
 */
namespace Dravotra.Communs.Models.Dto.EntreprisesExternes;

public class EntrepriseExterneReadData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
}
