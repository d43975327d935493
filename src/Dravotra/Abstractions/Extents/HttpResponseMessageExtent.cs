namespace Dravotra.Abstractions.Extents;

public static class HttpResponseMessageExtent
{
    public static Task<string> ReadContentAsString(this HttpResponseMessage response)
    {
        return response.Content.ReadAsStringAsync();
    }
}
