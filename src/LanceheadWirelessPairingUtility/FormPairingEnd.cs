/*
 * Shows the last screen of the pairing flow and tells the caller which page comes next through
 * Common.NextPage. Load picks a layout from the PID in Common.updateInfo. For "0904" it lists the
 * paired devices from Common.Mousestatus and Common.KBstatus and shows a start-again button. For
 * other PIDs it shows a success message and a background chosen by PID. Shown then fits the header
 * and places the buttons. The header, the message label and the form share the mouse handlers, so
 * dragging any of them moves the borderless window by way of lastPoint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WirelessDevicePairingUtility.Resources;

namespace WirelessDevicePairingUtility
{
    public partial class FormPairingEnd : Form
    {
        /// <summary>
        /// Cursor position at the last mouse-down, in the sending control's coordinates; MouseMove
        /// measures drag distance from it.
        /// </summary>
        Point lastPoint = Point.Empty;

        public FormPairingEnd()
        {
            InitializeComponent();
        }

        private void FormPairingEnd_Load(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Both cases fill slot 1 of the uppercased title: zh-CN uses the device name as is,
            // other cultures use the uppercased product name.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetDeviceName(1));
            else labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName(1).ToUpper());
                        
            labelHeader.ForeColor = Common.greendarktheme;

            // The window caption repeats the header text, and the 0904 branch repeats this after
            // replacing the header.
            Text = labelHeader.Text;

            // PID "0904" gets a fixed product name and a summary layout in place of the single
            // success message.
            if (Common.updateInfo.GetPID(1) == "0904")
            {
                //Microsoft
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), "TURRET FOR XBOX ONE");
                labelHeader.ForeColor = Common.greendarktheme;
                Text = labelHeader.Text;

                buttonClose.Text = ResourceStr.exit;
                myButtonstartagain.Visible = true;
                BackgroundImage = Properties.Resources.blank;
                labeldevupdatenew.Visible = true;
                labelupdatefinish.Visible = true;
                labelmessage.Visible = false;

                labelupdatefinish.Text = ResourceStr.finished;
                myButtonstartagain.Text = ResourceStr.startagain;
                myButtonstartagain.ForeColor = Common.btnfontcolor;
                buttonClose.Text = ResourceStr.exit;
                buttonClose.ForeColor = Common.btnfontcolor;
                labelupdatefinish.ForeColor = Common.greendarktheme;
                labeldevupdatenew.ForeColor = Color.White;

                // Both zero lists no devices, both one lists mouse and keyboard, and any other
                // combination shows one line: mouse when Mousestatus is 1, else keyboard
                // (Mousestatus 0, KBstatus 1 shows keyboard).
                if (Common.Mousestatus == 0 && Common.KBstatus == 0)
                {
                    labeldevupdatenew.Text = ResourceStr.nodevpaired;
                }
                else if (Common.Mousestatus == 1 && Common.KBstatus == 1)
                {
                    labeldevupdatenew.Text = ResourceStr.devpaired;
                    labeldev1.Visible = true;
                    labeldev2.Visible = true;
                    labeldev1.ForeColor = Color.White;
                    labeldev2.ForeColor = Color.White;
                    labeldev1.Text = ResourceStr.mouse;
                    labeldev2.Text = ResourceStr.keyboard;
                }
                else
                {
                    labeldevupdatenew.Text = ResourceStr.devpaired;
                    labeldev1.Visible = true;
                    labeldev1.ForeColor = Color.White;
                    if (Common.Mousestatus == 1)
                        labeldev1.Text = ResourceStr.mouse;
                    else labeldev1.Text = ResourceStr.keyboard;
                }
            }
            else
            {
                //LanceHead, MIA
                buttonClose.Text = ResourceStr.close;
                // PIDs other than "006F" and "0072" keep the background set by the designer.
                if (Common.updateInfo.GetPID(1) == "006F")
                {
                    BackgroundImage = Properties.Resources.lanceheadwireless;
                }
                else if (Common.updateInfo.GetPID(1) == "0072")
                {
                    BackgroundImage = Properties.Resources.miawirelessmouse;
                }
                
                labelmessage.Text = ResourceStr.pairingsuccessful;
                labelmessage.ForeColor = Common.greendarktheme;
                buttonClose.Text = ResourceStr.close;
                buttonClose.ForeColor = Common.btnfontcolor;
            }

        }

        private void FormPairingEnd_Shown(object sender, EventArgs e)
        {
            // The header is AutoSize, so each one-point font cut narrows it until it fits the form
            // width minus 130; a 730 px wide form allows at most 600 px.
            while (labelHeader.Width > Width - 130)
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }
            // The buttons are placed here, after the form has its final size: close sits 40 px
            // from the right and Common.hspacebtnbottom from the bottom, and start-again sits
            // Common.wspacebutton to its left.
            buttonClose.Location = new Point(Size.Width - buttonClose.Width - 40, Size.Height - buttonClose.Height - Common.hspacebtnbottom);
            myButtonstartagain.Location = new Point(buttonClose.Location.X - Common.wspacebutton - myButtonstartagain.Width, buttonClose.Location.Y);
            // Close is the next page by default, and only the start-again click replaces it.
            Common.NextPage = PageIndex.Close;
        }

        private void FormPairingEnd_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Both branches store the same point.
                if (lastPoint.IsEmpty)
                {
                    this.lastPoint = new Point(e.X, e.Y);
                }
                else
                {
                    this.lastPoint.X = e.X;
                    this.lastPoint.Y = e.Y;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void FormPairingEnd_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button drag moves the window, by the cursor's offset from the mouse-down
            // point.
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - this.lastPoint.X;
                this.Top += e.Y - this.lastPoint.Y;
            }
        }

        private void buttonClose_MouseEnter(object sender, EventArgs e)
        {
            buttonClose.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonClose_MouseLeave(object sender, EventArgs e)
        {
            buttonClose.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            Close();
        }

        private void myButtonstartagain_MouseEnter(object sender, EventArgs e)
        {
            myButtonstartagain.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void myButtonstartagain_MouseLeave(object sender, EventArgs e)
        {
            myButtonstartagain.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void myButtonstartagain_Click(object sender, EventArgs e)
        {
            // Clears the shared pairing state so the guide page starts with nothing paired, then
            // sends the flow back to FormGuide.
            Common.Mousestatus = 0;
            Common.KBstatus = 0;
            Common.iskbpairing = false;
            Common.NextPage = PageIndex.FormGuide;
            Close();
        }

    }
}
