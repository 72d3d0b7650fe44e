// Written for this repo (the enum was missing): the command parameter of the cancel / save / close buttons.
namespace Save_n_carry.Models.CommandParameter
{
    public enum BTConfigurationButtons
    {
        Cancel,
        Save,
        Close
    }
}
