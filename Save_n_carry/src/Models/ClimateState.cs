// Written for this repo (the class was missing): the states a thermostat or hygrostat sends in its
// advertising (AdvertisingDecoderClass casts the state byte). The device values are not known here: the
// states are numbered in order.
namespace Save_n_carry.Models
{
    public static class ClimateState
    {
        public enum TS_States
        {
            en_BuildingProtection,
            en_Boost,
            en_Error,
            en_ProgramMode_1,
            en_ProgramMode_2,
            en_Individual
        }

        public enum RH_States
        {
            en_Error
        }
    }
}
