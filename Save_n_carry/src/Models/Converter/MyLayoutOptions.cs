// Written for this repo (the enum was missing): the alignment of a settings row's value
// (RemoteSettings.ItemValue_Alignment), turned into LayoutOptions by StringToLayoutOptionConverter.
namespace Save_n_carry.Models.Converter
{
    public enum MyLayoutOptions
    {
        en_StartAndExpand
    }
}
