/*
 * One shared client turns each request into a form-encoded POST through Call and decodes the reply
 * into a dictionary of names and values. The public members only pick a call name, pass their
 * fields as name/value pairs and copy the answer's values into their ref parameters. Table calls
 * go through GetTable, which builds a DataTable from the reply's Table value. Ref outputs are
 * written only when the result is not -1, so on failure they keep the caller's values. The static
 * connection flag is kept here for callers; Call never reads it and always tries the network.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace CALVERENCommon.WebServiceInterface
{
    //==============================================================================
    // Singleton client of the web service at the URL the registry names
    // (WebServiceURL). Each call is an HTTP POST of form fields, "Call" naming the
    // call; the answer holds "Result" (records found or changed, -1 on failure),
    // "Error" and the call's values, tables as DataTable XML. Every member returns
    // -1 (or false) when the service can't be reached or refuses, with the reason
    // in its error text.
    //==============================================================================
    public class WebServiceInterface
    {
        #region Connection state
        //===========================================================================
        // Whether the program works with the web service. Callers spell the two
        // states several ways; each spelling is one of the two values.
        //===========================================================================
        public enum WebServiceConnectedEnum
        {
            /// <summary>
            /// Every name below is an alias of 0 or 1. Any two names with the same value compare
            /// equal, and a switch may hold only one label for each value. ToString gives one of a
            /// value's names, and which one is not fixed.
            /// </summary>
            NotConnected = 0,
            WS_NO = NotConnected,
            False = NotConnected,
            no = NotConnected,
            ConnectedInternetNotAvailable = NotConnected,
            WEBSERVICE_CONNECTED_OFFLINE = NotConnected,
            Connected = 1,
            WS_YES = Connected,
            eConnectedWebService = Connected,
            WEBSERVICE_MANUAL_ATTEMPTED = Connected
        }

        /// <summary>
        /// The flag starts as NotConnected (0) until a caller sets it. Nothing in this class reads
        /// or sets it.
        /// </summary>
        public static WebServiceConnectedEnum WebServiceConnected { get; set; }
        #endregion

        #region Singleton
        private static WebServiceInterface instance = null;
        private static readonly object padlock = new object();

        private WebServiceInterface()
        {
        }

        public static WebServiceInterface Instance
        {
            get
            {
                // Every read takes the lock, so the one instance is created on first use even when
                // threads race, at the cost of a lock on each access. The class keeps no per-call
                // state in fields, so the worker threads can share it.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new WebServiceInterface();
                    }
                    return instance;
                }
            }
        }
        #endregion

        #region Connection
        //===========================================================================
        // True when the web service answers
        //===========================================================================
        public bool TestInternetConnection(ref string szError)
        {
            Dictionary<string, string> answer = null;
            // Any result other than -1 counts as an answer. An unreachable service gives -1 with
            // the connection error, and Call does not log that case.
            return Call("TestConnection", ref answer, ref szError) != -1;
        }
        #endregion

        #region Users
        //===========================================================================
        // bExists: a user with that name and password is there. Every caller passes
        // false for the last argument and the code gives it no meaning, so it is
        // not sent.
        //===========================================================================
        public int UserExists(string szUserName, string szPassword, ref bool bExists, ref string szError, bool bOption)
        {
            Dictionary<string, string> answer = null;
            int nResult = Call("UserExists", ref answer, ref szError, "UserName", szUserName, "Password", szPassword);
            if (nResult != -1)
            {
                // Convert.ToBoolean accepts "True" or "False" in any case. On -1, bExists keeps
                // the caller's value.
                bExists = Convert.ToBoolean(answer["Exists"]);
            }
            return nResult;
        }

        public int UserNameExists(string szUserName, ref bool bExists)
        {
            Dictionary<string, string> answer = null;
            string szError = string.Empty;
            // The error text is dropped here, so a caller sees only the -1.
            int nResult = Call("UserNameExists", ref answer, ref szError, "UserName", szUserName);
            if (nResult != -1)
            {
                bExists = Convert.ToBoolean(answer["Exists"]);
            }
            return nResult;
        }

        public int AddUserRecord(string szUserName, string szPassword, string szRealName, string szAccess, string szCompany,
            string szAddressLine1, string szAddressLine2, string szPostCode, string szCounty, string szCountry,
            string szTelephone, string szMobile, string szEcertCount, string szPrivilege, string szNotification,
            string szMarketingNotification, ref string szError)
        {
            Dictionary<string, string> answer = null;
            // Each name is followed by its value. A null field goes out as an empty value, and
            // every field is sent as text, EcertCount included.
            return Call("AddUserRecord", ref answer, ref szError,
                "UserName", szUserName, "Password", szPassword, "RealName", szRealName, "Access", szAccess,
                "Company", szCompany, "AddressLine1", szAddressLine1, "AddressLine2", szAddressLine2,
                "PostCode", szPostCode, "County", szCounty, "Country", szCountry, "Telephone", szTelephone,
                "Mobile", szMobile, "EcertCount", szEcertCount, "Privilege", szPrivilege,
                "Notification", szNotification, "MarketingNotification", szMarketingNotification);
        }

        //===========================================================================
        // Replace the record of the user with the old name and password
        //===========================================================================
        public int EditUserRecord(string szOldUserName, string szOldPassword, string szUserName, string szPassword,
            string szRealName, string szAccess, string szCompany, string szAddressLine1, string szAddressLine2,
            string szPostCode, string szCounty, string szCountry, string szTelephone, string szMobile,
            string szEcertCount, string szPrivilege, string szNotification, string szMarketingNotification,
            ref string szError)
        {
            Dictionary<string, string> answer = null;
            // This call and GetUserRecord use the same field names as AddUserRecord, so a field
            // added to one belongs in the others.
            return Call("EditUserRecord", ref answer, ref szError,
                "OldUserName", szOldUserName, "OldPassword", szOldPassword,
                "UserName", szUserName, "Password", szPassword, "RealName", szRealName, "Access", szAccess,
                "Company", szCompany, "AddressLine1", szAddressLine1, "AddressLine2", szAddressLine2,
                "PostCode", szPostCode, "County", szCounty, "Country", szCountry, "Telephone", szTelephone,
                "Mobile", szMobile, "EcertCount", szEcertCount, "Privilege", szPrivilege,
                "Notification", szNotification, "MarketingNotification", szMarketingNotification);
        }

        //===========================================================================
        // Delete the record of the user with the name and password, and the
        // user's messages
        //===========================================================================
        public int DeleteUserRecord(string szUserName, string szPassword, ref string szError)
        {
            Dictionary<string, string> answer = null;
            return Call("DeleteUserRecord", ref answer, ref szError, "UserName", szUserName, "Password", szPassword);
        }

        public int GetUserRecord(string szUserName, string szPassword, ref string szRealName, ref string szAccess,
            ref string szCompany, ref string szAddressLine1, ref string szAddressLine2, ref string szPostCode,
            ref string szCounty, ref string szCountry, ref string szTelephone, ref string szMobile,
            ref string szEcertCount, ref string szPrivilege, ref string szNotification,
            ref string szMarketingNotification, ref string szError)
        {
            Dictionary<string, string> answer = null;
            // Only the name and password are sent. The fourteen fields come back by name and are
            // copied only on success, so on -1 every ref keeps its old value.
            int nResult = Call("GetUserRecord", ref answer, ref szError, "UserName", szUserName, "Password", szPassword);
            if (nResult != -1)
            {
                szRealName = answer["RealName"];
                szAccess = answer["Access"];
                szCompany = answer["Company"];
                szAddressLine1 = answer["AddressLine1"];
                szAddressLine2 = answer["AddressLine2"];
                szPostCode = answer["PostCode"];
                szCounty = answer["County"];
                szCountry = answer["Country"];
                szTelephone = answer["Telephone"];
                szMobile = answer["Mobile"];
                szEcertCount = answer["EcertCount"];
                szPrivilege = answer["Privilege"];
                szNotification = answer["Notification"];
                szMarketingNotification = answer["MarketingNotification"];
            }
            return nResult;
        }

        public int GetPassword(string szUserName, ref string szPassword)
        {
            Dictionary<string, string> answer = null;
            string szError = string.Empty;
            // Only the user name is sent. The error text is dropped, and szPassword changes only
            // on success.
            int nResult = Call("GetPassword", ref answer, ref szError, "UserName", szUserName);
            if (nResult != -1)
            {
                szPassword = answer["Password"];
            }
            return nResult;
        }

        //===========================================================================
        // Columns: ID, then the fields in the order AddUserRecord takes them
        //===========================================================================
        public int GetAllUserRecords(ref DataTable table, ref string szError)
        {
            return GetTable("GetAllUserRecords", ref table, ref szError);
        }
        #endregion

        #region Messages
        //===========================================================================
        // Columns: ID, MessageID, UserName, Status
        //===========================================================================
        public int GetAllMessageToRecordsForUser(string szUserName, ref DataTable table, ref string szError)
        {
            return GetTable("GetAllMessageToRecordsForUser", ref table, ref szError, "UserName", szUserName);
        }

        public int GetMessageRecordForID(int nMessageID, ref string szTo, ref string szFrom, ref int nDay, ref int nMonth,
            ref int nYear, ref int nHour, ref int nMinute, ref int nSecond, ref string szSubject, ref string szBody,
            ref string szError)
        {
            Dictionary<string, string> answer = null;
            // The numeric ID goes out as text, and the date parts come back as text and are
            // converted; for example, Day "07" becomes 7.
            int nResult = Call("GetMessageRecordForID", ref answer, ref szError, "ID", nMessageID.ToString());
            if (nResult != -1)
            {
                szTo = answer["To"];
                szFrom = answer["From"];
                nDay = Convert.ToInt32(answer["Day"]);
                nMonth = Convert.ToInt32(answer["Month"]);
                nYear = Convert.ToInt32(answer["Year"]);
                nHour = Convert.ToInt32(answer["Hour"]);
                nMinute = Convert.ToInt32(answer["Minute"]);
                nSecond = Convert.ToInt32(answer["Second"]);
                szSubject = answer["Subject"];
                szBody = answer["Body"];
            }
            return nResult;
        }

        public int EditMessageToRecord(int nID, int nMessageID, string szUserName, string szStatus, ref string szError)
        {
            Dictionary<string, string> answer = null;
            // The status goes out as the text given, and this class applies no check to it.
            return Call("EditMessageToRecord", ref answer, ref szError,
                "ID", nID.ToString(), "MessageID", nMessageID.ToString(), "UserName", szUserName, "Status", szStatus);
        }

        //===========================================================================
        // The user's deleted messages become read ones again
        //===========================================================================
        public int RecoverMessageToRecordsForUser(string szUserName, ref string szError)
        {
            Dictionary<string, string> answer = null;
            return Call("RecoverMessageToRecordsForUser", ref answer, ref szError, "UserName", szUserName);
        }
        #endregion

        #region System and version records
        public int GetSystemRecord(string szKey, ref string szValue, ref string szError)
        {
            Dictionary<string, string> answer = null;
            int nResult = Call("GetSystemRecord", ref answer, ref szError, "Key", szKey);
            // One key gives one value. On -1, szValue keeps the caller's value.
            if (nResult != -1)
            {
                szValue = answer["Value"];
            }
            return nResult;
        }

        //===========================================================================
        // The version record of the filter and status; szText holds the record's
        // text, or the error
        //===========================================================================
        public int GetVersionRecord(string szFilter, int nStatus, ref int nTree, ref int nTotal, ref int nIndex,
            ref int nSort, ref int nBuild, ref string szDisplay, ref string szTime, ref string szText)
        {
            Dictionary<string, string> answer = null;
            // szText is passed to Call as its error text. That is how a failure leaves the reason
            // there, while success overwrites it with the answer's Text.
            int nResult = Call("GetVersionRecord", ref answer, ref szText, "Filter", szFilter, "Status", nStatus.ToString());
            if (nResult != -1)
            {
                // Tree, Total, Index, Sort and Build must be integer text for Convert.ToInt32.
                // Display and Time stay as the strings sent.
                nTree = Convert.ToInt32(answer["Tree"]);
                nTotal = Convert.ToInt32(answer["Total"]);
                nIndex = Convert.ToInt32(answer["Index"]);
                nSort = Convert.ToInt32(answer["Sort"]);
                nBuild = Convert.ToInt32(answer["Build"]);
                szDisplay = answer["Display"];
                szTime = answer["Time"];
                szText = answer["Text"];
            }
            return nResult;
        }

        //===========================================================================
        // Columns: ID, PageID, OptionID, WidgetID
        //===========================================================================
        public int GetAllMenuRecords(ref DataTable table, ref string szError)
        {
            // The menu, marker and marker-mode lists take no arguments, so each returns its whole
            // table in one reply.
            return GetTable("GetAllMenuRecords", ref table, ref szError);
        }

        //===========================================================================
        // Columns: ID, Marker, Value
        //===========================================================================
        public int GetAllMarkerRecords(ref DataTable table, ref string szError)
        {
            return GetTable("GetAllMarkerRecords", ref table, ref szError);
        }

        //===========================================================================
        // Columns: ID, ModeID, MarkerID, AdcSample, RepeatControl
        //===========================================================================
        public int GetAllMarkerModeRecords(ref DataTable table, ref string szError)
        {
            return GetTable("GetAllMarkerModeRecords", ref table, ref szError);
        }
        #endregion

        #region Extended warranty
        //===========================================================================
        // bExists: the serial number is registered already
        //===========================================================================
        public int RegistrationExists(string szUserName, string szSerialNumber, ref bool bExists, ref string szError)
        {
            Dictionary<string, string> answer = null;
            int nResult = Call("RegistrationExists", ref answer, ref szError, "UserName", szUserName, "SerialNumber", szSerialNumber);
            if (nResult != -1)
            {
                bExists = Convert.ToBoolean(answer["Exists"]);
            }
            return nResult;
        }

        public int AddExtendedWarrantyRecord(string szUserName, string szSerialNumber, string szPurchaseDate,
            string szRegistrationDate, ref string szError)
        {
            Dictionary<string, string> answer = null;
            // The dates go out as the caller's strings; nothing here parses or formats them.
            return Call("AddExtendedWarrantyRecord", ref answer, ref szError, "UserName", szUserName,
                "SerialNumber", szSerialNumber, "PurchaseDate", szPurchaseDate, "RegistrationDate", szRegistrationDate);
        }

        //===========================================================================
        // Delete the record with the ID; the other fields are sent along as the
        // list shows them
        //===========================================================================
        public int DeleteExtendedWarrantyRecord(int nID, string szUserName, string szSerialNumber, string szPurchaseDate,
            string szRegistrationDate, ref string szError)
        {
            Dictionary<string, string> answer = null;
            return Call("DeleteExtendedWarrantyRecord", ref answer, ref szError, "ID", nID.ToString(), "UserName", szUserName,
                "SerialNumber", szSerialNumber, "PurchaseDate", szPurchaseDate, "RegistrationDate", szRegistrationDate);
        }

        //===========================================================================
        // Columns: ID, User, SerialNumber, PurchaseDate, RegistrationDate, the
        // dates as "M/d/yyyy h:mm:ss tt"
        //===========================================================================
        public int GetAllExtendedWarrantyRecords(ref DataTable table, ref string szError)
        {
            return GetTable("GetAllExtendedWarrantyRecords", ref table, ref szError);
        }
        #endregion

        #region Transport
        //===========================================================================
        // Post one call with its arguments (name, value, name, value ...; a name
        // may repeat) and read the answer; the call's result, or -1 with szError
        //===========================================================================
        internal int Call(string szCall, ref Dictionary<string, string> answer, ref string szError, params string[] arguments)
        {
            try
            {
                // The call name comes first, then each pair is URL-encoded; Call("UserExists",
                // ..., "UserName", "a b") posts Call=UserExists&UserName=a+b.
                StringBuilder request = new StringBuilder("Call=" + WebUtility.UrlEncode(szCall));
                // The loop steps by two and stops before a name that has no value, so an odd last
                // argument is left out. A null value goes out as empty.
                for (int i = 0; i + 1 < arguments.Length; i += 2)
                {
                    request.Append('&').Append(WebUtility.UrlEncode(arguments[i]))
                        .Append('=').Append(WebUtility.UrlEncode(arguments[i + 1] ?? string.Empty));
                }

                string szURL = string.Empty;
                // The URL is read from the registry on every call, so a changed setting takes
                // effect on the next call without a restart.
                CALVERENRegistry.CALVERENRegistry.Instance.GetWebServiceURL(ref szURL);
                string szReply;
                // A new WebClient is made for each call and disposed at the end, so concurrent
                // calls from worker threads never share one.
                using (WebClient client = new WebClient())
                {
                    // UTF-8 for the body matches the charset named in the form-encoding header, so
                    // non-ASCII text reaches the service as sent.
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded; charset=utf-8";
                    szReply = client.UploadString(szURL, "POST", request.ToString());
                }

                // The dictionary is made only after a reply arrives; if the post fails, answer
                // keeps what the caller passed.
                answer = new Dictionary<string, string>();
                // The reply uses the same form encoding. It is split on '&', then at the first '='
                // only, so a value may hold '='. For "Result=1&Exists=True" the answer holds
                // Result and Exists.
                foreach (string szPair in szReply.Split('&'))
                {
                    int nEquals = szPair.IndexOf('=');
                    // A pair with no '=' or with an empty name is skipped. A name that repeats
                    // keeps its last value.
                    if (nEquals > 0)
                    {
                        answer[WebUtility.UrlDecode(szPair.Substring(0, nEquals))] = WebUtility.UrlDecode(szPair.Substring(nEquals + 1));
                    }
                }
                // A reply without Result, or with a non-number there, throws into the general
                // catch below, which logs it and returns -1.
                int nResult = Convert.ToInt32(answer["Result"]);
                // Only -1 reads Error. Any other result, 0 included, is a success, and answer
                // stays set either way.
                if (nResult == -1)
                {
                    // A -1 reply without Error throws here and ends in the general catch. The log
                    // then shows a missing key instead of the service's reason.
                    szError = answer["Error"];
                }
                return nResult;
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure)
            {
                // The service is not reachable: that answers "offline" and is no fault to log
                szError = ex.Message;
                // Nothing is logged. szError carries the WebException message, and answer is left
                // as passed in.
                return -1;
            }
            catch (Exception ex)
            {
                // Every other failure, from HTTP errors to a malformed reply, is logged under the
                // call's name before the -1.
                ExceptionLog.ExceptionLog.Instance.Write("WebServiceInterface." + szCall, ex);
                szError = ex.Message;
                return -1;
            }
        }

        //===========================================================================
        // A call that answers with a table; the caller's table name is kept
        //===========================================================================
        private int GetTable(string szCall, ref DataTable table, ref string szError, params string[] arguments)
        {
            Dictionary<string, string> answer = null;
            // The arguments pass straight on to Call. The table is built only when the result is
            // not -1, so on failure the caller's table is untouched.
            int nResult = Call(szCall, ref answer, ref szError, arguments);
            if (nResult != -1)
            {
                try
                {
                    DataTable received = new DataTable();
                    // DataTable.ReadXml needs the schema written into the XML, because a table
                    // with no columns infers none. Bad or missing XML ends in the catch below.
                    received.ReadXml(new StringReader(answer["Table"]));
                    // A caller's named table lends its name to the new one. A null or unnamed
                    // table leaves the name read from the XML.
                    if (table != null && !string.IsNullOrEmpty(table.TableName))
                    {
                        received.TableName = table.TableName;
                    }
                    // The caller's reference now points to a new table. Rows are not merged into
                    // the old one, so anything bound to the old table does not see them.
                    table = received;
                }
                catch (Exception ex)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("WebServiceInterface." + szCall, ex);
                    szError = ex.Message;
                    // A table that can't be read turns a good result into -1, with the parse error
                    // as the reason.
                    return -1;
                }
            }
            return nResult;
        }
        #endregion
    }
}
