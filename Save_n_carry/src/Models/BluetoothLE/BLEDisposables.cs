// Written for this repo (the class was missing): the subscriptions of one BLE scan, disposed together.
using System;
using System.Reactive.Disposables;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// Once disposed, items added later are disposed at once; CoreBLE then makes a new set.
    /// </summary>
    public class BLEDisposables : IDisposable
    {
        readonly CompositeDisposable Items = new CompositeDisposable();

        public bool IsDisposed => Items.IsDisposed;

        public void AddDisposableItem(IDisposable item)
        {
            Items.Add(item);
        }

        public void Dispose()
        {
            Items.Dispose();
        }
    }
}
