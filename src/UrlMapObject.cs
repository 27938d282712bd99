/// <summary>
/// Pairs a URL string with an integer count, both public fields.
/// </summary>
class UrlMapObject
{
    public int nCount = 0;
    public string url = string.Empty;
}
