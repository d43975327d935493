/*
 * Stand-in for BlazorParameter.Commons.Interfaces.CRUDResult (the package is not served): the
 * outcome of a create, update or delete.
 */
namespace BlazorParameter.Commons.Interfaces;

public class CRUDResult
{
    public bool IsSuccess { get; private init; }

    public static CRUDResult Success() => new() { IsSuccess = true };
}
