/*
 * A contract type as ReadTypeContrats returns it; strings start empty.
 */
namespace Dravotra.Communs.Models.Dto.TypeDeContrat;

public class TypeContratReadData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
}
