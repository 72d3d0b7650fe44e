// Written for this repo (the enum was missing): the command parameter of the project menu rows.
namespace Save_n_carry.Models.CommandParameter
{
    public enum ProjectMenuItems
    {
        New,
        Open,
        Read,
        Delete,
        Share,
        PDF
    }
}
