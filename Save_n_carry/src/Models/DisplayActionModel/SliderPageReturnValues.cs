// Written for this repo (the enum was missing): what the slider page's ValueChanged hands back (the value
// as text, the value as number, or nothing because the page was cancelled).
namespace Save_n_carry.Models.DisplayActionModel
{
    public enum SliderPageReturnValues
    {
        en_String,
        en_Double,
        en_Canceled
    }
}
