namespace Model
{
    /// <summary>
    /// The game's language, as the launcher's inspector sets it.
    /// </summary>
    public enum LanguageType
    {
    }
}
