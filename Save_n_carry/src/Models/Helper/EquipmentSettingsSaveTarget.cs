// Written for this repo (the enum was missing): the accessory setting a slider value is saved to.
namespace Save_n_carry.Models.Helper
{
    public enum EquipmentSettingsSaveTarget
    {
        en_Undefined,
        en_Sunprotection,
        en_DuskFunction
    }
}
