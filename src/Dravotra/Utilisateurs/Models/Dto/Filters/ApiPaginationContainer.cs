namespace Dravotra.Utilisateurs.Models.Dto.Filters;

/// <summary>
/// One page of items, with the count of all that match.
/// </summary>
public class ApiPaginationContainer<T>
{
    public List<T> Items { get; set; } = new();
    public int TotalCount { get; set; }
}
