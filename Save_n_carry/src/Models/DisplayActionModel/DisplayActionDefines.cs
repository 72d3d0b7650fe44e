// Written for this repo (the class was missing): how a popup page was closed.
namespace Save_n_carry.Models.DisplayActionModel
{
    public static class DisplayActionDefines
    {
        public enum DisplayActionEnum
        {
            NOT_DEFINED,
            SAVE_CLICKED,
            CANCEL_CLICKED,
            BACK_CLICKED,
            OK
        }
    }
}
