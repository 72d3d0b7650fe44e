// Written for this repo (the enum was missing): the parts of a project transferred to or from a device,
// each with its own result (TransferResult).
namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public enum ProjectTransferEnum
    {
        en_SWTList,
        en_OperatingMode,
        en_AstroData,
        en_AstroBlocking,
        en_DisplayLight,
        en_ExtInput,
        en_ReturnImpuls,
        en_ShutterImpuls,
        en_RCOutputMode,
        en_Cycle1,
        en_Cycle2,
        en_Cycle3,
        en_Cycle4
    }
}
