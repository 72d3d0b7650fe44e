/*
 * Result of the transfer selection page: whether Save was confirmed and which check items were
 * chosen.
 */
using System.Collections.Generic;

namespace Save_n_carry.Models.DisplayActionModel
{
    public class TransferSeletionHelperClass
    {
        public bool OkClicked { get; set; } = false;

        public List<CheckItem> TransferItems { get; set; } = new List<CheckItem>();
    }
}
