// Written for this repo (the class was missing): of the remote settings' view model only its static event is
// used; the project page of a remote device (ProjectViewModel) lets go of the device's events when it is raised.
using System;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public class BTRemoteSettingsViewModel
    {
        /// <summary>
        /// Raised when a firmware update of the connected remote device starts.
        /// </summary>
        public static event EventHandler DFUUpdateChanged;
    }
}
