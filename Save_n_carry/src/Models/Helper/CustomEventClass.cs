/*
 * Event argument types for CancelableTimer's elapsed events: one carries the BTRemoteDeviceClass
 * the timer holds, the other any object the timer was given.
 */
using System;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;

namespace Save_n_carry.Models.Helper
{
    public class CustomEventClass
    {
        public class CancelableTimer_RemoteEventArgs : EventArgs
        {
            public BTRemoteDeviceClass RemoteDevice { get; set; }
            public CancelableTimer_RemoteEventArgs(BTRemoteDeviceClass data)
            {
                RemoteDevice = data;
            }
        }

        public class CancelableTimer_ObjectEventArgs : EventArgs
        {
            public object args { get; set; }
            public CancelableTimer_ObjectEventArgs(object args)
            {
                this.args = args;
            }
        }
    }
}
