/*
 * A Button with an extra settable EnabledSet flag, unrelated to Enabled.
 */
using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }
    }
}
