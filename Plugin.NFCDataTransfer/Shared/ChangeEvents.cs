// Written for this repo in place of the maker's NFC transfer library (not in the repo).
using System;
using Plugin.NFCDataTransfer.Shared.ChangeEventEnums;

namespace Plugin.NFCDataTransfer.Shared
{
    public static class NFCDefines
    {
        /// <summary>
        /// Where the library raises the events of the running transfer; the app sets it before it starts one.
        /// </summary>
        public static ChangeEvents changeEvents { get; set; } = new ChangeEvents();
    }

    /// <summary>
    /// The events of a transfer. Each event's sender carries the new value.
    /// </summary>
    public class ChangeEvents
    {
        /// <summary>
        /// Sender: the PasswordID of the clock whose password the tag accepted, -1 if it accepted none.
        /// </summary>
        public event EventHandler NFCClockChanged;
        /// <summary>
        /// Sender: a <see cref="ConnectionEnum"/>.
        /// </summary>
        public event EventHandler NFCConnectionChanged;
        /// <summary>
        /// Sender: a <see cref="NFCData.TouchStruct"/>. Raised by a platform overlay that covers the app during a
        /// transfer; the reader path has none, so it is not raised here.
        /// </summary>
        public event EventHandler TouchedPositionEvent;
        /// <summary>
        /// Raised by a platform overlay on its back button; the reader path has none, so it is not raised here.
        /// </summary>
        public event EventHandler BackButtonPressedEvent;
        /// <summary>
        /// Sender: a <see cref="PinCodeEnum"/>. The reader path reports no PIN state, so it is not raised here.
        /// </summary>
        public event EventHandler NFCPinCodeChanged;
        /// <summary>
        /// Sender: a <see cref="TransferResult"/>.
        /// </summary>
        public event EventHandler NFCResultChanged;
        /// <summary>
        /// Sender: true. Raised once at the end of a transfer, after NFCResultChanged.
        /// </summary>
        public event EventHandler NFCTaskCompletedChanged;
        /// <summary>
        /// Sender: an <see cref="en_ErrorCode"/>.
        /// </summary>
        public event EventHandler ErrorCodesChanged;

        private bool _CancelNFCTransfer;
        /// <summary>
        /// Setting it true ends the running transfer.
        /// </summary>
        public bool CancelNFCTransfer
        {
            get => _CancelNFCTransfer;
            set
            {
                _CancelNFCTransfer = value;
                if (value)
                    CrossNFCDataTransfer.Current.StopTransfer();
            }
        }

        public PinCodeEnum NFCPinCode { get; } = PinCodeEnum.NotWritten;

        private TransferResult _NFCResult = TransferResult.NotStarted;
        public TransferResult NFCResult
        {
            get => _NFCResult;
            internal set
            {
                _NFCResult = value;
                NFCResultChanged?.Invoke(value, EventArgs.Empty);
            }
        }

        internal void RaiseNFCClockChanged(int PasswordID) => NFCClockChanged?.Invoke(PasswordID, EventArgs.Empty);

        internal void RaiseNFCConnectionChanged(ConnectionEnum Connection) => NFCConnectionChanged?.Invoke(Connection, EventArgs.Empty);

        internal void RaiseNFCTaskCompleted() => NFCTaskCompletedChanged?.Invoke(true, EventArgs.Empty);

        internal void RaiseErrorCode(en_ErrorCode Code) => ErrorCodesChanged?.Invoke(Code, EventArgs.Empty);
    }
}
