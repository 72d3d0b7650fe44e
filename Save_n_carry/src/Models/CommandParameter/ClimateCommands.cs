// Written for this repo (the enum was missing): which of a day's four climate switching times a tap chose.
namespace Save_n_carry.Models.CommandParameter
{
    public enum ClimateCommands
    {
        en_OnMorning,
        en_OffMorning,
        en_OnEvening,
        en_OffEvening
    }
}
