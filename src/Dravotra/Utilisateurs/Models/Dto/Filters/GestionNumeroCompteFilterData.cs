namespace Dravotra.Utilisateurs.Models.Dto.Filters;

/// <summary>
/// A paged filter: Page counts from 1.
/// </summary>
public class GestionNumeroCompteFilterData
{
    public string? IdAgence { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 10;
}
