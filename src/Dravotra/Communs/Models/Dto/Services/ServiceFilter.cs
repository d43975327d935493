/*
 * Filter for ReadServices, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.Services;

public class ServiceFilter
{
    public string? IdAgence { get; set; }
}
