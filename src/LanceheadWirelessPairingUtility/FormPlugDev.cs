/*
 * Runs one step of a pairing wizard in a borderless window: it asks the user to plug in the dongle
 * (index 1) or a device to pair (index 2 or 3), follows hot-plug events, and on request pairs the
 * two by copying a four-byte code from one to the other and reading it back. Load sets texts and
 * images from Common.updateInfo, registers the IDs with a DeviceListener that WndProc feeds, and
 * probes once whether the target is already present. Connection events keep Common.dongleconn,
 * Common.mouseconn and the local devconnect flag current, and these flags decide whether Next is
 * enabled. Pairing runs on a BackgroundWorker. Its 0 or 1 result becomes a status flag, a retry
 * prompt or a value in Common.NextPage before the form closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using WirelessDevicePairingUtility.Properties;

namespace WirelessDevicePairingUtility
{
    /// <summary>
    /// Each instance serves one wizard index, fixed at construction. Its outcome is reported
    /// through shared Common fields such as NextPage, Mousestatus, KBstatus and iskbpairing.
    /// </summary>
    public class FormPlugDev : Form
    {

        /// <summary>
        /// Supplied by the caller. Used for the presence probe in Load and for all pairing traffic
        /// on the worker thread.
        /// </summary>
        DeviceInterface device;
        /// <summary>
        /// IDs of the entry at devindex. When devindex is 1 they come from the same entry as
        /// dongleVidPid, so events for that index go to the dongle branch of
        /// HandleDeviceListenerEvent.
        /// </summary>
        Common.VidPid deviceVidPid;
        /// <summary>
        /// IDs of entry 1 of Common.updateInfo. The listener registers them for every index.
        /// </summary>
        Common.VidPid dongleVidPid;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelpluginDevice;
        private CustomerFirmwareUpdater.MyButton buttonNext;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorkerPairing;
        private System.Windows.Forms.Label labelnoremovedongle;
        private System.Windows.Forms.Label labelupdatestatus;
        private System.Windows.Forms.Label labeldevstatus1;
        /// <summary>
        /// Wizard slot from the constructor. 1 selects the dongle screen and 2 or 3 the pairing
        /// screen. It also selects which Common status flag a pairing result updates.
        /// </summary>
        int devindex = 0;
        /// <summary>
        /// Drag anchor, stored in the coordinates of whichever control received MouseDown.
        /// </summary>
        Point lastPoint = Point.Empty;
        /// <summary>
        /// True while the device this page waits for is present. Set by the probe in Load and then
        /// by hot-plug events.
        /// </summary>
        bool devconnect = false;
        /// <summary>
        /// Raises RaiseDeviceEvent only after Start gets this window's handle and WndProc passes it
        /// each message.
        /// </summary>
        DeviceListener devlistener = new DeviceListener();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only stores the index here. All setup that depends on it waits for Load.
        /// </summary>
        public FormPlugDev(DeviceInterface device, int deviceindex)
        {
            InitializeComponent();
            this.device = device;
            devindex = deviceindex;
        }
        private void FormPlugDev_Load(object sender, EventArgs e)
        {

            // Double buffering with user painting keeps the stretched background image from
            // flickering on redraw.
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // For zh-CN the device name fills the uppercased title format unchanged. Other
            // cultures use the product name, uppercased.
            if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
            {
                labelHeader.Text = string.Format(Resources.ResourceStr.Title.ToUpper(), Common.updateInfo.GetDeviceName(1));
            }
            else
            {
                labelHeader.Text = string.Format(Resources.ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName(1).ToUpper());
            }
            labelHeader.ForeColor = Common.greendarktheme;
            Text = labelHeader.Text;
            // When entry 1 has this PID, the header gets a fixed title string instead of the name
            // looked up above.
            if (Common.updateInfo.GetPID(1) == "0904")
            {
                labelHeader.Text = string.Format(Resources.ResourceStr.Title.ToUpper(), "TURRET FOR XBOX ONE");
                labelHeader.ForeColor = Common.greendarktheme;
                Text = labelHeader.Text;

            }

            buttonCancel.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.cancel;
            buttonNext.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.next;
            buttonCancel.ForeColor = Common.btnfontcolor;
            buttonNext.ForeColor = Common.btnfontcolor;
            // The dongle screen keeps the default Next text, so a click only navigates and never
            // starts pairing.
            if (devindex == 1)
            {
                if (Common.updateInfo.GetPID(1) == "0904")
                {
                    BackgroundImage = Properties.Resources.plugmikadongle;
                }
                else
                {
                    BackgroundImage = Properties.Resources.plugindongle;
                }

                labelpluginDevice.Text = Resources.ResourceStr.plugdongle;
            }
            else if (devindex == 2 || devindex == 3)
            {
                // With three or more supported devices the left button becomes Skip.
                // buttonCancel_Click finds this mode by comparing the button text with the skip
                // resource.
                if (Common.updateInfo.SupportDevCount >= 3)
                    buttonCancel.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.skip;
                else
                    buttonCancel.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.cancel;


                labelpluginDevice.Text = Resources.ResourceStr.conntestmouse;
                // The Pair text is what makes buttonNext_Click start the worker instead of
                // navigating.
                buttonNext.Text = Resources.ResourceStr.pair;
                if (Common.updateInfo.GetPID(devindex) == "0070")
                {
                    BackgroundImage = Properties.Resources.pluginlanceheadwirelessmouse;
                }
                else if (Common.updateInfo.GetPID(devindex) == "0073")
                {
                    BackgroundImage = Properties.Resources.pluginmambawirelessmouse;
                }
                else if (Common.updateInfo.GetPID(devindex) == "0075")
                {
                    BackgroundImage = Properties.Resources.mika_mouse_fw;
                    labelnoremovedongle.Visible = true;
                    labelnoremovedongle.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.NoRemoveDongle;
                    // Moves the prompt up 10 px and puts the warning label right under it. At
                    // designer values the prompt goes from y 142 to 132 with height 36, so the
                    // warning lands at y 168.
                    labelpluginDevice.Location = new Point(labelpluginDevice.Location.X, labelpluginDevice.Location.Y - 10);
                    labelnoremovedongle.Location = new Point(labelpluginDevice.Location.X, labelpluginDevice.Location.Y + labelpluginDevice.Size.Height);
                }
                else if (Common.updateInfo.GetPID(devindex) == "023E")
                {
                    labelpluginDevice.Text = Resources.ResourceStr.mikaplugkb;
                    BackgroundImage = Properties.Resources.mika_kb_fw;
                    labelnoremovedongle.Visible = true;
                    labelnoremovedongle.Text = global::WirelessDevicePairingUtility.Resources.ResourceStr.NoRemoveDongle;
                    labelpluginDevice.Location = new Point(labelpluginDevice.Location.X, labelpluginDevice.Location.Y - 10);
                    labelnoremovedongle.Location = new Point(labelpluginDevice.Location.X, labelpluginDevice.Location.Y + labelpluginDevice.Size.Height);
                }
            }
            // Later lookups in Load and in the worker read CurDevIndex, so it must be set before
            // the VidPid objects are built and before any device is opened.
            Common.updateInfo.CurDevIndex = devindex;

            //Add device
            devlistener.RaiseDeviceEvent += HandleDeviceListenerEvent;
            // VID and PID stay as strings here. They are parsed as hex only when a device is
            // opened.
            deviceVidPid = new Common.VidPid(Common.updateInfo.GetVID(Common.updateInfo.CurDevIndex), Common.updateInfo.GetPID(Common.updateInfo.CurDevIndex), false);//device receiver
            dongleVidPid = new Common.VidPid(Common.updateInfo.GetVID(1), Common.updateInfo.GetPID(1), false);
            devlistener.AddDevice(dongleVidPid);
            // The dongle screen registers only the dongle. Other indexes also watch the target
            // device so that its plugging and unplugging reach the handler.
            if (devindex >= 2)
                devlistener.AddDevice(deviceVidPid);
            //Start
            devlistener.Start(Handle);

            //Check device connecting
            IntPtr devhandle = device.OpenDev(
                 Convert.ToUInt32(Common.updateInfo.GetVID(Common.updateInfo.CurDevIndex), 16),
                 Convert.ToUInt32(Common.updateInfo.GetPID(Common.updateInfo.CurDevIndex), 16),
                 0,
                 0,
                 Common.updateInfo.GetDevReportType(Common.updateInfo.CurDevIndex),
                 Common.updateInfo.GetFeatureRptLen(Common.updateInfo.CurDevIndex),
                 Common.updateInfo.GetInputRptLen(Common.updateInfo.CurDevIndex),
                 Common.updateInfo.GetOutputRptLen(Common.updateInfo.CurDevIndex));
            // A non-zero handle counts as "present". The handle is closed at once, so this is only
            // a probe.
            if (devhandle != IntPtr.Zero)
            {
                // Index 3 sets neither Common flag here. Only devconnect records its presence.
                if (devindex == 1)
                    Common.dongleconn = true;
                else if (devindex == 2)
                    Common.mouseconn = true;

                devconnect = true;
                device.CloseDev(devhandle);
                devhandle = IntPtr.Zero;
            }
            // The starting button state follows the probe alone. For indexes 2 and 3 it does not
            // check Common.dongleconn, which HandleDeviceListenerEvent does check.
            if (devconnect)
            {
                labelpluginDevice.ForeColor = Color.White;
                labelnoremovedongle.ForeColor = Color.White;
                buttonNext.Enabled = true;
                buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
            }
            else
            {
                labelpluginDevice.ForeColor = Common.greendarktheme;
                labelnoremovedongle.ForeColor = Common.greendarktheme;
                buttonNext.Enabled = false;
                buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_disabled;
            }
        }

        /// <summary>
        /// Both the form and two labels route presses here, so the stored point is relative to
        /// whichever of them was pressed.
        /// </summary>
        void FormPlugDev_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (lastPoint.IsEmpty)
                {
                    lastPoint = new Point(e.X, e.Y);
                }
                else
                {
                    lastPoint.X = e.X;
                    lastPoint.Y = e.Y;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void FormPlugDev_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Down and move come from the same control, so the difference is the pointer's
                // travel. Shifting the form by it keeps the grabbed spot under the pointer:
                // pressed at X 50 and moved to X 62, the form moves 12 px right.
                Left += e.X - lastPoint.X;
                Top += e.Y - lastPoint.Y;
            }
        }
        /// <summary>
        /// This handler and the three after it only swap the hover and normal images of the two
        /// buttons.
        /// </summary>
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_normal;
        }

        private void buttonNext_MouseEnter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_hover;
        }

        private void buttonNext_MouseLeave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {

            // Skip mode moves the wizard forward: index 2 goes on to the keyboard page and index 3
            // goes to the end page. In normal mode the value is Close.
            if (buttonCancel.Text == global::WirelessDevicePairingUtility.Resources.ResourceStr.skip)
            {
                buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_click;
                if (devindex == 2)
                    Common.NextPage = PageIndex.PlugKb;
                else
                    Common.NextPage = PageIndex.FormPairingEnd;
                Close();
            }
            else
            {
                buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_click;
                Common.NextPage = PageIndex.Close;
                Close();
            }
        }

        private void FormPlugDev_FormClosed(object sender, FormClosedEventArgs e)
        {
        }


        /// <summary>
        /// Shown runs after Load, once the window has its real size, so layout that depends on the
        /// final width happens here.
        /// </summary>
        private void FormPlugDev_Shown(object sender, EventArgs e)
        {
            // Shrinks the header font one point per pass until the label fits within 130 px less
            // than the form width. A 730 px form allows a 600 px header.
            while (labelHeader.Width > Width - 130)
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }
            // Anchors Next 40 px from the right edge and Common.hspacebtnbottom above the bottom.
            // With a 730 px width and a 90 px button it lands at x 600, and Cancel sits
            // Common.wspacebutton further left.
            buttonNext.Location = new Point(Size.Width - buttonNext.Width - 40, Size.Height - buttonNext.Height - Common.hspacebtnbottom);

            buttonCancel.Location = new Point(buttonNext.Location.X - Common.wspacebutton - buttonCancel.Width, buttonNext.Location.Y);
            // Default outcome if the form closes without a button picking a page. Load has already
            // run, so nothing earlier overwrites it.
            Common.NextPage = PageIndex.Close;
            if (devindex == 3)
                Common.iskbpairing = true;
        }
        /// <summary>
        /// The listener must see each message before the base handler, because that is how device
        /// arrival and removal notifications reach RaiseDeviceEvent.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            devlistener.Process(ref m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Updates the shared connection flags for whichever registered device changed, then
        /// recomputes the Next button. Events for the target device set Common.mouseconn on index 3
        /// as well.
        /// </summary>
        private void HandleDeviceListenerEvent(object sender, DeviceListenerEvent e)
        {
            if (dongleVidPid == e.GetVidPid())//Dongle
            {
                if (!e.IsConnected())
                {

                    Common.dongleconn = false;
                    if (devindex == 1)
                        devconnect = false;
                }
                else
                {
                    Common.dongleconn = true;

                    if (devindex == 1)
                        devconnect = true;
                }
            }
            else if (deviceVidPid == e.GetVidPid())//Device 
            {


                if (!e.IsConnected())
                {
                    Common.mouseconn = false;
                    if (devindex >= 2)
                        devconnect = false;
                }
                else
                {
                    Common.mouseconn = true;
                    if (devindex >= 2)
                        devconnect = true;

                }
            }

            // Index 1 follows devconnect alone. Higher indexes change the button only while the
            // dongle is connected. With the dongle absent neither block runs and the button keeps
            // its previous state.
            if ((devconnect && devindex == 1) || (devconnect && Common.dongleconn && devindex >= 2))
            {
                labelpluginDevice.ForeColor = Color.White;
                labelnoremovedongle.ForeColor = Color.White;
                buttonNext.Enabled = true;
                buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
            }
            if ((!devconnect && devindex == 1) || (!devconnect && Common.dongleconn && devindex >= 2))
            {
                labelpluginDevice.ForeColor = Common.greendarktheme;
                labelnoremovedongle.ForeColor = Common.greendarktheme;
                buttonNext.Enabled = false;
                buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_disabled;
            }
        }

        /// <summary>
        /// The button text chooses the mode. Next navigates; any other text, such as Pair, starts
        /// pairing.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext.Text == global::WirelessDevicePairingUtility.Resources.ResourceStr.next)
            {
                if (devindex == 1)
                {
                    // On the dongle screen, iskbpairing (set by an index 3 Shown) sends the wizard
                    // back to the keyboard page instead of the mouse page.
                    if (Common.iskbpairing)
                        Common.NextPage = PageIndex.PlugKb;
                    else
                        Common.NextPage = PageIndex.PlugMouse;
                }
                else if (devindex == 2)
                    Common.NextPage = PageIndex.PlugKb;
                else
                {
                    // Clearing the flag stops a later dongle screen from jumping straight to the
                    // keyboard page.
                    Common.iskbpairing = false;
                    Common.NextPage = PageIndex.FormPairingEnd;
                }
                Close();
            }
            else
            {
                // Both buttons stay disabled while the worker runs. RunWorkerCompleted or a later
                // connection event turns them back on.
                buttonCancel.Enabled = false;
                buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_disabled;
                buttonNext.Enabled = false;
                buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_disabled;
                // The IsBusy check prevents RunWorkerAsync from throwing on a second start.
                if (!backgroundWorkerPairing.IsBusy)
                    backgroundWorkerPairing.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls. It reports through e.Result only: 0 by
        /// default, 1 when the code read back from the target matches the code that was read.
        /// </summary>
        private void backgroundWorkerPairing_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = 0;
            // Shared retry counters. readcnt allows five read attempts (0 through 4 pass the
            // test). sndcnt allows five write-and-verify attempts in total.
            int readcnt = 0, sndcnt = 0;
            bool pairsucc = false;
            // The direction depends on the dongle PID. For this value the code is read from the
            // dongle and written to the current device. Otherwise it is read from the current
            // device and written to the dongle.
            if (Common.updateInfo.GetPID(1) == "0904")
            {
                IntPtr devdongle = device.OpenDev(
        Convert.ToUInt32(Common.updateInfo.GetVID(1), 16),
        Convert.ToUInt32(Common.updateInfo.GetPID(1), 16),
         0,//interface
        0,//no path
        Common.updateInfo.GetDevReportType(1),
        Common.updateInfo.GetFeatureRptLen(1),
        Common.updateInfo.GetInputRptLen(1),
        Common.updateInfo.GetOutputRptLen(1));
                if (devdongle != IntPtr.Zero)
                {
                    // 80-byte buffers for the command payloads. Only the first four bytes are
                    // copied or compared.
                    byte[] writedata = new byte[80];
                    byte[] middata = new byte[80];
                    byte[] readbackdata = new byte[80];
                    byte[] replydata = new byte[80];
                    Array.Clear(writedata, 0, 80);
                    Array.Clear(middata, 0, 80);
                    Array.Clear(readbackdata, 0, 80);
                    Array.Clear(replydata, 0, 80);
                    int dstatus = 0;
                    // Repeats the read until it returns status 2, the only value this code treats
                    // as success.
                    while (readcnt++ < 5)
                    {
                        dstatus = device.SendCommand(devdongle, 0, Common.DeviceInformationCmdCls, Common.GetDockMIDCodeCMDID, 0, 0, 0, 5, 100, null, middata);
                        if (dstatus == 2)
                        {
                            dstatus = 0;
                            IntPtr devhandle = device.OpenDev(
                        Convert.ToUInt32(Common.updateInfo.GetVID(Common.updateInfo.CurDevIndex), 16),
                       Convert.ToUInt32(Common.updateInfo.GetPID(Common.updateInfo.CurDevIndex), 16),
                        0,//interface
                       0,//no path
                       Common.updateInfo.GetDevReportType(Common.updateInfo.CurDevIndex),
                       Common.updateInfo.GetFeatureRptLen(Common.updateInfo.CurDevIndex),
                       Common.updateInfo.GetInputRptLen(Common.updateInfo.CurDevIndex),
                       Common.updateInfo.GetOutputRptLen(Common.updateInfo.CurDevIndex));
                            if (devhandle != IntPtr.Zero)
                            {
                                Array.Clear(writedata, 0, 80);
                                // Only the first four bytes of the read code go into the write
                                // buffer. The rest stays zero from the Array.Clear above.
                                writedata[0] = middata[0];
                                writedata[1] = middata[1];
                                writedata[2] = middata[2];
                                writedata[3] = middata[3];
                                while (sndcnt++ < 5)
                                {
                                    // Writes the code, then reads it back with a second command. A
                                    // failed write or read-back uses up one of the five sndcnt
                                    // attempts.
                                    dstatus = device.SendCommand(devhandle, 0, Common.DeviceInformationCmdCls, Common.SetDeviceMIDCodeCMDID, 0, 0, 4, 5, 100, writedata, replydata);
                                    if (dstatus == 2)
                                    {
                                        dstatus = device.SendCommand(devhandle, 0, Common.DeviceInformationCmdCls, Common.GetDeviceMIDCodeCMDID, 0, 0, 4, 5, 100, writedata, readbackdata);
                                        if (dstatus == 2)
                                        {
                                            // A match on all four bytes is the only path that sets
                                            // the result to 1.
                                            if (middata[0] == readbackdata[0] &&
                                                middata[1] == readbackdata[1] &&
                                                middata[2] == readbackdata[2] &&
                                                middata[3] == readbackdata[3])
                                            {
                                                pairsucc = true;
                                                e.Result = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Success leaves the read loop at once. Otherwise the target
                                // handle is closed before the unconditional break below.
                                if (pairsucc)
                                    break;
                                device.CloseDev(devhandle);
                                devhandle = IntPtr.Zero;
                            }
                            // After the first successful read the loop ends whether or not the
                            // write worked, so a failed write is not retried with a fresh read.
                            break;
                        }
                    }
                    // The source handle is closed on every path that opened it.
                    device.CloseDev(devdongle);
                    devdongle = IntPtr.Zero;
                }
            }
            else
            {
                // Mirror of the branch above with roles swapped. The current device is the source
                // and the dongle (entry 1) is the target, using the dock set and get commands.
                IntPtr devmouse = device.OpenDev(
            Convert.ToUInt32(Common.updateInfo.GetVID(Common.updateInfo.CurDevIndex), 16),
            Convert.ToUInt32(Common.updateInfo.GetPID(Common.updateInfo.CurDevIndex), 16),
             0,//interface
            0,//no path
            Common.updateInfo.GetDevReportType(Common.updateInfo.CurDevIndex),
            Common.updateInfo.GetFeatureRptLen(Common.updateInfo.CurDevIndex),
            Common.updateInfo.GetInputRptLen(Common.updateInfo.CurDevIndex),
            Common.updateInfo.GetOutputRptLen(Common.updateInfo.CurDevIndex));
                if (devmouse != IntPtr.Zero)
                {
                    byte[] writedata = new byte[80];
                    byte[] middata = new byte[80];
                    byte[] readbackdata = new byte[80];
                    byte[] replydata = new byte[80];
                    Array.Clear(writedata, 0, 80);
                    Array.Clear(middata, 0, 80);
                    Array.Clear(readbackdata, 0, 80);
                    Array.Clear(replydata, 0, 80);
                    int dstatus = 0;
                    while (readcnt++ < 5)
                    {
                        // No write buffer is passed; the code comes back in middata.
                        dstatus = device.SendCommand(devmouse, 0, Common.DeviceInformationCmdCls, Common.GetMouseMIDCodeCMDID, 0, 0, 0, 5, 100, null, middata);
                        if (dstatus == 2)
                        {
                            dstatus = 0;
                            IntPtr devhandle = device.OpenDev(
                        Convert.ToUInt32(Common.updateInfo.GetVID(1), 16),
                       Convert.ToUInt32(Common.updateInfo.GetPID(1), 16),
                        0,//interface
                       0,//no path
                       Common.updateInfo.GetDevReportType(1),
                       Common.updateInfo.GetFeatureRptLen(1),
                       Common.updateInfo.GetInputRptLen(1),
                       Common.updateInfo.GetOutputRptLen(1));
                            if (devhandle != IntPtr.Zero)
                            {
                                Array.Clear(writedata, 0, 80);
                                writedata[0] = middata[0];
                                writedata[1] = middata[1];
                                writedata[2] = middata[2];
                                writedata[3] = middata[3];
                                while (sndcnt++ < 5)
                                {
                                    // Same four-byte write, read-back and compare as the other
                                    // branch, with the same five-attempt limit.
                                    dstatus = device.SendCommand(devhandle, 0, Common.DeviceInformationCmdCls, Common.SetDockMIDCodeCMDID, 0, 0, 4, 5, 100, writedata, replydata);
                                    if (dstatus == 2)
                                    {
                                        dstatus = device.SendCommand(devhandle, 0, Common.DeviceInformationCmdCls, Common.GetDockMIDCodeCMDID, 0, 0, 4, 5, 100, writedata, readbackdata);
                                        if (dstatus == 2)
                                        {
                                            if (middata[0] == readbackdata[0] &&
                                                middata[1] == readbackdata[1] &&
                                                middata[2] == readbackdata[2] &&
                                                middata[3] == readbackdata[3])
                                            {
                                                pairsucc = true;
                                                e.Result = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (pairsucc)
                                    break;
                                device.CloseDev(devhandle);
                                devhandle = IntPtr.Zero;
                            }
                            break;
                        }
                    }
                    device.CloseDev(devmouse);
                    devmouse = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, so it may touch controls and the shared Common fields.
        /// </summary>
        private void backgroundWorkerPairing_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Convert.ToInt32 reads the boxed 0 or 1 that DoWork stored.
            int result = Convert.ToInt32(e.Result);
            if (result == 1)
            {
                // Success marks the matching slot: index 2 sets Mousestatus, index 3 sets
                // KBstatus.
                if (devindex == 2)
                    Common.Mousestatus = 1;
                else if (devindex == 3)
                    Common.KBstatus = 1;

                // For dongles other than this PID the form pauses one second and then closes to
                // the end page.
                if (Common.updateInfo.GetPID(1) != "0904")
                {
                    Thread.Sleep(1000);
                    Common.NextPage = PageIndex.FormPairingEnd;
                    Close();
                }
                else
                {
                    // For this dongle the form stays open, and Next switches to navigation mode
                    // because its text now equals the next resource.
                    buttonNext.Text = Resources.ResourceStr.next;
                    buttonNext.Enabled = true;
                    buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
                    // Shows the keyboard prompt only when more devices follow. With
                    // SupportDevCount 3, index 2 shows both lines and index 3 shows only the
                    // success line.
                    if (devindex < Common.updateInfo.SupportDevCount)
                    {
                        labelupdatestatus.Visible = true;
                        labeldevstatus1.Visible = true;
                        labelupdatestatus.Text = Resources.ResourceStr.pairingsuccessful;
                        labelupdatestatus.ForeColor = Common.greendarktheme;
                        labeldevstatus1.Text = Resources.ResourceStr.checkkb;
                        labeldevstatus1.ForeColor = Color.White;

                    }
                    else
                    {
                        labelupdatestatus.Visible = true;
                        labelupdatestatus.Text = Resources.ResourceStr.pairingsuccessful;
                        labelupdatestatus.ForeColor = Common.greendarktheme;
                        labeldevstatus1.Visible = false;
                    }
                }

            }
            else
            {

                // The failure dialog uses the header text as its title and offers Retry or Cancel.
                string message = Resources.ResourceStr.pairingfail;
                string title = labelHeader.Text;
                MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;
                DialogResult answer = MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                // Retry reruns the worker only when both shared connection flags are set. A
                // missing dongle sends the wizard back to the dongle page. Otherwise only Cancel
                // is re-enabled, and Next waits for a connection event.
                if (answer == DialogResult.Retry)
                {
                    //Check device connecting
                    if (Common.dongleconn && Common.mouseconn)
                    {
                        if (!backgroundWorkerPairing.IsBusy)
                            backgroundWorkerPairing.RunWorkerAsync();
                    }
                    else
                    {
                        if (!Common.dongleconn)
                        {
                            Common.NextPage = PageIndex.PlugDongle;
                            Close();
                        }
                        else
                        {
                            buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_normal;
                            buttonCancel.Visible = true;
                            buttonCancel.Enabled = true;
                        }
                    }
                }
                else
                {
                    // Cancel in the dialog records a failed status for the slot and re-enables
                    // only the Cancel button.
                    if (devindex == 2)
                        Common.Mousestatus = 0;
                    else if (devindex == 3)
                        Common.KBstatus = 0;

                    buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_normal;
                    buttonCancel.Visible = true;
                    buttonCancel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Releases designer components, then lets the base Form dispose its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the events. Both labels share the form's drag handlers,
        /// and the worker's DoWork and RunWorkerCompleted are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlugDev));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelpluginDevice = new System.Windows.Forms.Label();
            this.backgroundWorkerPairing = new System.ComponentModel.BackgroundWorker();
            this.labelnoremovedongle = new System.Windows.Forms.Label();
            this.labelupdatestatus = new System.Windows.Forms.Label();
            this.labeldevstatus1 = new System.Windows.Forms.Label();
            this.buttonNext = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.labelHeader.ImageKey = "(none)";
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(35, 32);
            this.labelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(368, 22);
            this.labelHeader.TabIndex = 5;
            this.labelHeader.Text = "IXTELIN MANO'WAR FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseMove);
            // 
            // labelpluginDevice
            // 
            this.labelpluginDevice.BackColor = System.Drawing.Color.Transparent;
            this.labelpluginDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelpluginDevice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelpluginDevice.Location = new System.Drawing.Point(280, 142);
            this.labelpluginDevice.Name = "labelpluginDevice";
            this.labelpluginDevice.Size = new System.Drawing.Size(394, 36);
            this.labelpluginDevice.TabIndex = 6;
            this.labelpluginDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelpluginDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseDown);
            this.labelpluginDevice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseMove);
            // 
            // backgroundWorkerPairing
            // 
            this.backgroundWorkerPairing.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPairing_DoWork);
            this.backgroundWorkerPairing.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPairing_RunWorkerCompleted);
            // 
            // labelnoremovedongle
            // 
            this.labelnoremovedongle.BackColor = System.Drawing.Color.Transparent;
            this.labelnoremovedongle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelnoremovedongle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelnoremovedongle.Location = new System.Drawing.Point(280, 181);
            this.labelnoremovedongle.Name = "labelnoremovedongle";
            this.labelnoremovedongle.Size = new System.Drawing.Size(394, 30);
            this.labelnoremovedongle.TabIndex = 28;
            this.labelnoremovedongle.Text = "Do not remove the wireless USB dongle.";
            this.labelnoremovedongle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelnoremovedongle.Visible = false;
            // 
            // labelupdatestatus
            // 
            this.labelupdatestatus.BackColor = System.Drawing.Color.Transparent;
            this.labelupdatestatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelupdatestatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelupdatestatus.Location = new System.Drawing.Point(0, 319);
            this.labelupdatestatus.Margin = new System.Windows.Forms.Padding(0);
            this.labelupdatestatus.Name = "labelupdatestatus";
            this.labelupdatestatus.Size = new System.Drawing.Size(730, 35);
            this.labelupdatestatus.TabIndex = 37;
            this.labelupdatestatus.Text = "`";
            this.labelupdatestatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelupdatestatus.Visible = false;
            // 
            // labeldevstatus1
            // 
            this.labeldevstatus1.BackColor = System.Drawing.Color.Transparent;
            this.labeldevstatus1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labeldevstatus1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labeldevstatus1.Location = new System.Drawing.Point(0, 360);
            this.labeldevstatus1.Margin = new System.Windows.Forms.Padding(0);
            this.labeldevstatus1.Name = "labeldevstatus1";
            this.labeldevstatus1.Size = new System.Drawing.Size(730, 25);
            this.labeldevstatus1.TabIndex = 38;
            this.labeldevstatus1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeldevstatus1.Visible = false;
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.BackColor = System.Drawing.Color.White;
            this.buttonNext.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonNext.EnabledSet = true;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNext.Location = new System.Drawing.Point(616, 513);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 28);
            this.buttonNext.TabIndex = 27;
            this.buttonNext.TabStop = false;
            this.buttonNext.Text = "NEXT";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            this.buttonNext.MouseLeave += new System.EventHandler(this.buttonNext_MouseLeave);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.White;
            this.buttonCancel.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(503, 513);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 28);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "CANCEL";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            // 
            // FormPlugDev
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.plugindongle;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.labeldevstatus1);
            this.Controls.Add(this.labelupdatestatus);
            this.Controls.Add(this.labelnoremovedongle);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelpluginDevice);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPlugDev";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDongle";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPlugDev_FormClosed);
            this.Load += new System.EventHandler(this.FormPlugDev_Load);
            this.Shown += new System.EventHandler(this.FormPlugDev_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPlugDev_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
