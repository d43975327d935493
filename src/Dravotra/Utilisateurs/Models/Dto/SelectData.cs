namespace Dravotra.Utilisateurs.Models.Dto;

/// <summary>
/// One choice of a select list.
/// </summary>
public class SelectData<T>
{
    public T Value { get; set; } = default!;
    public string Text { get; set; } = "";
}
