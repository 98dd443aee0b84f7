namespace ValtaVan.UserAccountForm
{
    //==============================================================================
    // The account page's controls. Each control has one name, the one most of
    // the pieces use; the handlers are the pieces' own. Captions without a value
    // the user has (first and last name, web, additional information, time zone),
    // the inbox buttons the pieces give no action (archive, delete all, the two
    // folder deletes and the drop-down that enables them) and the copy menu item
    // are built but not shown.
    //==============================================================================
    partial class UserAccountForm
    {
        //===========================================================================
        // A list header with the tip text SetLanguages gives it; a ListView shows
        // no tips for its headers, so the text is only kept
        //===========================================================================
        private class TipColumnHeader : System.Windows.Forms.ColumnHeader
        {
            public string ToolTipText = string.Empty;
        }

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl mAccountTabControl;
        private System.Windows.Forms.TabPage tabPageAccountInformation;
        private System.Windows.Forms.TabPage tabPageViewAllMessages;
        private System.Windows.Forms.TabPage tabPageFrequencyReports;
        private System.Windows.Forms.ToolTip mTipAdministrator;
        private System.Timers.Timer timerMessage;
        private System.Windows.Forms.ImageList imageListMessageType;
        private System.Drawing.Font fontRead;
        private System.Windows.Forms.Panel mAccountDetailsPanel;
        private System.Windows.Forms.Panel mWarrantyPanel;
        private System.Windows.Forms.Panel mWarrantyButtonsPanel;
        private System.Windows.Forms.Panel mMessageButtonsPanel;
        private System.Windows.Forms.Panel mCasesPanel;

        // Account information: captions and values
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label UserNameLabel;
        private System.Windows.Forms.Label labelEmailAddress;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.Label ShowPasswordToggle;
        private System.Windows.Forms.LinkLabel linkLabelChangePassword;
        private System.Windows.Forms.Label labelEcerts;
        private System.Windows.Forms.Label EcertsLabel;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.Label CompanyLabel;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.Label AddressLabel;
        private System.Windows.Forms.Label labelTelephone;
        private System.Windows.Forms.Label TelephoneLabel;
        private System.Windows.Forms.Label labelCell;
        private System.Windows.Forms.Label MobileLabel;
        private System.Windows.Forms.Label labelNotification;
        private System.Windows.Forms.Label NotificationLabel;
        private System.Windows.Forms.Label labelMarketing;
        private System.Windows.Forms.Label MarketingNotificationLabel;
        private System.Windows.Forms.Label labelReceiveTickets;
        private System.Windows.Forms.Label ReceiveSupportCustomerTickets;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.Label labelLastName;
        private System.Windows.Forms.Label labelWeb;
        private System.Windows.Forms.Label labelAdditionalInfo;
        private System.Windows.Forms.Label labelTimeZone;

        // Account information: links
        private System.Windows.Forms.LinkLabel EditAccountLinkLabel;
        private System.Windows.Forms.LinkLabel UserGuideLinkLabel;
        private System.Windows.Forms.LinkLabel DeleteAccountLinkLabel;
        private System.Windows.Forms.LinkLabel ServiceRequestLabel;
        private System.Windows.Forms.LinkLabel CustomerSupportRequest;

        // Account information: extended warranty
        private System.Windows.Forms.Label labelExtendedWarranty;
        private System.Windows.Forms.ColumnHeader columnHeaderSerialNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderPurchaseDate;
        private System.Windows.Forms.ColumnHeader columnHeaderRegistrationDate;
        private System.Windows.Forms.ColumnHeader columnHeaderWarrantyID;
        private System.Windows.Forms.ColumnHeader columnHeaderWarrantyUser;
        private System.Windows.Forms.Button AddExtendedWarrantyButton;
        private System.Windows.Forms.Button DeleteExtendedWarrantyButton;
        private System.Windows.Forms.Button ViewExtendedWarrantyButton;

        // Messages
        private System.Windows.Forms.Label labelInbox;
        private TipColumnHeader columnHeaderMessage;
        private TipColumnHeader columnHeaderFrom;
        private TipColumnHeader columnHeaderSubjected;
        private System.Windows.Forms.ColumnHeader columnHeaderSent;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderID;
        private System.Windows.Forms.ColumnHeader columnHeaderMessageID;
        private System.Windows.Forms.ColumnHeader columnHeaderBody;
        private System.Windows.Forms.ColumnHeader columnHeaderEmpty;
        private System.Windows.Forms.ContextMenuStrip mMessageContextMenu;
        private System.Windows.Forms.ToolStripMenuItem prMailMessageToolStripMenuItem;
        private System.Windows.Forms.Button ViewEmailButton;
        private System.Windows.Forms.Button buttonUserInboxEmail;
        private System.Windows.Forms.Button buttonUserInboxDelete;
        private System.Windows.Forms.Button MarkAsReadButton;
        private System.Windows.Forms.Button MarkAsUnreadButton;
        private System.Windows.Forms.Button PrintMessageButton;
        private System.Windows.Forms.Button recoverButton;
        private System.Windows.Forms.Button RefreshMessagesButton;
        private System.Windows.Forms.Button buttonUserInboxArchive;
        private System.Windows.Forms.Button DeleteSelectedButton;
        private System.Windows.Forms.Button DeleteAllButton;
        private System.Windows.Forms.Button DeleteAllFolderMessages;
        private System.Windows.Forms.Button DeleteEmailFromFolder;

        // Frequency reports
        private System.Windows.Forms.Label labelUserCasesJustStarted;
        private System.Windows.Forms.Label labelUserCasesAssociated;
        private System.Windows.Forms.Label labelUserCasesManagedForOthers;
        private System.Windows.Forms.Label labelUserCasesManagedByOthers;
        private System.Windows.Forms.ListView listViewFrequencyReport;
        private System.Windows.Forms.ColumnHeader columnHeaderCaseNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderCaseName;
        private System.Windows.Forms.ColumnHeader columnHeaderLicenseeName;
        private System.Windows.Forms.ColumnHeader columnHeaderFrequency;
        private System.Windows.Forms.ColumnHeader columnHeaderFrequencies;
        private System.Windows.Forms.ColumnHeader columnHeaderLocations;

        // Headers SetLanguages names of lists this page does not show
        private TipColumnHeader columnHeaderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderGroupName;
        private TipColumnHeader columnHeaderName;
        private TipColumnHeader columnHeaderFirstName;
        private TipColumnHeader columnHeaderLastName;
        private TipColumnHeader columnHeaderRole;
        private TipColumnHeader columnHeaderOrganization;
        private System.Windows.Forms.ColumnHeader columnHeaderFeature;
        private TipColumnHeader columnHeaderEnabled;
        private TipColumnHeader columnHeaderactivationStatus;
        private TipColumnHeader columnHeaderAccessLevel;
        #endregion

        #region Component Designer generated code
        private System.Windows.Forms.Label NewLabel(string szName, string szText, int nX, int nY, int nWidth, int nHeight)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Location = new System.Drawing.Point(nX, nY);
            label.Name = szName;
            label.Size = new System.Drawing.Size(nWidth, nHeight);
            label.Text = szText;
            return label;
        }

        private System.Windows.Forms.LinkLabel NewLink(string szName, string szText, int nX, int nY)
        {
            System.Windows.Forms.LinkLabel link = new System.Windows.Forms.LinkLabel();
            link.AutoSize = true;
            link.Location = new System.Drawing.Point(nX, nY);
            link.Name = szName;
            link.Text = szText;
            return link;
        }

        private System.Windows.Forms.Button NewButton(string szName, string szText, int nX, int nY, int nWidth)
        {
            System.Windows.Forms.Button button = new System.Windows.Forms.Button();
            button.Location = new System.Drawing.Point(nX, nY);
            button.Name = szName;
            button.Size = new System.Drawing.Size(nWidth, 23);
            button.Text = szText;
            button.UseVisualStyleBackColor = true;
            return button;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mAccountTabControl = new System.Windows.Forms.TabControl();
            this.tabPageAccountInformation = new System.Windows.Forms.TabPage();
            this.tabPageViewAllMessages = new System.Windows.Forms.TabPage();
            this.tabPageFrequencyReports = new System.Windows.Forms.TabPage();
            this.mTipAdministrator = new System.Windows.Forms.ToolTip(this.components);
            this.timerMessage = new System.Timers.Timer();
            this.imageListMessageType = new System.Windows.Forms.ImageList(this.components);
            this.fontRead = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular);
            this.prPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.prPrintDialog = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.timerMessage)).BeginInit();
            this.mAccountTabControl.SuspendLayout();
            this.tabPageAccountInformation.SuspendLayout();
            this.tabPageViewAllMessages.SuspendLayout();
            this.tabPageFrequencyReports.SuspendLayout();
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(850, 440);
            this.mAccountTabControl.Location = new System.Drawing.Point(0, 0);
            this.mAccountTabControl.Size = new System.Drawing.Size(850, 440);
            this.tabPageAccountInformation.Location = new System.Drawing.Point(4, 22);
            this.tabPageAccountInformation.Size = new System.Drawing.Size(842, 414);
            this.tabPageViewAllMessages.Location = new System.Drawing.Point(4, 22);
            this.tabPageViewAllMessages.Size = new System.Drawing.Size(842, 414);
            this.tabPageFrequencyReports.Location = new System.Drawing.Point(4, 22);
            this.tabPageFrequencyReports.Size = new System.Drawing.Size(842, 414);
            // 
            // Account information: captions and values
            // 
            this.labelUserName = NewLabel("labelUserName", "User Name:", 12, 0, 120, 32);
            this.UserNameLabel = NewLabel("UserNameLabel", "", 138, 12, 260, 18);
            this.labelEmailAddress = NewLabel("labelEmailAddress", "Email Address:", 12, 36, 120, 18);
            this.EmailLabel = NewLabel("EmailLabel", "", 138, 36, 260, 18);
            this.labelPassword = NewLabel("labelPassword", "Password:", 12, 60, 120, 18);
            this.PasswordLabel = NewLabel("PasswordLabel", "", 138, 60, 140, 18);
            this.ShowPasswordToggle = NewLabel("ShowPasswordToggle", "Show", 284, 60, 40, 18);
            this.ShowPasswordToggle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ShowPasswordToggle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ShowPasswordToggle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShowPasswordToggle_OnMouseDown);
            this.ShowPasswordToggle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShowPasswordToggle_OnMouseUp);
            this.linkLabelChangePassword = NewLink("linkLabelChangePassword", "Change", 334, 60);
            this.linkLabelChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EditAccountLinkLabel_LinkClicked2);
            this.labelEcerts = NewLabel("labelEcerts", "eCerts:", 12, 84, 120, 18);
            this.EcertsLabel = NewLabel("EcertsLabel", "", 138, 84, 260, 18);
            this.labelCompany = NewLabel("labelCompany", "Company:", 12, 108, 120, 18);
            this.CompanyLabel = NewLabel("CompanyLabel", "", 138, 108, 260, 18);
            this.labelAddress = NewLabel("labelAddress", "Address:", 12, 132, 120, 18);
            this.AddressLabel = NewLabel("AddressLabel", "", 138, 132, 260, 80);
            this.labelTelephone = NewLabel("labelTelephone", "Telephone:", 12, 216, 120, 18);
            this.TelephoneLabel = NewLabel("TelephoneLabel", "", 138, 216, 260, 18);
            this.labelCell = NewLabel("labelCell", "Cell:", 12, 240, 120, 18);
            this.MobileLabel = NewLabel("MobileLabel", "", 138, 240, 260, 18);
            this.labelNotification = NewLabel("labelNotification", "Notifications:", 12, 264, 120, 18);
            this.NotificationLabel = NewLabel("NotificationLabel", "", 138, 264, 260, 18);
            this.labelMarketing = NewLabel("labelMarketing", "Marketing:", 12, 288, 120, 18);
            this.MarketingNotificationLabel = NewLabel("MarketingNotificationLabel", "", 138, 288, 260, 18);
            this.labelReceiveTickets = NewLabel("labelReceiveTickets", "Support tickets:", 12, 312, 120, 18);
            this.ReceiveSupportCustomerTickets = NewLabel("ReceiveSupportCustomerTickets", "", 138, 312, 260, 18);
            this.labelFirstName = NewLabel("labelFirstName", "First Name:", 12, 336, 120, 18);
            this.labelLastName = NewLabel("labelLastName", "Last Name:", 12, 336, 120, 18);
            this.labelWeb = NewLabel("labelWeb", "Web:", 12, 336, 120, 18);
            this.labelAdditionalInfo = NewLabel("labelAdditionalInfo", "Additional Info:", 12, 336, 120, 18);
            this.labelTimeZone = NewLabel("labelTimeZone", "Time Zone:", 12, 336, 120, 18);
            this.labelFirstName.Visible = false;
            this.labelLastName.Visible = false;
            this.labelWeb.Visible = false;
            this.labelAdditionalInfo.Visible = false;
            this.labelTimeZone.Visible = false;
            // 
            // Account information: links
            // 
            this.EditAccountLinkLabel = NewLink("EditAccountLinkLabel", "Edit account details", 12, 350);
            this.EditAccountLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EditAccountLinkLabel_LinkClicked2);
            this.UserGuideLinkLabel = NewLink("UserGuideLinkLabel", "User guide", 150, 350);
            this.UserGuideLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EditAccountLinkLabel_LinkClicked);
            this.DeleteAccountLinkLabel = NewLink("DeleteAccountLinkLabel", "Delete account", 250, 350);
            this.DeleteAccountLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DeleteAccount_LinkClicked);
            this.ServiceRequestLabel = NewLink("ServiceRequestLabel", "Service request", 12, 376);
            this.ServiceRequestLabel.Click += new System.EventHandler(this.ServiceRequestLabel_Click);
            this.CustomerSupportRequest = NewLink("CustomerSupportRequest", "Customer support", 150, 376);
            this.CustomerSupportRequest.Click += new System.EventHandler(this.CustomerSupportRequest_Click);
            // 
            // Account information: extended warranty
            // 
            this.labelExtendedWarranty = NewLabel("labelExtendedWarranty", "Extended warranty", 0, 0, 300, 22);
            this.columnHeaderSerialNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSerialNumber.Text = "Serial number";
            this.columnHeaderSerialNumber.Width = 160;
            this.columnHeaderPurchaseDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPurchaseDate.Text = "Purchased";
            this.columnHeaderPurchaseDate.Width = 100;
            this.columnHeaderRegistrationDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRegistrationDate.Text = "Registered";
            this.columnHeaderRegistrationDate.Width = 100;
            this.columnHeaderWarrantyID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWarrantyID.Text = "ID";
            this.columnHeaderWarrantyUser = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWarrantyUser.Text = "User";
            this.ExtWarListView = new System.Windows.Forms.ListView();
            this.ExtWarListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtWarListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSerialNumber,
            this.columnHeaderPurchaseDate,
            this.columnHeaderRegistrationDate});
            this.ExtWarListView.FullRowSelect = true;
            this.ExtWarListView.HideSelection = false;
            this.ExtWarListView.Name = "ExtWarListView";
            this.ExtWarListView.Size = new System.Drawing.Size(400, 300);
            this.ExtWarListView.TabIndex = 10;
            this.ExtWarListView.UseCompatibleStateImageBehavior = false;
            this.ExtWarListView.View = System.Windows.Forms.View.Details;
            this.ExtWarListView.SelectedIndexChanged += new System.EventHandler(this.FavouritesListView_SelectionChanged);
            this.AddExtendedWarrantyButton = NewButton("AddExtendedWarrantyButton", "Register...", 0, 5, 90);
            this.AddExtendedWarrantyButton.Click += new System.EventHandler(this.AddExtendedWarrantyRecordClick);
            this.DeleteExtendedWarrantyButton = NewButton("DeleteExtendedWarrantyButton", "Delete", 96, 5, 90);
            this.DeleteExtendedWarrantyButton.Enabled = false;
            this.DeleteExtendedWarrantyButton.Click += new System.EventHandler(this.DeleteExtendedWarrantyListClick);
            this.ViewExtendedWarrantyButton = NewButton("ViewExtendedWarrantyButton", "Information", 192, 5, 90);
            this.ViewExtendedWarrantyButton.Click += new System.EventHandler(this.ViewExtendedWarrantyRecordClick);
            // 
            // tabPageAccountInformation
            // 
            this.labelExtendedWarranty.Dock = System.Windows.Forms.DockStyle.Top;
            this.mWarrantyButtonsPanel = new System.Windows.Forms.Panel();
            this.mWarrantyButtonsPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.AddExtendedWarrantyButton, this.DeleteExtendedWarrantyButton, this.ViewExtendedWarrantyButton});
            this.mWarrantyButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mWarrantyButtonsPanel.Name = "mWarrantyButtonsPanel";
            this.mWarrantyButtonsPanel.Size = new System.Drawing.Size(400, 34);
            this.mWarrantyPanel = new System.Windows.Forms.Panel();
            this.mWarrantyPanel.Controls.Add(this.ExtWarListView);
            this.mWarrantyPanel.Controls.Add(this.mWarrantyButtonsPanel);
            this.mWarrantyPanel.Controls.Add(this.labelExtendedWarranty);
            this.mWarrantyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mWarrantyPanel.Name = "mWarrantyPanel";
            this.mWarrantyPanel.Padding = new System.Windows.Forms.Padding(0, 8, 8, 0);
            this.mAccountDetailsPanel = new System.Windows.Forms.Panel();
            this.mAccountDetailsPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.labelUserName, this.UserNameLabel, this.labelEmailAddress, this.EmailLabel,
            this.labelPassword, this.PasswordLabel, this.ShowPasswordToggle, this.linkLabelChangePassword,
            this.labelEcerts, this.EcertsLabel, this.labelCompany, this.CompanyLabel, this.labelAddress, this.AddressLabel,
            this.labelTelephone, this.TelephoneLabel, this.labelCell, this.MobileLabel,
            this.labelNotification, this.NotificationLabel, this.labelMarketing, this.MarketingNotificationLabel,
            this.labelReceiveTickets, this.ReceiveSupportCustomerTickets,
            this.labelFirstName, this.labelLastName, this.labelWeb, this.labelAdditionalInfo, this.labelTimeZone,
            this.EditAccountLinkLabel, this.UserGuideLinkLabel, this.DeleteAccountLinkLabel, this.ServiceRequestLabel, this.CustomerSupportRequest});
            this.mAccountDetailsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.mAccountDetailsPanel.Name = "mAccountDetailsPanel";
            this.mAccountDetailsPanel.Size = new System.Drawing.Size(420, 414);
            this.tabPageAccountInformation.Controls.Add(this.mWarrantyPanel);
            this.tabPageAccountInformation.Controls.Add(this.mAccountDetailsPanel);
            this.tabPageAccountInformation.Name = "tabPageAccountInformation";
            this.tabPageAccountInformation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAccountInformation.TabIndex = 0;
            this.tabPageAccountInformation.Text = "Account Information";
            this.tabPageAccountInformation.UseVisualStyleBackColor = true;
            // 
            // Messages: the list and its menu
            // 
            this.labelInbox = NewLabel("labelInbox", "Inbox (total: ", 0, 0, 600, 24);
            this.columnHeaderMessage = new TipColumnHeader();
            this.columnHeaderMessage.Text = "Message";
            this.columnHeaderMessage.Width = 60;
            this.columnHeaderFrom = new TipColumnHeader();
            this.columnHeaderFrom.Text = "From";
            this.columnHeaderFrom.Width = 180;
            this.columnHeaderSubjected = new TipColumnHeader();
            this.columnHeaderSubjected.Text = "Subject";
            this.columnHeaderSubjected.Width = 280;
            this.columnHeaderSent = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSent.Text = "Sent";
            this.columnHeaderSent.Width = 140;
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 70;
            this.columnHeaderID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderID.Text = "ID";
            this.columnHeaderMessageID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMessageID.Text = "Message ID";
            this.columnHeaderBody = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBody.Text = "Body";
            this.columnHeaderEmpty = new System.Windows.Forms.ColumnHeader();
            this.prReadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Mark as read", null, new System.EventHandler(this.ReadToolStripMenuItemClick));
            this.prUnreadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Mark as unread", null, new System.EventHandler(this.UnreadToolStripMenuItemClick));
            this.prDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Delete", null, new System.EventHandler(this.DeleteToolStripMenuItemClick));
            this.prPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Print", null, new System.EventHandler(this.PrintTootStripMenuItemClick));
            this.prCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Copy");
            this.prCopyToolStripMenuItem.Visible = false;
            this.prMailMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("New message", null, new System.EventHandler(this.WriteMessageForm_Click));
            this.mMessageContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mMessageContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.prReadToolStripMenuItem,
            this.prUnreadToolStripMenuItem,
            this.prDeleteToolStripMenuItem,
            this.prPrintToolStripMenuItem,
            this.prCopyToolStripMenuItem,
            this.prMailMessageToolStripMenuItem});
            this.mMessageContextMenu.Name = "mMessageContextMenu";
            this.mMessageContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ExtWarListSelectedIndexChange);
            this.MessagesListView = new System.Windows.Forms.ListView();
            this.MessagesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MessagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderMessage,
            this.columnHeaderFrom,
            this.columnHeaderSubjected,
            this.columnHeaderSent,
            this.columnHeaderStatus});
            this.MessagesListView.ContextMenuStrip = this.mMessageContextMenu;
            this.MessagesListView.FullRowSelect = true;
            this.MessagesListView.HideSelection = false;
            this.MessagesListView.Name = "MessagesListView";
            this.MessagesListView.Size = new System.Drawing.Size(820, 300);
            this.MessagesListView.SmallImageList = this.imageListMessageType;
            this.MessagesListView.TabIndex = 0;
            this.MessagesListView.UseCompatibleStateImageBehavior = false;
            this.MessagesListView.View = System.Windows.Forms.View.Details;
            this.MessagesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.UserMessagesListColumnClick);
            this.MessagesListView.SelectedIndexChanged += new System.EventHandler(this.MessagesListView_SelectedIndexChanged);
            this.MessagesListView.DoubleClick += new System.EventHandler(this.MessagesListView_DoubleClick);
            // 
            // Messages: buttons
            // 
            this.ViewEmailButton = NewButton("ViewEmailButton", "View", 12, 5, 80);
            this.ViewEmailButton.Enabled = false;
            this.ViewEmailButton.Click += new System.EventHandler(this.ViewEmailButton_Click);
            this.buttonUserInboxEmail = NewButton("buttonUserInboxEmail", "Email", 98, 5, 80);
            this.buttonUserInboxEmail.Click += new System.EventHandler(this.WriteMessageForm_Click);
            this.buttonUserInboxDelete = NewButton("buttonUserInboxDelete", "Delete", 184, 5, 80);
            this.buttonUserInboxDelete.Enabled = false;
            this.buttonUserInboxDelete.Click += new System.EventHandler(this.DeleteMessageClick);
            this.MarkAsReadButton = NewButton("MarkAsReadButton", "Mark as read", 270, 5, 100);
            this.MarkAsReadButton.Click += new System.EventHandler(this.MarkAsReadClick);
            this.MarkAsUnreadButton = NewButton("MarkAsUnreadButton", "Mark as unread", 376, 5, 100);
            this.MarkAsUnreadButton.Click += new System.EventHandler(this.MarkAsUnreadClick);
            this.PrintMessageButton = NewButton("PrintMessageButton", "Print", 482, 5, 80);
            this.PrintMessageButton.Click += new System.EventHandler(this.PrintMessageClick);
            this.recoverButton = NewButton("recoverButton", "Recover deleted", 568, 5, 110);
            this.recoverButton.Enabled = false;
            this.recoverButton.Click += new System.EventHandler(this.RecoverDeletedMessagesClick);
            this.RefreshMessagesButton = NewButton("RefreshMessagesButton", "Refresh", 684, 5, 80);
            this.RefreshMessagesButton.Click += new System.EventHandler(this.RefreshUserMessagesClick);
            this.buttonUserInboxArchive = NewButton("buttonUserInboxArchive", "Archive", 12, 5, 80);
            this.DeleteSelectedButton = NewButton("DeleteSelectedButton", "Delete selected", 98, 5, 80);
            this.DeleteSelectedButton.Click += new System.EventHandler(this.DeleteSelected_Click);
            this.DeleteAllButton = NewButton("DeleteAllButton", "Delete all", 184, 5, 80);
            this.DeleteAllFolderMessages = NewButton("DeleteAllFolderMessages", "Delete received", 270, 5, 80);
            this.DeleteEmailFromFolder = NewButton("DeleteEmailFromFolder", "Delete sent", 356, 5, 80);
            this.buttonUserInboxArchive.Visible = false;
            this.DeleteSelectedButton.Visible = false;
            this.DeleteAllButton.Visible = false;
            this.DeleteAllFolderMessages.Visible = false;
            this.DeleteEmailFromFolder.Visible = false;
            // 
            // tabPageViewAllMessages
            // 
            this.labelInbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.mMessageButtonsPanel = new System.Windows.Forms.Panel();
            this.mMessageButtonsPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ViewEmailButton, this.buttonUserInboxEmail, this.buttonUserInboxDelete, this.MarkAsReadButton, this.MarkAsUnreadButton,
            this.PrintMessageButton, this.recoverButton, this.RefreshMessagesButton,
            this.buttonUserInboxArchive, this.DeleteSelectedButton, this.DeleteAllButton, this.DeleteAllFolderMessages, this.DeleteEmailFromFolder});
            this.mMessageButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mMessageButtonsPanel.Name = "mMessageButtonsPanel";
            this.mMessageButtonsPanel.Size = new System.Drawing.Size(842, 34);
            this.tabPageViewAllMessages.Controls.Add(this.MessagesListView);
            this.tabPageViewAllMessages.Controls.Add(this.mMessageButtonsPanel);
            this.tabPageViewAllMessages.Controls.Add(this.labelInbox);
            this.tabPageViewAllMessages.Name = "tabPageViewAllMessages";
            this.tabPageViewAllMessages.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageViewAllMessages.TabIndex = 1;
            this.tabPageViewAllMessages.Text = "View All Messages";
            this.tabPageViewAllMessages.UseVisualStyleBackColor = true;
            // 
            // Frequency reports
            // 
            this.labelUserCasesJustStarted = NewLabel("labelUserCasesJustStarted", "Cases you started", 0, 6, 200, 18);
            this.labelUserCasesAssociated = NewLabel("labelUserCasesAssociated", "Cases associated to you", 206, 6, 200, 18);
            this.labelUserCasesManagedForOthers = NewLabel("labelUserCasesManagedForOthers", "Cases managed for others", 412, 6, 200, 18);
            this.labelUserCasesManagedByOthers = NewLabel("labelUserCasesManagedByOthers", "Cases being managed by others", 618, 6, 200, 18);
            this.columnHeaderCaseNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCaseNumber.Text = "Case #";
            this.columnHeaderCaseName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCaseName.Text = "Case Name";
            this.columnHeaderCaseName.Width = 140;
            this.columnHeaderLicenseeName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLicenseeName.Text = "Licensee Name";
            this.columnHeaderLicenseeName.Width = 140;
            this.columnHeaderFrequency = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFrequency.Text = "Frequency";
            this.columnHeaderFrequencies = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFrequencies.Text = "Associated Frequencies";
            this.columnHeaderFrequencies.Width = 140;
            this.columnHeaderLocations = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLocations.Text = "Associated Locations";
            this.columnHeaderLocations.Width = 140;
            this.listViewFrequencyReport = new System.Windows.Forms.ListView();
            this.listViewFrequencyReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFrequencyReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCaseNumber,
            this.columnHeaderCaseName,
            this.columnHeaderLicenseeName,
            this.columnHeaderFrequency,
            this.columnHeaderFrequencies,
            this.columnHeaderLocations});
            this.listViewFrequencyReport.FullRowSelect = true;
            this.listViewFrequencyReport.Name = "listViewFrequencyReport";
            this.listViewFrequencyReport.Size = new System.Drawing.Size(820, 340);
            this.listViewFrequencyReport.TabIndex = 0;
            this.listViewFrequencyReport.UseCompatibleStateImageBehavior = false;
            this.listViewFrequencyReport.View = System.Windows.Forms.View.Details;
            this.listViewFrequencyReport.SelectedIndexChanged += new System.EventHandler(this.ListViewFrequencyReport_SelectedIndexChanged);
            this.mCasesPanel = new System.Windows.Forms.Panel();
            this.mCasesPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.labelUserCasesJustStarted, this.labelUserCasesAssociated, this.labelUserCasesManagedForOthers, this.labelUserCasesManagedByOthers});
            this.mCasesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCasesPanel.Name = "mCasesPanel";
            this.mCasesPanel.Size = new System.Drawing.Size(842, 28);
            this.tabPageFrequencyReports.Controls.Add(this.listViewFrequencyReport);
            this.tabPageFrequencyReports.Controls.Add(this.mCasesPanel);
            this.tabPageFrequencyReports.Name = "tabPageFrequencyReports";
            this.tabPageFrequencyReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFrequencyReports.TabIndex = 2;
            this.tabPageFrequencyReports.Text = "Frequency Reports";
            this.tabPageFrequencyReports.UseVisualStyleBackColor = true;
            // 
            // Headers of lists this page does not show
            // 
            this.columnHeaderNumber = new TipColumnHeader();
            this.columnHeaderGroupName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new TipColumnHeader();
            this.columnHeaderFirstName = new TipColumnHeader();
            this.columnHeaderLastName = new TipColumnHeader();
            this.columnHeaderRole = new TipColumnHeader();
            this.columnHeaderOrganization = new TipColumnHeader();
            this.columnHeaderFeature = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEnabled = new TipColumnHeader();
            this.columnHeaderactivationStatus = new TipColumnHeader();
            this.columnHeaderAccessLevel = new TipColumnHeader();
            // 
            // mAccountTabControl
            // 
            this.mAccountTabControl.Controls.Add(this.tabPageAccountInformation);
            this.mAccountTabControl.Controls.Add(this.tabPageViewAllMessages);
            this.mAccountTabControl.Controls.Add(this.tabPageFrequencyReports);
            this.mAccountTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAccountTabControl.Location = new System.Drawing.Point(0, 0);
            this.mAccountTabControl.Name = "mAccountTabControl";
            this.mAccountTabControl.SelectedIndex = 0;
            this.mAccountTabControl.Size = new System.Drawing.Size(850, 440);
            this.mAccountTabControl.TabIndex = 0;
            this.mAccountTabControl.SelectedIndexChanged += new System.EventHandler(this.UserAccountTabChanged);
            // 
            // timerMessage: polls for new messages off the UI thread
            // 
            this.components.Add(this.timerMessage);
            this.timerMessage.Interval = 10000;
            this.timerMessage.Elapsed += new System.Timers.ElapsedEventHandler(this.MessageTimer_Elapsed);
            // 
            // imageListMessageType: read (0) and unread (1); the images are not in the repository
            // 
            this.imageListMessageType.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListMessageType.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // prPrintDocument, prPrintDialog
            // 
            this.prPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocumentPrintPage);
            this.prPrintDialog.Document = this.prPrintDocument;
            this.prPrintDialog.UseEXDialog = true;
            // 
            // UserAccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mAccountTabControl);
            this.Name = "UserAccountForm";
            this.Size = new System.Drawing.Size(850, 440);
            this.Tag = "UserAccountForm";
            this.Load += new System.EventHandler(this.UserAccountForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timerMessage)).EndInit();
            this.mAccountTabControl.ResumeLayout(false);
            this.tabPageAccountInformation.ResumeLayout(false);
            this.tabPageAccountInformation.PerformLayout();
            this.tabPageViewAllMessages.ResumeLayout(false);
            this.tabPageViewAllMessages.PerformLayout();
            this.tabPageFrequencyReports.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
