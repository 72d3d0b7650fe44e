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
            Australia,
            // Further rules the app names; their values follow on from Australia.
            England,
            // Other names the app uses for the rules above.
            Ohne = None,
            ohne = None,
            Europa = Europe,
            Mitteleuropa = Europe,
            Australien = Australia
        }


    }


}
