namespace Model
{
    /// <summary>
    /// The platform the game is published on, as the launcher's inspector sets it.
    /// </summary>
    public enum PlatFormType
    {
    }
}
