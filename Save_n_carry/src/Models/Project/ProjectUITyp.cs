// Written for this repo (the enum was missing): the layout of a project page, chosen by
// ViewModelHelperClass from the project's clock.
namespace Save_n_carry.Models.Project
{
    public enum ProjectUITyp
    {
        en_Standard,
        en_Shutter
    }
}
