/*
 * Shows a small borderless "please wait" window. Its status bar shows the time elapsed since the
 * window loaded. On load it resets the counter, fills in localized text and starts a timer; each
 * tick advances the counter and reformats the status text. SetText and Close may be called from
 * another thread and run on the UI thread through Invoke. Ctrl+F2 and Ctrl+F3 pass the form's Tag
 * string to a help launcher and a system message log.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.SystemMessageData;


namespace ValtaVan.PleaseWaitForm
{
    public class PleaseWaitForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel stInformation;
        private Timer mTimer;
        private ToolStripStatusLabel stElapse;
        private Label marQueeText;

        /// <summary>
        /// Close(bool) stores its argument here. The FormClosing handler in this form does not read
        /// it.
        /// </summary>
        private bool mbKeepBeingClosed = false;
        /// <summary>
        /// Counts seconds, rising by 0.1 on each timer tick.
        /// </summary>
        private float mfElapseTime = 0.0F;

        public PleaseWaitForm()
        {
            mbKeepBeingClosed = false;
            InitializeComponent();
            mfElapseTime = 0.0F;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The timer's Interval is left unset, so it uses the WinForms
        /// default. KeyPreview makes the form receive key presses before its child controls do.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.stElapse = new System.Windows.Forms.ToolStripStatusLabel();
            this.stInformation = new System.Windows.Forms.ToolStripStatusLabel();
            this.mTimer = new System.Windows.Forms.Timer(this.components);
            this.marQueeText = new System.Windows.Forms.Label();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.DimGray;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stElapse,
            this.stInformation});
            this.statusStrip1.Location = new System.Drawing.Point(0, 50);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(251, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // stElapse
            // 
            this.stElapse.Name = "stElapse";
            this.stElapse.Size = new System.Drawing.Size(171, 17);
            this.stElapse.Spring = true;
            // 
            // stInformation
            // 
            this.stInformation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stInformation.ForeColor = System.Drawing.Color.White;
            this.stInformation.Name = "stInformation";
            this.stInformation.Size = new System.Drawing.Size(65, 17);
            this.stInformation.Text = "Information";
            // 
            // mTimer
            // 
            this.mTimer.Tick += new System.EventHandler(this.mTimer_Tick);
            // 
            // marQueeText
            // 
            this.marQueeText.BackColor = System.Drawing.Color.White;
            this.marQueeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marQueeText.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marQueeText.ForeColor = System.Drawing.Color.Black;
            this.marQueeText.Location = new System.Drawing.Point(0, 0);
            this.marQueeText.Name = "marQueeText";
            this.marQueeText.Size = new System.Drawing.Size(251, 50);
            this.marQueeText.TabIndex = 2;
            this.marQueeText.Text = "Please wait...";
            this.marQueeText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PleaseWaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.ClientSize = new System.Drawing.Size(251, 72);
            this.ControlBox = false;
            this.Controls.Add(this.marQueeText);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PleaseWaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "calveren_please_wait_title_wmp";
            this.Text = "Please wait";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PleaseWaitForm_FormClosing);
            this.Load += new System.EventHandler(this.PleaseWaitForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PleaseWaitForm_KeyDown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The counter is reset here, not only in the constructor, so the clock starts at zero each
        /// time the form loads. The timer starts only after the labels have their localized text.
        /// </summary>
        private void PleaseWaitForm_Load(object sender, EventArgs e)
        {
            try
            {
                mfElapseTime = 0.0F;
                this.stInformation.Text = "Information";
                this.LanguageUpdate(this, new EventArgs());
                mTimer.Enabled = true;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("PleaseWaitForm.PleaseWaitForm_Load", ex);
            }
        }

        /// <summary>
        /// Each lookup passes an English default, which is used when the language data has no entry
        /// for the name.
        /// </summary>
        private void LanguageUpdate(object sender, EventArgs e)
        {
            try
            {
                this.stInformation.Text = LanguageData.Instance.GetTagFromName("calveren_tag_information", "Information");
                this.marQueeText.Text = LanguageData.Instance.GetTagFromName("calveren_please_wait_wmp", "Please wait...");
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("PleaseWaitForm.LanguageUpdate", ex);
            }
        }

        /// <summary>
        /// Sets the window title, not the centre label. When called from another thread before the
        /// window handle exists, it returns without doing anything, because Invoke needs a handle.
        /// </summary>
        public void SetText(string szText)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (!this.IsHandleCreated)
                    {
                        return;
                    }

                    MethodInvoker method = delegate
                    {
                        this.Text = szText;
                    };

                    this.Invoke(method);
                }
                else
                {
                    this.Text = szText;
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("PleaseWaitForm.SetText", ex);
            }
        }

        /// <summary>
        /// Only Ctrl combinations are handled. The Tag value set in InitializeComponent is the key
        /// sent to both help and the message log.
        /// </summary>
        private void PleaseWaitForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Control)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        CALVERENCommon.Utilities.Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        // Writes the Tag as an information message, followed by a divider line.
                        SytemMessageData.Instance.Text(this.Tag.ToString(), SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("PleaseWaitForm.PleaseWaitForm_KeyDown", ex);
            }
        }

        /// <summary>
        /// Whichever thread calls it, the timer is stopped before the form closes, so no tick
        /// updates the labels during the close.
        /// </summary>
        public void Close(bool bClose)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (!this.IsHandleCreated)
                    {
                        return;
                    }

                    MethodInvoker method = delegate
                    {
                        this.mbKeepBeingClosed = bClose;
                        this.mTimer.Enabled = false;
                        this.Close();
                    };

                    // Invoke blocks until the delegate has run on the UI thread. Its return value
                    // is not used.
                    var results = this.Invoke(method);

                }
                else
                {
                    this.mbKeepBeingClosed = bClose;
                    this.mTimer.Enabled = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("PleaseWaitForm.Close", ex);
            }
        }

        private void PleaseWaitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Splits the seconds into hours, minutes, seconds and tenths. For example, 3725.5 gives
        /// 3725.5/3600 = 1 hour, (3725.5 % 3600)/60 = 2 minutes, 125.5 % 60 = 5 seconds and tenth
        /// 5, shown as "01:02:05.5".
        /// </summary>
        private void mTimer_Tick(object sender, EventArgs e)
        {
            mfElapseTime += 0.1F;

            int n1 = (int)(mfElapseTime / (60.0F * 60.0F));
            int n2 = (int)((mfElapseTime % 3600.0F) / 60.0F);
            int n3 = (int)((mfElapseTime % 3600.0F) % 60.0F);

            // Takes the fractional part and scales it to a single digit from 0 to 9. The cast
            // truncates, so a value just under a whole tenth falls to the lower digit.
            int nm = (int)((mfElapseTime - (int)(mfElapseTime)) * 10.0F);

            stInformation.Text = String.Format("{0:00}:{1:00}:{2:00}.{3}", n1, n2, n3, 
                nm.ToString("0"));
        }




    }
}
