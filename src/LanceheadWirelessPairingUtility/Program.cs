/*
 * Runs a page loop that shares one DeviceInterface. Each pass builds the form named by
 * Common.NextPage and runs it with Application.Run, and the loop ends only when NextPage is Close.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WirelessDevicePairingUtility
{
    public enum PageIndex
    {
        Close,
        FormGuide,
        PlugDongle,
        PlugMouse,
        PlugKb,
        FormPairingEnd
    }

    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With no argument, the settings come from LanceheadWireless.txt beside the
            // executable, and a relative argument is resolved against that directory.
            Common.updateInfo = new UpdateInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 0 ? args[0] : "LanceheadWireless.txt"));
            DeviceInterface device = new DeviceInterface();
            Common.NextPage = PageIndex.FormGuide;
            // If a page closes without changing NextPage, the same page is built and shown again.
            while (Common.NextPage != PageIndex.Close)
                Application.Run(CreatePage(device));
        }

        public static Form CreatePage(DeviceInterface device)
        {
            switch (Common.NextPage)
            {
                case PageIndex.PlugMouse:
                    return new FormPlugDev(device, 2);
                case PageIndex.PlugKb:
                    return new FormPlugDev(device, 3);
                case PageIndex.FormPairingEnd:
                    return new FormPairingEnd();
                // FormGuide, PlugDongle and any unlisted value land here and get device 1, the
                // dongle row.
                default:
                    return new FormPlugDev(device, 1);
            }
        }
    }
}
