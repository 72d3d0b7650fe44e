using System.ComponentModel;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
    }

    /// <summary>
    /// Result from the Transfering
    /// </summary>
    public class TransferResult
    {
        /// <summary>
        /// Did the transfer Succeded?
        /// </summary>
        public bool IsSuccessfull
        {
            // Defaults to false until set, so a TransferResult created without assigning this
            // reads as a failed transfer.
            get;
            set;
        }
        /// <summary>
        /// What was tranferred?
        /// </summary>
        public ProjectTransferEnum TransferItem
        {
            // Defaults to the zero value of ProjectTransferEnum when not assigned.
            get;
            set;
        }
    }
}
