/*
 * Declares two CoreBLEDevice properties whose getters return null and whose setters store nothing,
 * so the type keeps no state.
 */
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;

namespace Save_n_carry.Models.BaseClasses.CoreDevices
{
    public class DFUDevice
    {

        public CoreBLEDevice CoreBLEDevice
        {
            get { return null; }
            set { }
        }

        public CoreBLEDevice CoreBLEDevice1
        {
            get { return null; }
            set { }
        }
    }
}
