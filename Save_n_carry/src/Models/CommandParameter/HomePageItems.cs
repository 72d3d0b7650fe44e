// Written for this repo (the enum was missing): the command parameter of the home page tiles.
namespace Save_n_carry.Models.CommandParameter
{
    public enum HomePageItems
    {
        Project,
        Remote
    }
}
