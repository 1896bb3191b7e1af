using System;

namespace WirelessDevicePairingUtility
{
    partial class FormPairingEnd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }   
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPairingEnd));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelmessage = new System.Windows.Forms.Label();
            this.buttonClose = new CustomerFirmwareUpdater.MyButton();
            this.myButtonstartagain = new CustomerFirmwareUpdater.MyButton();
            this.labeldev2 = new System.Windows.Forms.Label();
            this.labeldev1 = new System.Windows.Forms.Label();
            this.labeldevupdatenew = new System.Windows.Forms.Label();
            this.labelupdatefinish = new System.Windows.Forms.Label();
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
            this.labelHeader.Text = "IXTELIN MANO\'WAR FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseMove);
            // 
            // labelmessage
            // 
            this.labelmessage.BackColor = System.Drawing.Color.Transparent;
            this.labelmessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelmessage.ForeColor = System.Drawing.Color.White;
            this.labelmessage.ImageKey = "(none)";
            this.labelmessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelmessage.Location = new System.Drawing.Point(0, 410);
            this.labelmessage.Name = "labelmessage";
            this.labelmessage.Size = new System.Drawing.Size(730, 37);
            this.labelmessage.TabIndex = 7;
            this.labelmessage.Text = "Pairing Success";
            this.labelmessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelmessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseDown);
            this.labelmessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseMove);
            // 
            // buttonClose
            // 
            this.buttonClose.AutoSize = true;
            this.buttonClose.BackColor = System.Drawing.Color.White;
            this.buttonClose.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_update_normal;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonClose.EnabledSet = true;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonClose.ForeColor = System.Drawing.Color.White;
            this.buttonClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonClose.Location = new System.Drawing.Point(590, 502);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 30);
            this.buttonClose.TabIndex = 26;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "NEXT";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.buttonClose.MouseEnter += new System.EventHandler(this.buttonClose_MouseEnter);
            this.buttonClose.MouseLeave += new System.EventHandler(this.buttonClose_MouseLeave);
            // 
            // myButtonstartagain
            // 
            this.myButtonstartagain.AutoSize = true;
            this.myButtonstartagain.BackColor = System.Drawing.Color.White;
            this.myButtonstartagain.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.button_cancel_normal;
            this.myButtonstartagain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myButtonstartagain.Cursor = System.Windows.Forms.Cursors.Default;
            this.myButtonstartagain.EnabledSet = true;
            this.myButtonstartagain.FlatAppearance.BorderSize = 0;
            this.myButtonstartagain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonstartagain.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.myButtonstartagain.ForeColor = System.Drawing.Color.White;
            this.myButtonstartagain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.myButtonstartagain.Location = new System.Drawing.Point(452, 502);
            this.myButtonstartagain.Margin = new System.Windows.Forms.Padding(0);
            this.myButtonstartagain.Name = "myButtonstartagain";
            this.myButtonstartagain.Size = new System.Drawing.Size(116, 30);
            this.myButtonstartagain.TabIndex = 33;
            this.myButtonstartagain.TabStop = false;
            this.myButtonstartagain.Text = "START AGAIN";
            this.myButtonstartagain.UseVisualStyleBackColor = false;
            this.myButtonstartagain.Visible = false;
            this.myButtonstartagain.Click += new System.EventHandler(this.myButtonstartagain_Click);
            this.myButtonstartagain.MouseEnter += new System.EventHandler(this.myButtonstartagain_MouseEnter);
            this.myButtonstartagain.MouseLeave += new System.EventHandler(this.myButtonstartagain_MouseLeave);
            // 
            // labeldev2
            // 
            this.labeldev2.BackColor = System.Drawing.Color.Transparent;
            this.labeldev2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeldev2.Location = new System.Drawing.Point(35, 212);
            this.labeldev2.Margin = new System.Windows.Forms.Padding(0);
            this.labeldev2.Name = "labeldev2";
            this.labeldev2.Size = new System.Drawing.Size(648, 26);
            this.labeldev2.TabIndex = 37;
            this.labeldev2.Visible = false;
            // 
            // labeldev1
            // 
            this.labeldev1.BackColor = System.Drawing.Color.Transparent;
            this.labeldev1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeldev1.Location = new System.Drawing.Point(35, 181);
            this.labeldev1.Margin = new System.Windows.Forms.Padding(0);
            this.labeldev1.Name = "labeldev1";
            this.labeldev1.Size = new System.Drawing.Size(648, 26);
            this.labeldev1.TabIndex = 36;
            this.labeldev1.Visible = false;
            // 
            // labeldevupdatenew
            // 
            this.labeldevupdatenew.BackColor = System.Drawing.Color.Transparent;
            this.labeldevupdatenew.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeldevupdatenew.Location = new System.Drawing.Point(35, 145);
            this.labeldevupdatenew.Margin = new System.Windows.Forms.Padding(0);
            this.labeldevupdatenew.Name = "labeldevupdatenew";
            this.labeldevupdatenew.Size = new System.Drawing.Size(694, 26);
            this.labeldevupdatenew.TabIndex = 35;
            this.labeldevupdatenew.Visible = false;
            // 
            // labelupdatefinish
            // 
            this.labelupdatefinish.BackColor = System.Drawing.Color.Transparent;
            this.labelupdatefinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelupdatefinish.Location = new System.Drawing.Point(35, 104);
            this.labelupdatefinish.Margin = new System.Windows.Forms.Padding(0);
            this.labelupdatefinish.Name = "labelupdatefinish";
            this.labelupdatefinish.Size = new System.Drawing.Size(648, 26);
            this.labelupdatefinish.TabIndex = 34;
            this.labelupdatefinish.Visible = false;
            // 
            // FormPairingEnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::WirelessDevicePairingUtility.Properties.Resources.lanceheadwireless;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.labeldev2);
            this.Controls.Add(this.labeldev1);
            this.Controls.Add(this.labeldevupdatenew);
            this.Controls.Add(this.labelupdatefinish);
            this.Controls.Add(this.myButtonstartagain);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelmessage);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPairingEnd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormPairingEnd";
            this.Load += new System.EventHandler(this.FormPairingEnd_Load);
            this.Shown += new System.EventHandler(this.FormPairingEnd_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPairingEnd_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelmessage;
        private CustomerFirmwareUpdater.MyButton buttonClose;
        private CustomerFirmwareUpdater.MyButton myButtonstartagain;
        private System.Windows.Forms.Label labeldev2;
        private System.Windows.Forms.Label labeldev1;
        private System.Windows.Forms.Label labeldevupdatenew;
        private System.Windows.Forms.Label labelupdatefinish;
    }
}
