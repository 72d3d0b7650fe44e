// Written for this repo (the enum was missing): the command parameter of the cycle rows (cycle 1 to 4).
namespace Save_n_carry.Models.CommandParameter
{
    public enum CycleParamters
    {
        Cycle1,
        Cycle2,
        Cycle3,
        Cycle4
    }
}
