// Stand-in for the listener of Windows' device-change notifications, which can't be had here:
// it reads the devices file (see DeviceInterface) on the window's thread and raises RaiseDeviceEvent
// when an added device appears or goes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WirelessDevicePairingUtility
{
    public class DeviceListener
    {
        List<Common.VidPid> devices = new List<Common.VidPid>();
        Timer timer = new Timer();
        public event EventHandler<DeviceListenerEvent> RaiseDeviceEvent;

        public DeviceListener()
        {
            timer.Interval = 200;
            timer.Tick += (sender, e) => Check(true);
        }

        public void AddDevice(Common.VidPid vidpid)
        {
            devices.Add(vidpid);
        }

        public void Start(IntPtr handle)
        {
            Control.FromHandle(handle).HandleDestroyed += (sender, e) => timer.Dispose();
            Check(false);
            timer.Start();
        }

        //No window messages reach the stand-in
        public void Process(ref Message m)
        {
        }

        void Check(bool raise)
        {
            string[][] connected = DeviceInterface.ReadDevices();
            foreach (Common.VidPid vidpid in devices)
            {
                bool isconnected = DeviceInterface.FindDevice(connected, vidpid.Vid, vidpid.Pid) >= 0;
                if (isconnected != vidpid.Connected)
                {
                    vidpid.Connected = isconnected;
                    if (raise && RaiseDeviceEvent != null)
                        RaiseDeviceEvent(this, new DeviceListenerEvent(vidpid, isconnected));
                }
            }
        }
    }
}
