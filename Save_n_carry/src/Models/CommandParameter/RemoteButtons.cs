// Written for this repo (the enum was missing): the command parameter of the remote control buttons.
namespace Save_n_carry.Models.CommandParameter
{
    public enum RemoteButtons
    {
        Button_Headline,
        Button_Up,
        Button_Down,
        Button_Ch1,
        Button_Ch2
    }
}
