/*
 * Filter for ReadUsers, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.Users;

public class UserFilter
{
    public string? IdAgence { get; set; }
}
