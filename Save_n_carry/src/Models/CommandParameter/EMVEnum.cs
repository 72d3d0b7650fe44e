// Written for this repo (the enum was missing): the command parameter of the EMV test buttons.
namespace Save_n_carry.Models.CommandParameter
{
    public enum EMVEnum
    {
        en_StartEMVTest,
        en_StopEMVTest
    }
}
