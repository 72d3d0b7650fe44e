namespace Plugin.Clocks
{
    /// <summary>
    /// Variablen für Summer Times 
    /// </summary>
    public class SummerTimes 
    {
        public SummerTimes() { }
        /// <summary>
        /// None is 0, which is also the default for an unset field of this type.
        /// </summary>
        public enum en_SummerTimes
        {
            None,
            Europe,
            USA,
            Australia
        }


    }


}
