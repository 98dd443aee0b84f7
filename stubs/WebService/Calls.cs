// Stand-in for the web service's calls: what the web-service replacement (stubs/WebService) does
// for each call CALVERENCommon.WebServiceInterface makes. Every answer carries "Result" (the number
// of records found or changed, -1 on failure) and "Error" (why it failed), plus the call's values.
// Tables travel as DataTable XML with its schema.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace WebService
{
    public class Calls
    {
        #region Constants
        // Status of a message-to record the program has not touched, set by a delete and after a recovery
        public const string szNewStatus = "Unread";
        public const string szDeletedStatus = "Delete";
        public const string szRecoveredStatus = "Read";

        private const string szStoredDateFormat = "yyyy-MM-dd HH:mm:ss";
        private const string szWarrantyDateFormat = "M/d/yyyy h:mm:ss tt";

        private static readonly string[] UserFields =
        {
            "UserName", "Password", "RealName", "Access", "Company", "AddressLine1", "AddressLine2", "PostCode",
            "County", "Country", "Telephone", "Mobile", "EcertCount", "Privilege", "Notification", "MarketingNotification"
        };
        #endregion

        private DataFile mData;
        private Dictionary<string, List<string>> mRequest;
        private List<KeyValuePair<string, string>> mAnswer = new List<KeyValuePair<string, string>>();

        // true when the call changed a record, so the data file must be written
        public bool mbChanged = false;

        public Calls(DataFile data, Dictionary<string, List<string>> request)
        {
            mData = data;
            mRequest = request;
        }

        public string Name
        {
            get
            {
                return Arg("Call");
            }
        }

        public List<KeyValuePair<string, string>> Answer
        {
            get
            {
                return mAnswer;
            }
        }

        #region Dispatch
        //===========================================================================
        // Run the call the request names and fill the answer
        //===========================================================================
        public void Run()
        {
            int nResult;
            string szError = string.Empty;
            switch (Name)
            {
                case "TestConnection": nResult = 1; break;
                case "UserExists": nResult = UserExists(); break;
                case "UserNameExists": nResult = UserNameExists(); break;
                case "AddUserRecord": nResult = AddUserRecord(ref szError); break;
                case "EditUserRecord": nResult = EditUserRecord(ref szError); break;
                case "DeleteUserRecord": nResult = DeleteUserRecord(ref szError); break;
                case "GetUserRecord": nResult = GetUserRecord(ref szError); break;
                case "GetPassword": nResult = GetPassword(ref szError); break;
                case "GetAllUserRecords": nResult = Table("User", mData["User"].Rows); break;
                case "AddMessage": nResult = AddMessage(); break;
                case "GetAllMessageToRecordsForUser": nResult = Table("MessageTo", mData["MessageTo"].Find("UserName", Arg("UserName"), true)); break;
                case "GetMessageRecordForID": nResult = GetMessageRecordForID(ref szError); break;
                case "EditMessageToRecord": nResult = EditMessageToRecord(ref szError); break;
                case "RecoverMessageToRecordsForUser": nResult = RecoverMessageToRecordsForUser(); break;
                case "GetSystemRecord": nResult = GetSystemRecord(ref szError); break;
                case "RegistrationExists": nResult = RegistrationExists(); break;
                case "AddExtendedWarrantyRecord": nResult = AddExtendedWarrantyRecord(ref szError); break;
                case "DeleteExtendedWarrantyRecord": nResult = DeleteExtendedWarrantyRecord(ref szError); break;
                case "GetAllExtendedWarrantyRecords": nResult = GetAllExtendedWarrantyRecords(); break;
                case "GetVersionRecord": nResult = GetVersionRecord(ref szError); break;
                case "GetAllMenuRecords": nResult = Table("Menu", mData["Menu"].Rows); break;
                case "GetAllMarkerRecords": nResult = Table("Marker", mData["Marker"].Rows); break;
                case "GetAllMarkerModeRecords": nResult = Table("MarkerMode", mData["MarkerMode"].Rows); break;
                case "AddLogRecord": nResult = AddLogRecord(Arg("Text")); break;
                default:
                    nResult = -1;
                    szError = "The web service has no call \"" + Name + "\".";
                    break;
            }
            mAnswer.Insert(0, new KeyValuePair<string, string>("Result", nResult.ToString()));
            mAnswer.Insert(1, new KeyValuePair<string, string>("Error", szError));
        }
        #endregion

        #region Users
        private int UserExists()
        {
            bool bExists = FindUser(Arg("UserName"), Arg("Password")) != null;
            Put("Exists", bExists.ToString());
            return bExists ? 1 : 0;
        }

        private int UserNameExists()
        {
            bool bExists = mData["User"].Find("UserName", Arg("UserName"), true).Count > 0;
            Put("Exists", bExists.ToString());
            return bExists ? 1 : 0;
        }

        private int AddUserRecord(ref string szError)
        {
            Table users = mData["User"];
            if (users.Find("UserName", Arg("UserName"), true).Count > 0)
            {
                szError = "The user name " + Arg("UserName") + " is already in use.";
                return -1;
            }
            string[] user = users.AddWithID();
            SetUserFields(user);
            // a new account asks with "!" for the service's own starting credits: it seeds none
            uint uCredits;
            if (!uint.TryParse(user[users.Column("EcertCount")], out uCredits))
            {
                user[users.Column("EcertCount")] = "0";
            }
            mbChanged = true;
            return 1;
        }

        private int EditUserRecord(ref string szError)
        {
            string[] user = FindUser(Arg("OldUserName"), Arg("OldPassword"));
            if (user == null)
            {
                szError = "There is no user " + Arg("OldUserName") + " with that password.";
                return -1;
            }
            if (string.Compare(Arg("UserName"), Arg("OldUserName"), true) != 0
                && mData["User"].Find("UserName", Arg("UserName"), true).Count > 0)
            {
                szError = "The user name " + Arg("UserName") + " is already in use.";
                return -1;
            }
            SetUserFields(user);
            mbChanged = true;
            return 1;
        }

        //===========================================================================
        // Remove the user and the user's message-to records, and log it
        //===========================================================================
        private int DeleteUserRecord(ref string szError)
        {
            string[] user = FindUser(Arg("UserName"), Arg("Password"));
            if (user == null)
            {
                szError = "There is no user " + Arg("UserName") + " with that password.";
                return -1;
            }
            mData["User"].Rows.Remove(user);
            Table messagesTo = mData["MessageTo"];
            foreach (string[] messageTo in messagesTo.Find("UserName", Arg("UserName"), true))
            {
                messagesTo.Rows.Remove(messageTo);
            }
            return AddLogRecord("Deleted User.\r\nUserName: " + user[mData["User"].Column("UserName")]);
        }

        private int GetUserRecord(ref string szError)
        {
            string[] user = FindUser(Arg("UserName"), Arg("Password"));
            if (user == null)
            {
                szError = "There is no user " + Arg("UserName") + " with that password.";
                return -1;
            }
            Table users = mData["User"];
            for (int i = 2; i < UserFields.Length; i++)
            {
                Put(UserFields[i], user[users.Column(UserFields[i])]);
            }
            return 1;
        }

        private int GetPassword(ref string szError)
        {
            List<string[]> found = mData["User"].Find("UserName", Arg("UserName"), true);
            if (found.Count == 0)
            {
                szError = "There is no user " + Arg("UserName") + ".";
                return -1;
            }
            Put("Password", found[0][mData["User"].Column("Password")]);
            return 1;
        }

        private string[] FindUser(string szUserName, string szPassword)
        {
            Table users = mData["User"];
            foreach (string[] user in users.Find("UserName", szUserName, true))
            {
                if (string.Compare(user[users.Column("Password")], szPassword, false) == 0)
                {
                    return user;
                }
            }
            return null;
        }

        private void SetUserFields(string[] user)
        {
            Table users = mData["User"];
            foreach (string szField in UserFields)
            {
                user[users.Column(szField)] = Arg(szField);
            }
        }
        #endregion

        #region Messages
        //===========================================================================
        // Store one message and a message-to record for each recipient
        //===========================================================================
        private int AddMessage()
        {
            Table messages = mData["Message"];
            Table messagesTo = mData["MessageTo"];
            List<string> recipients = Args("To");

            string[] message = messages.AddWithID();
            message[messages.Column("From")] = Arg("From");
            message[messages.Column("FromName")] = Arg("FromName");
            message[messages.Column("To")] = string.Join("; ", recipients.ToArray());
            message[messages.Column("DateTime")] = DateTime.Now.ToString(szStoredDateFormat, CultureInfo.InvariantCulture);
            message[messages.Column("Subject")] = Arg("Subject");
            message[messages.Column("Body")] = Arg("Body");

            foreach (string szRecipient in recipients)
            {
                string[] messageTo = messagesTo.AddWithID();
                messageTo[messagesTo.Column("MessageID")] = message[0];
                messageTo[messagesTo.Column("UserName")] = szRecipient;
                messageTo[messagesTo.Column("Status")] = szNewStatus;
            }
            mbChanged = true;
            return recipients.Count;
        }

        private int GetMessageRecordForID(ref string szError)
        {
            Table messages = mData["Message"];
            List<string[]> found = messages.Find("ID", Arg("ID"), false);
            if (found.Count == 0)
            {
                szError = "There is no message " + Arg("ID") + ".";
                return -1;
            }
            string[] message = found[0];
            DateTime sent = DateTime.ParseExact(message[messages.Column("DateTime")], szStoredDateFormat, CultureInfo.InvariantCulture);
            Put("To", message[messages.Column("To")]);
            Put("From", message[messages.Column("From")]);
            Put("Day", sent.Day.ToString());
            Put("Month", sent.Month.ToString());
            Put("Year", sent.Year.ToString());
            Put("Hour", sent.Hour.ToString());
            Put("Minute", sent.Minute.ToString());
            Put("Second", sent.Second.ToString());
            Put("Subject", message[messages.Column("Subject")]);
            Put("Body", message[messages.Column("Body")]);
            return 1;
        }

        private int EditMessageToRecord(ref string szError)
        {
            Table messagesTo = mData["MessageTo"];
            foreach (string[] messageTo in messagesTo.Find("ID", Arg("ID"), false))
            {
                if (messageTo[messagesTo.Column("MessageID")] == Arg("MessageID")
                    && string.Compare(messageTo[messagesTo.Column("UserName")], Arg("UserName"), true) == 0)
                {
                    messageTo[messagesTo.Column("Status")] = Arg("Status");
                    mbChanged = true;
                    return 1;
                }
            }
            szError = "There is no message " + Arg("MessageID") + " to " + Arg("UserName") + " with the id " + Arg("ID") + ".";
            return -1;
        }

        private int RecoverMessageToRecordsForUser()
        {
            Table messagesTo = mData["MessageTo"];
            int nRecovered = 0;
            foreach (string[] messageTo in messagesTo.Find("UserName", Arg("UserName"), true))
            {
                if (messageTo[messagesTo.Column("Status")] == szDeletedStatus)
                {
                    messageTo[messagesTo.Column("Status")] = szRecoveredStatus;
                    nRecovered++;
                }
            }
            mbChanged = nRecovered > 0;
            return nRecovered;
        }
        #endregion

        #region System and version records
        private int GetSystemRecord(ref string szError)
        {
            List<string[]> found = mData["System"].Find("Key", Arg("Key"), false);
            if (found.Count == 0)
            {
                szError = "There is no system record " + Arg("Key") + ".";
                return -1;
            }
            Put("Value", found[0][1]);
            return 1;
        }

        private int GetVersionRecord(ref string szError)
        {
            Table versions = mData["Version"];
            foreach (string[] version in versions.Find("Filter", Arg("Filter"), true))
            {
                if (version[versions.Column("Status")] == Arg("Status"))
                {
                    for (int i = 2; i < versions.Columns.Length; i++)
                    {
                        Put(versions.Columns[i], version[i]);
                    }
                    return 1;
                }
            }
            szError = "There is no version record for " + Arg("Filter") + " with status " + Arg("Status") + ".";
            return -1;
        }
        #endregion

        #region Extended warranty
        private int RegistrationExists()
        {
            bool bExists = mData["Warranty"].Find("SerialNumber", Arg("SerialNumber"), true).Count > 0;
            Put("Exists", bExists.ToString());
            return bExists ? 1 : 0;
        }

        private int AddExtendedWarrantyRecord(ref string szError)
        {
            DateTime purchase, registration;
            if (!DateTime.TryParse(Arg("PurchaseDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out purchase)
                || !DateTime.TryParse(Arg("RegistrationDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out registration))
            {
                szError = "\"" + Arg("PurchaseDate") + "\" or \"" + Arg("RegistrationDate") + "\" is not a date.";
                return -1;
            }
            Table warranties = mData["Warranty"];
            string[] warranty = warranties.AddWithID();
            warranty[warranties.Column("User")] = Arg("UserName");
            warranty[warranties.Column("SerialNumber")] = Arg("SerialNumber");
            warranty[warranties.Column("PurchaseDate")] = purchase.ToString(szStoredDateFormat, CultureInfo.InvariantCulture);
            warranty[warranties.Column("RegistrationDate")] = registration.ToString(szStoredDateFormat, CultureInfo.InvariantCulture);
            mbChanged = true;
            return 1;
        }

        private int DeleteExtendedWarrantyRecord(ref string szError)
        {
            Table warranties = mData["Warranty"];
            List<string[]> found = warranties.Find("ID", Arg("ID"), false);
            if (found.Count == 0)
            {
                szError = "There is no extended-warranty record " + Arg("ID") + ".";
                return -1;
            }
            warranties.Rows.Remove(found[0]);
            mbChanged = true;
            return 1;
        }

        //===========================================================================
        // The warranty records with their dates as "M/d/yyyy h:mm:ss tt"
        //===========================================================================
        private int GetAllExtendedWarrantyRecords()
        {
            Table warranties = mData["Warranty"];
            List<string[]> rows = new List<string[]>();
            foreach (string[] warranty in warranties.Rows)
            {
                string[] row = (string[])warranty.Clone();
                foreach (string szColumn in new string[] { "PurchaseDate", "RegistrationDate" })
                {
                    int nColumn = warranties.Column(szColumn);
                    row[nColumn] = DateTime.ParseExact(row[nColumn], szStoredDateFormat, CultureInfo.InvariantCulture)
                        .ToString(szWarrantyDateFormat, CultureInfo.InvariantCulture);
                }
                rows.Add(row);
            }
            return Table("Warranty", rows);
        }
        #endregion

        #region Log
        private int AddLogRecord(string szText)
        {
            Table log = mData["Log"];
            string[] record = log.AddWithID();
            record[log.Column("DateTime")] = DateTime.Now.ToString(szStoredDateFormat, CultureInfo.InvariantCulture);
            record[log.Column("Text")] = szText;
            mbChanged = true;
            return 1;
        }
        #endregion

        #region Helpers
        private string Arg(string szName)
        {
            List<string> values;
            return mRequest.TryGetValue(szName, out values) ? values[0] : string.Empty;
        }

        private List<string> Args(string szName)
        {
            List<string> values;
            return mRequest.TryGetValue(szName, out values) ? values : new List<string>();
        }

        private void Put(string szName, string szValue)
        {
            mAnswer.Add(new KeyValuePair<string, string>(szName, szValue));
        }

        private int Table(string szName, List<string[]> rows)
        {
            StringWriter xml = new StringWriter();
            mData[szName].ToDataTable(rows).WriteXml(xml, XmlWriteMode.WriteSchema);
            Put("Table", xml.ToString());
            return rows.Count;
        }
        #endregion
    }
}
