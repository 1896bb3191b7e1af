/*
 * Drives the pairing pages end to end on the test thread against the stubbed devices file. Each
 * test points DEVICES_FILE at a fresh temp file and writes "VID PID MIDCODE" lines into it to plug
 * and unplug devices. It opens pages the way the program does, through Common.NextPage and
 * Program.CreatePage. The device listener and the message-box answerer are WinForms timers that
 * tick only while messages are processed, so every wait on the UI goes through Pump, which gives
 * up after 10 s. Pairing results are read back from the devices file, where the stub stores each
 * MID code written to a device.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace WirelessDevicePairingUtility.Tests
{
    /// <summary>
    /// NUnit applies this limit to each test in the fixture, on top of the 10 s limit of every
    /// Pump.
    /// </summary>
    [Timeout(60000)]
    public class PairingTests
    {
        /// <summary>
        /// Each constant is one devices-file line. PairMouse expects the Lancehead dongle's third
        /// field to be replaced by the mouse's code.
        /// </summary>
        const string LanceheadDongle = "1532 006F 00000000", LanceheadMouse = "1532 0070 1A2B3C4D";
        /// <summary>
        /// In the Turret tests the code moves the other way: the dongle's A1B2C3D4 is expected on
        /// the mouse and keyboard lines.
        /// </summary>
        const string TurretDongle = "1532 0904 A1B2C3D4", TurretMouse = "1532 0075 00000000", TurretKb = "1532 023E 00000000";
        string devicesFile;
        /// <summary>
        /// Only one answerer runs at a time. Answer disposes the previous one before starting a new
        /// one.
        /// </summary>
        System.Windows.Forms.Timer answerer;

        [SetUp]
        public void SetUp()
        {
            devicesFile = Path.GetTempFileName();
            // The stub reads this variable each time it opens the file, so setting it here
            // redirects every device call and listener poll of this test.
            Environment.SetEnvironmentVariable("DEVICES_FILE", devicesFile);
            // Common's fields are static and outlive a test, so pairing status and connection
            // flags are reset before each one.
            Common.Mousestatus = Common.KBstatus = 0;
            Common.dongleconn = Common.mouseconn = Common.iskbpairing = false;
            // The default answerer cancels any box at once, so a box that no test expects cannot
            // block the run.
            Answer(DialogResult.Cancel, () => true);
        }

        [TearDown]
        public void TearDown()
        {
            answerer.Dispose();
            // The forms are copied first because closing one removes it from Application.OpenForms
            // while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Close();
            File.Delete(devicesFile);
        }

        void Devices(params string[] lines)
        {
            // No polling happens here. Pages see the change on their listener's next 200 ms poll,
            // and device commands see it on their next read.
            File.WriteAllLines(devicesFile, lines);
        }

        static string Settings(string product)
        {
            return Path.Combine(TestContext.CurrentContext.TestDirectory, product);
        }

        //Opens the page that Common.NextPage names, as the program does
        static Form Open(string product, PageIndex page)
        {
            // Pages take their product settings from Common.updateInfo, so it is replaced before
            // each page is created.
            Common.updateInfo = new UpdateInfo(Settings(product));
            Common.NextPage = page;
            Form form = Program.CreatePage(new DeviceInterface());
            form.Show();
            // Messages are processed until the shown page reports Visible.
            Pump(() => form.Visible);
            return form;
        }

        //The dongle page, then NEXT to the next page
        static Form OpenAfterDongle(string product)
        {
            // On the guide page, NEXT sets Common.NextPage, and the test opens that page itself
            // because no page loop runs as it does in Main.
            Click(Open(product, PageIndex.FormGuide), "buttonNext");
            return Open(product, Common.NextPage);
        }

        static void Pump(Func<bool> done)
        {
            // The deadline is fixed at the start. After it passes, the loop stops and the assert
            // fails with "timed out" if done() is still false.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents is what lets the WinForms timers (listener polls, answerer ticks) run
                // on this thread while the test waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.That(done(), "timed out");
        }

        static Control Find(Form form, string name)
        {
            // This looks only at the form's direct children by Name; the collection's string
            // indexer gives null when no child matches.
            return form.Controls[name];
        }

        static void Click(Form form, string button)
        {
            ((Button)Find(form, button)).PerformClick();
        }

        //Answers each message box when ready() says so; after 10 s, with Cancel
        void Answer(DialogResult answer, Func<bool> ready)
        {
            // The deadline counts from this call, not from when a box appears.
            DateTime end = DateTime.Now.AddSeconds(10);
            answerer?.Dispose();
            answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += (sender, e) =>
            {
                // A box is any open form shown modally. Its own modal message loop keeps this
                // timer ticking while it waits.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                bool late = DateTime.Now > end;
                // Because of short-circuiting, ready() runs only while a box is open and before
                // the deadline. That allows it to change the devices file and wait for the
                // listener, as the Retry tests do.
                if (box != null && (late || ready()))
                    box.Controls.OfType<Button>().First(button => button.Text == (late ? DialogResult.Cancel : answer).ToString()).PerformClick();
            };
            answerer.Start();
        }

        [Test]
        public void Start_OpensTheDonglePageWithTheProductsTitle()
        {
            Devices(TurretDongle);
            string title = null;
            bool next = false;
            // This one-shot timer disposes itself on its first tick. It fires inside the message
            // loop that Main runs, reads the first page and closes it so that Main can return.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                timer.Dispose();
                Form page = Application.OpenForms[0];
                try
                {
                    title = page.Text;
                    next = Find(page, "buttonNext").Enabled;
                }
                finally
                {
                    // The page is closed in finally so that Main returns even if reading the page
                    // throws.
                    page.Close();
                }
            };
            timer.Start();
            // Main is not public, so it is called by reflection with the product settings file as
            // its only argument.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "TurretForXboxOne.txt" } });
            Assert.AreEqual("TURRET FOR XBOX ONE PAIRING UTILITY", title);
            Assert.IsTrue(next);
            // The page was closed without any button, and NextPage is expected to be left at
            // Close.
            Assert.AreEqual(PageIndex.Close, Common.NextPage);

            // With an empty devices file no dongle is found, and the guide page is expected to
            // keep NEXT disabled.
            Devices();
            Form form = Open("LanceheadWireless.txt", PageIndex.FormGuide);
            Assert.AreEqual("LANCEHEAD WIRELESS PAIRING UTILITY", form.Text);
            Assert.IsFalse(Find(form, "buttonNext").Enabled);
        }

        [Test]
        public void PlugDetection_FlipsTheInstructionAndNext()
        {
            Devices(LanceheadDongle);
            Form form = Open("LanceheadWireless.txt", PageIndex.PlugDongle);
            Control next = Find(form, "buttonNext"), label = Find(form, "labelpluginDevice");
            // Unplugging the dongle should disable NEXT and turn the instruction green within one
            // listener poll.
            Devices();
            Pump(() => !next.Enabled);
            Assert.AreEqual(Common.greendarktheme, label.ForeColor);
            Devices(LanceheadDongle);
            Pump(() => next.Enabled);
            Assert.AreEqual(System.Drawing.Color.White, label.ForeColor);
            form.Close();

            // On the mouse page, NEXT is expected to stay disabled until both the dongle and the
            // mouse are in the file.
            form = Open("LanceheadWireless.txt", PageIndex.PlugMouse);
            Control pair = Find(form, "buttonNext");
            Assert.IsFalse(pair.Enabled);
            Devices(LanceheadDongle, LanceheadMouse);
            Pump(() => pair.Enabled);
        }

        [Test]
        public void PairMouse_WritesTheMouseMidCodeIntoTheDongle()
        {
            Devices(LanceheadDongle, LanceheadMouse);
            Form form = OpenAfterDongle("LanceheadWireless.txt");
            Assert.AreEqual("PAIR", Find(form, "buttonNext").Text);
            Click(form, "buttonNext");
            // Pairing ends with the page disposing itself, having set NextPage.
            Pump(() => form.IsDisposed);
            Assert.AreEqual(PageIndex.FormPairingEnd, Common.NextPage);
            // Traced: the stub writes the 4 bytes sent with a set-MID command as hex, so the
            // mouse's 1A2B3C4D replaces the dongle's code while the mouse line stays as it was.
            Assert.AreEqual(new[] { "1532 006F 1A2B3C4D", LanceheadMouse }, File.ReadAllLines(devicesFile));

            form = Open("LanceheadWireless.txt", Common.NextPage);
            Assert.AreEqual("Pairing successful", Find(form, "labelmessage").Text);
            Assert.AreEqual("CLOSE", Find(form, "buttonClose").Text);
        }

        [Test]
        public void PairingFails_RetryWithoutTheDongleGoesBackToTheDonglePage()
        {
            Devices(LanceheadDongle, LanceheadMouse);
            Form form = OpenAfterDongle("LanceheadWireless.txt");
            Devices(LanceheadMouse);
            // The pairing should start only after the listener has seen the dongle go, so the test
            // waits for Common.dongleconn to turn false.
            Pump(() => !Common.dongleconn);
            Answer(DialogResult.Retry, () => true);
            // Retry runs with the dongle still absent, and the page is expected to hand over to
            // the dongle page instead of staying open.
            Click(form, "buttonNext");
            Pump(() => form.IsDisposed);
            Assert.AreEqual(PageIndex.PlugDongle, Common.NextPage);
        }

        [Test]
        public void PairingFails_RetryAndCancelBranches()
        {
            Devices(LanceheadDongle, LanceheadMouse);
            Form form = OpenAfterDongle("LanceheadWireless.txt");

            //Both connected again: pairs again
            Devices(LanceheadDongle);
            Click(form, "buttonNext");
            // The answerer is replaced right after Click with no Pump in between, so the Cancel
            // answerer from SetUp cannot answer this box. ready() plugs the mouse back in and
            // waits for the listener to report it, so the Retry pairs.
            Answer(DialogResult.Retry, () => { Devices(LanceheadDongle, LanceheadMouse); return Common.mouseconn; });
            Pump(() => form.IsDisposed);
            Assert.AreEqual(PageIndex.FormPairingEnd, Common.NextPage);
            Assert.AreEqual(1, Common.Mousestatus);

            //The mouse gone: CANCEL comes back
            form = OpenAfterDongle("LanceheadWireless.txt");
            Control cancel = Find(form, "buttonCancel");
            Devices(LanceheadDongle);
            Click(form, "buttonNext");
            // Retry is clicked only once the listener has reported the mouse gone, so the retried
            // pairing fails too. The page then stays open and CANCEL is enabled again.
            Answer(DialogResult.Retry, () => !Common.mouseconn);
            Pump(() => cancel.Enabled);
            Assert.IsFalse(form.IsDisposed);

            //Cancel: unpaired
            Answer(DialogResult.Cancel, () => true);
            Devices(LanceheadDongle, LanceheadMouse);
            // NEXT is awaited with the mouse back in, and then the mouse is unplugged again for
            // the click.
            Pump(() => Find(form, "buttonNext").Enabled);
            Devices(LanceheadDongle);
            Click(form, "buttonNext");
            Pump(() => cancel.Enabled);
            // After a cancelled failure the mouse counts as unpaired and the page stays open.
            Assert.AreEqual(0, Common.Mousestatus);
            Assert.IsFalse(form.IsDisposed);
        }

        [Test]
        public void Turret_PairsTheMouseAndTheKeyboardWithTheDongle()
        {
            Devices(TurretDongle, TurretMouse, TurretKb);
            Form form = OpenAfterDongle("TurretForXboxOne.txt");
            Assert.AreEqual("SKIP", Find(form, "buttonCancel").Text);
            Click(form, "buttonNext");
            // The mouse pairing is asynchronous, and its result label becomes visible when it
            // ends.
            Pump(() => Find(form, "labelupdatestatus").Visible);
            Assert.AreEqual("Pairing successful", Find(form, "labelupdatestatus").Text);
            Assert.AreEqual("Click NEXT to pair the keyboard.", Find(form, "labeldevstatus1").Text);
            Click(form, "buttonNext");
            // This second NEXT leads on to the keyboard page at once, without waiting.
            Assert.AreEqual(PageIndex.PlugKb, Common.NextPage);

            form = Open("TurretForXboxOne.txt", Common.NextPage);
            Click(form, "buttonNext");
            // The keyboard pairing is awaited by the button text turning back to "NEXT".
            Pump(() => Find(form, "buttonNext").Text == "NEXT");
            Click(form, "buttonNext");
            Assert.AreEqual(PageIndex.FormPairingEnd, Common.NextPage);
            Assert.AreEqual(new[] { TurretDongle, "1532 0075 A1B2C3D4", "1532 023E A1B2C3D4" }, File.ReadAllLines(devicesFile));

            form = Open("TurretForXboxOne.txt", Common.NextPage);
            Assert.AreEqual("Finished", Find(form, "labelupdatefinish").Text);
            Assert.AreEqual("Mouse", Find(form, "labeldev1").Text);
            Assert.AreEqual("Keyboard", Find(form, "labeldev2").Text);
            Click(form, "myButtonstartagain");
            Assert.AreEqual(PageIndex.FormGuide, Common.NextPage);
            // Start again is expected to reset both statuses, which the sum of zero shows.
            Assert.AreEqual(0, Common.Mousestatus + Common.KBstatus);
        }

        [Test]
        public void Turret_SkippingBothPairsNoDevice()
        {
            Devices(TurretDongle);
            Form form = Open("TurretForXboxOne.txt", PageIndex.PlugMouse);
            Click(form, "buttonCancel");
            Assert.AreEqual(PageIndex.PlugKb, Common.NextPage);
            form = Open("TurretForXboxOne.txt", Common.NextPage);
            Click(form, "buttonCancel");
            Assert.AreEqual(PageIndex.FormPairingEnd, Common.NextPage);
            form = Open("TurretForXboxOne.txt", Common.NextPage);
            // With both devices skipped, the end page should report that nothing was paired and
            // hide the device labels.
            Assert.AreEqual("No device was paired.", Find(form, "labeldevupdatenew").Text);
            Assert.IsFalse(Find(form, "labeldev1").Visible);
            Click(form, "buttonClose");
            Assert.AreEqual(PageIndex.Close, Common.NextPage);
        }

        [Test]
        public void Leaving_CancelEndsAndDraggingMovesTheWindow()
        {
            Devices(LanceheadDongle);
            Form form = Open("LanceheadWireless.txt", PageIndex.PlugDongle);
            int left = form.Left, top = form.Top;
            // OnMouseDown and OnMouseMove are protected, so they are invoked by reflection to
            // raise the form's mouse events without a real mouse.
            MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo mouseMove = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
            mouseDown.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
            // Pressing at (10,10) and moving to (30,25) with the left button held should move the
            // window by (20,15).
            mouseMove.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0) });
            Assert.AreEqual(left + 20, form.Left);
            Assert.AreEqual(top + 15, form.Top);
            // A move with no button held must leave the window where it is.
            mouseMove.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 50, 0) });
            Assert.AreEqual(left + 20, form.Left);

            Click(form, "buttonCancel");
            Assert.IsTrue(form.IsDisposed);
            Assert.AreEqual(PageIndex.Close, Common.NextPage);
        }

        [Test]
        public void Settings_ReadTheProductsDevices()
        {
            // GetPID and the other getters are indexed from 1 here, and the Mamba settings file is
            // expected to list two devices.
            UpdateInfo info = new UpdateInfo(Settings("MambaWireless.txt"));
            Assert.AreEqual(2, info.SupportDevCount);
            Assert.AreEqual("0072", info.GetPID(1));
            Assert.AreEqual("0073", info.GetPID(2));
            Assert.AreEqual("Mamba Wireless", info.GetProductName(2));
            Assert.AreEqual(91, info.GetFeatureRptLen(2));
            Assert.AreEqual(3, new UpdateInfo(Settings("TurretForXboxOne.txt")).SupportDevCount);
        }
    }
}
