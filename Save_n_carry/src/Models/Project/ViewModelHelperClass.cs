/*
 * Bundles a user project with its connection targets, start-up flags and a time picker. Assigning
 * Project immediately derives ProjectUI from the project's clock type.
 */
using Save_n_carry.Models.BluetoothLE;
using Xamarin.Forms;
using static Save_n_carry.Models.Project.ClockTypeCheckerClass;

namespace Save_n_carry.Models.Project
{
    public class ViewModelHelperClass
    {
        private UserProject project;

        public ProjectUITyp ProjectUI { get; private set; }

        public UserProject Project 
        { 
            get
            {
                return project;
            }
            set
            {
                project = value;

                // ProjectUI is recomputed only here, so later changes inside the same project
                // object are not reflected until Project is assigned again. The field must be set
                // before the check because the check reads it, and a null value throws.
                ProjectUI = CheckProjectAndSetProjectUIType();
            }
        }

        public bool ShowChangeNameDialogAtStart { get; set; }

        public BLEDeviceStruct BLEDeviceToConnectTo { get; set; }
        public RemoteDeviceProjectClass RemoteDevice { get; set; }

        public bool ReadDevieAtStart { get; set; }

        public TimePicker TimePicker { get; set; } // TimePicker, dessen Zeit angezeigt bzw verändert wird

        /// <summary>
        /// Rollladensteuerung always gives the shutter UI. A Hybride_Uhr gives it only when
        /// CheckForHybridRC accepts the project. Schaltuhr and any other type keep the standard UI.
        /// </summary>
        private ProjectUITyp CheckProjectAndSetProjectUIType()
        {

            ProjectUITyp outProjectUI = ProjectUITyp.en_Standard;

            switch (project.ClockSettings.transferTechnology.OEM_ClockType)
            {
                case (Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Rollladensteuerung):
                    outProjectUI = ProjectUITyp.en_Shutter;
                    break;
                case (Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Hybride_Uhr):
                    if (ClockTypeCheckerClass.CheckForHybridRC(project))
                        outProjectUI = ProjectUITyp.en_Shutter;
                    break;
                case (Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Schaltuhr):
                    break;
            }

            return outProjectUI;
        }
    }
}
