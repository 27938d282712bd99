namespace Assets.sources.Game.Loading
{
    /// <summary>
    /// The loading texts of one language, by index.
    /// </summary>
    public interface iLanguage
    {
        string getText(int index);
    }
}
