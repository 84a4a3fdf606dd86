/*
 * Creates one AndroidBluetooth at construction and exposes it only as BluetoothContent through
 * GetCommand.
 */
using UnityEngine;

namespace ZenroRix
{
    public class BluetoothManager
    {
        private BluetoothContent m_androidBT;

        public BluetoothManager()
        {
            m_androidBT = new AndroidBluetooth();
        }

        public BluetoothContent GetCommand
        {
            get
            {
                return m_androidBT;
            }
        }
    }
}
