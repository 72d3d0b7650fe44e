// Written for this repo (the layout was missing): the vertical stack of an entry page (PinEntryPage,
// DeviceNameEntryPage) holding the headline, the entry and the Cancel/Save buttons, laid out over the
// on-screen keyboard's space by the platform.
using Xamarin.Forms;

namespace Save_n_carry.Models.CustomElements
{
    public class KeyboardView : StackLayout
    {
    }
}
