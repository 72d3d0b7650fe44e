// Written for this repo (the class was missing): the clock types (Hybrid_ClockType) of an EA clock in the
// switching-clock role, numbered as the catalogue gives them (the [SC Week] entries 0, the [SC Astro] ones 1).
namespace Save_n_carry.Models.Project
{
    public static class SCTypes
    {
        public enum en_ClockTypes
        {
            /// <summary>
            /// Week time switch
            /// </summary>
            WZS,
            /// <summary>
            /// Astro time switch
            /// </summary>
            AZS,
            /// <summary>
            /// Year time switch
            /// </summary>
            YTS
        }
    }
}
