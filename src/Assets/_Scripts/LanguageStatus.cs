namespace Assets._Scripts
{
    /// <summary>
    /// The languages TestLanguageController cycles through, English lowest and Chinese highest.
    /// </summary>
    public enum LanguageStatus
    {
        English,
        French,
        Russian,
        German,
        Spanish,
        Italian,
        Chinese
    }
}
