namespace Plugin.Clocks
{
  public class SchaltfunktionClass
  {
    public SchaltfunktionClass()
    {

    }

    public enum en_UsedSchaltfunktion
    {
        Ein,
        Aus,
        Impuls,
        ExtraEin,
        ExtraAus,
        AstroEin,
        AstroAus,
        NachtEin,
        NachtAus,
        Aktivierung,
        Zyklus0,
        Zyklus1,
        Zyklus2,
        Zyklus3,
        Auf,
        Ab,
        Default,
        AstroImpuls_SunRise,
        AstroImpuls_SunSet,
        /// <summary>
        /// Fixed at 255 so it stays outside the 0–18 range of the values above. Adding values
        /// before it does not move it.
        /// </summary>
        Deactivated = 255
    }
  }

}
