// Written for this repo (the enum was missing): the command parameter of the climate page's temperature / humidity switch.
namespace Save_n_carry.Models.CommandParameter
{
    public enum ClimateSWTSwitcherCommands
    {
        en_Temperatur,
        en_Humidity
    }
}
