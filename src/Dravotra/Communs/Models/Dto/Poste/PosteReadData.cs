/*
 * A job position as ReadPostes returns it; strings start empty.
 */
namespace Dravotra.Communs.Models.Dto.Poste;

public class PosteReadData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
}
