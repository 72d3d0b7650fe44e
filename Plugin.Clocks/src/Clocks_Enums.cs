namespace Plugin.Clocks
{
    /// <summary>
    /// Channel letters A to D are numbered 0 to 3, so a model's Channels count can be at most 4 if
    /// every channel needs a value here.
    /// </summary>
    public enum Channels
    {
        en_Channel_A,
        en_Channel_B,
        en_Channel_C,
        en_Channel_D,
        // Other names the app uses for the channels above.
        A = en_Channel_A,
        B = en_Channel_B,
        C = en_Channel_C,
        D = en_Channel_D
    }


    public enum Available_Functions
    {
        en_Standard,
        en_Astro,
        // Further functions the app names; their values follow on from en_Astro.
        Offset,
        // Other names the app uses for the functions above.
        Standard = en_Standard,
        Normal = en_Standard,
        Astro = en_Astro,
        Automatik = en_Astro
    }
}
