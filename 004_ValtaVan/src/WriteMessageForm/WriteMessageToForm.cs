/*
 * Shows a checkable list of users fetched from a web service and, on Okay, passes the usernames of
 * the checked rows to a registered callback. The constructor builds the columns, localises their
 * captions, loads the user table and checks the rows whose usernames were passed in. LoadCallback
 * must be called before the user presses Okay. Otherwise m_Flag stays false and Okay only closes
 * the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ValtaVan.Event;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.LanguageData;

namespace ValtaVan.WriteMessageForm
{
    public class WriteMessageToForm : Form
    {
        /// <summary>
        /// Filled by GetAllUserRecords in the constructor and read only there to build the list
        /// rows.
        /// </summary>
        private DataTable m_AllUserTable;

        /// <summary>
        /// Set by LoadCallback. OnOkay raises m_SendMessage only when it is true, which avoids
        /// invoking an event that has no subscriber.
        /// </summary>
        private bool m_Flag;

        private IContainer components = null;
        private Button Cancel;
        private Button OkayButton;
        private ListView m_UserList;
        private ColumnHeader m_UsernameHeader;
        private ColumnHeader m_NameHeader;
        private ColumnHeader m_LastnameHeader;
        private ColumnHeader m_NickHeader;
        private ColumnHeader m_VehicleHeader;
        private ColumnHeader m_LicenseHeader;
        private ColumnHeader m_EmailHeader;
        private ColumnHeader m_PhoneHeader;
        private ColumnHeader m_LanguageHeader;
        private ColumnHeader m_UnitIdHeader;

        /// <summary>
        /// szUsers holds usernames to pre-check. If the web service call fails, an error box is
        /// shown and the list stays empty. Any exception is logged and the form is still
        /// constructed.
        /// </summary>
        public WriteMessageToForm(List<string> szUsers)
        {
            try
            {
                InitializeComponent();
                // Called directly rather than through the Load event, and only after
                // InitializeComponent, because it writes to the buttons and headers created there.
                MainForm_Load(this, new EventArgs());

                m_AllUserTable   = new DataTable();

                m_AllUserTable.TableName = "AllUserTable";
                m_Flag = false;

                string error = string.Empty;
                if (WebServiceInterface.Instance.GetAllUserRecords(ref m_AllUserTable, ref error) == -1)
                {
                    MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                foreach (DataRow row in m_AllUserTable.Rows)
                {
                    // Rows whose column 4 equals "Standard" in any letter case are left out. For
                    // example, with szUsers = {"u1"}, a row with column 1 "u1" and column 4
                    // "Admin" is listed and checked, while one with column 4 "standard" is
                    // skipped.
                    if (string.Compare(row.ItemArray[4].ToString(), "Standard", true) != 0)
                    {
                        ListViewItem item = new ListViewItem(row.ItemArray[1].ToString());
                        // List.Contains compares case-sensitively, so "U1" in szUsers would not
                        // check a row for "u1".
                        item.Checked = szUsers.Contains(row.ItemArray[1].ToString());
                        // Columns 3 and 5 to 12 fill the nine sub-items in the same order as the
                        // headers after the username column. A table with fewer than 13 columns
                        // throws here and is caught below.
                        item.SubItems.Add(row.ItemArray[3].ToString());
                        item.SubItems.Add(row.ItemArray[5].ToString());
                        item.SubItems.Add(row.ItemArray[6].ToString());
                        item.SubItems.Add(row.ItemArray[7].ToString());
                        item.SubItems.Add(row.ItemArray[8].ToString());
                        item.SubItems.Add(row.ItemArray[9].ToString());
                        item.SubItems.Add(row.ItemArray[10].ToString());
                        item.SubItems.Add(row.ItemArray[11].ToString());
                        item.SubItems.Add(row.ItemArray[12].ToString());

                        m_UserList.Items.Add(item);                        
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("unable to initialize form data", ex);
            }
        }

        /// <summary>
        /// Assign language data to
        /// buttons and labels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Each caption is a section/name lookup. If any lookup throws, the remaining
                // captions keep their designer text.
                Text                    = LanguageData.Instance.GetTagFromName("Conversation", "SendMessage");
                OkayButton.Text         = LanguageData.Instance.GetTagFromName("General", "Accept");
                Cancel.Text             = LanguageData.Instance.GetTagFromName("General", "Cancel");
                m_UsernameHeader.Text   = LanguageData.Instance.GetTagFromName("MainForm", "User");
                m_NameHeader.Text       = LanguageData.Instance.GetTagFromName("MainForm", "Name");
                m_LastnameHeader.Text   = LanguageData.Instance.GetTagFromName("MainForm", "Company");
                m_NickHeader.Text       = LanguageData.Instance.GetTagFromName("MainForm", "Address Line 1");
                m_VehicleHeader.Text    = LanguageData.Instance.GetTagFromName("MainForm", "Address Line 2");
                m_LicenseHeader.Text    = LanguageData.Instance.GetTagFromName("MainForm", "Post Code");
                m_EmailHeader.Text      = LanguageData.Instance.GetTagFromName("MainForm", "County");
                m_PhoneHeader.Text      = LanguageData.Instance.GetTagFromName("MainForm", "Country");
                m_LanguageHeader.Text   = LanguageData.Instance.GetTagFromName("MainForm", "Telephone");
                m_UnitIdHeader.Text     = LanguageData.Instance.GetTagFromName("MainForm", "Mobile");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("fill language labels and buttons", ex);                
            }
        }

        /// <summary>
        /// Send message to the
        /// users selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOkay(object sender, EventArgs e)
        {
            try
            {
                if (m_Flag)
                {

                    List<string> users = new List<string>();
                    // The item text is the username from column 1, so that is what the callback
                    // receives.
                    foreach (ListViewItem item in m_UserList.Items)
                    {
                        if (item.Checked)
                        {
                            users.Add(item.Text);
                        }
                    }

                    m_SendMessage(this, new MessageToEventArgs(users));
                    users.Clear();
                }

                // Runs whether or not a callback was registered, so Okay always closes the dialog
                // unless an exception occurs first.
                Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("send message", ex);
            }
        }

        /// <summary>
        /// Close form for exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancel(object sender, EventArgs e)
        {
            // Escape reaches this too, because this button is the form's CancelButton.
            Close();
        }

        /// <summary>
        /// Load callback in form to queued
        /// notification
        /// </summary>
        /// <param name="messageToEvent"></param>
        public void LoadCallback(MessageToEventHandler messageToEvent)
        {
            try
            {
                // Using += means each call adds another subscriber, so calling this twice makes
                // Okay invoke the handler twice.
                m_Flag          = true;
                m_SendMessage   += new MessageToEventHandler(messageToEvent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Load callback in form", ex);
            }
        }

        /// <summary>
        /// Private event with LoadCallback as its only subscriber path.
        /// </summary>
        private event MessageToEventHandler m_SendMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order in AddRange below must match the sub-item order built in the
        /// constructor. OkayButton is the AcceptButton, so Enter runs OnOkay.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WriteMessageToForm));
            this.Cancel = new System.Windows.Forms.Button();
            this.OkayButton = new System.Windows.Forms.Button();
            this.m_UserList = new System.Windows.Forms.ListView();
            this.m_UsernameHeader = new System.Windows.Forms.ColumnHeader();
            this.m_NameHeader = new System.Windows.Forms.ColumnHeader();
            this.m_LastnameHeader = new System.Windows.Forms.ColumnHeader();
            this.m_NickHeader = new System.Windows.Forms.ColumnHeader();
            this.m_VehicleHeader = new System.Windows.Forms.ColumnHeader();
            this.m_LicenseHeader = new System.Windows.Forms.ColumnHeader();
            this.m_EmailHeader = new System.Windows.Forms.ColumnHeader();
            this.m_PhoneHeader = new System.Windows.Forms.ColumnHeader();
            this.m_LanguageHeader = new System.Windows.Forms.ColumnHeader();
            this.m_UnitIdHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(665, 343);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // OkayButton
            // 
            this.OkayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkayButton.Location = new System.Drawing.Point(584, 343);
            this.OkayButton.Name = "OkayButton";
            this.OkayButton.Size = new System.Drawing.Size(75, 23);
            this.OkayButton.TabIndex = 1;
            this.OkayButton.Text = "Okay";
            this.OkayButton.UseVisualStyleBackColor = true;
            this.OkayButton.Click += new System.EventHandler(this.OnOkay);
            // 
            // m_UserList
            // 
            this.m_UserList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UserList.CheckBoxes = true;
            this.m_UserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_UsernameHeader,
            this.m_NameHeader,
            this.m_LastnameHeader,
            this.m_NickHeader,
            this.m_VehicleHeader,
            this.m_LicenseHeader,
            this.m_EmailHeader,
            this.m_PhoneHeader,
            this.m_LanguageHeader,
            this.m_UnitIdHeader});
            this.m_UserList.Location = new System.Drawing.Point(13, 13);
            this.m_UserList.Name = "m_UserList";
            this.m_UserList.Size = new System.Drawing.Size(727, 315);
            this.m_UserList.TabIndex = 3;
            this.m_UserList.UseCompatibleStateImageBehavior = false;
            this.m_UserList.View = System.Windows.Forms.View.Details;
            // 
            // m_UsernameHeader
            // 
            this.m_UsernameHeader.Text = "username";
            // 
            // m_NameHeader
            // 
            this.m_NameHeader.Text = "name";
            this.m_NameHeader.Width = 73;
            // 
            // m_LastnameHeader
            // 
            this.m_LastnameHeader.Text = "lastname";
            // 
            // m_NickHeader
            // 
            this.m_NickHeader.Text = "nap";
            // 
            // m_VehicleHeader
            // 
            this.m_VehicleHeader.Text = "vehicle";
            // 
            // m_LicenseHeader
            // 
            this.m_LicenseHeader.Text = "license";
            this.m_LicenseHeader.Width = 67;
            // 
            // m_EmailHeader
            // 
            this.m_EmailHeader.Text = "email";
            // 
            // m_PhoneHeader
            // 
            this.m_PhoneHeader.Text = "phone";
            // 
            // m_LanguageHeader
            // 
            this.m_LanguageHeader.Text = "language";
            this.m_LanguageHeader.Width = 70;
            // 
            // m_UnitIdHeader
            // 
            this.m_UnitIdHeader.Text = "Unit ID";
            // 
            // WriteMessageToForm
            // 
            this.AcceptButton = this.OkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(752, 378);
            this.Controls.Add(this.m_UserList);
            this.Controls.Add(this.OkayButton);
            this.Controls.Add(this.Cancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WriteMessageToForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send Message";
            this.ResumeLayout(false);

        }
    }
}
