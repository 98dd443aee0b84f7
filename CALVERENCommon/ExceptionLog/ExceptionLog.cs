/*
 * Gives one shared logger through Instance, created on first use under a lock. The exception
 * overload joins the location and the exception's text and passes them to the text overload. That
 * overload looks up the data folder in the registry each time, creates it if needed and appends a
 * time-stamped entry. One lock guards both creation and writing, so entries from different threads
 * do not interleave, and any failure while writing is swallowed.
 */
using System;
using System.IO;

namespace CALVERENCommon.ExceptionLog
{
    //==============================================================================
    // Singleton that appends exceptions and diagnostic lines to ExceptionLog.txt
    // in the data folder
    //==============================================================================
    public class ExceptionLog
    {
        private static ExceptionLog instance = null;
        private static readonly object padlock = new object();

        private ExceptionLog()
        {
        }

        public static ExceptionLog Instance
        {
            get
            {
                // The same lock as Write, so creating the instance and writing an entry never
                // overlap.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new ExceptionLog();
                    }
                    return instance;
                }
            }
        }

        //===========================================================================
        // Write where an exception was caught and the exception itself
        //===========================================================================
        public void Write(string szWhere, Exception ex)
        {
            // Appending the exception uses its ToString, so its type, message and stack trace go
            // on the lines below the location.
            Write(szWhere + Environment.NewLine + ex);
        }

        //===========================================================================
        // Write a line of text
        //===========================================================================
        public void Write(string szText)
        {
            lock (padlock)
            {
                try
                {
                    string szDataFolder = string.Empty;
                    // The folder is read on every write, so a change of data folder takes effect
                    // from the next entry.
                    CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(szDataFolder);
                    // The path is joined by plain concatenation, so the folder text must end with
                    // a separator. Each entry starts with "-- " and the local time as yyyy-MM-dd
                    // HH:mm:ss.
                    File.AppendAllText(szDataFolder + "ExceptionLog.txt",
                        "-- " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + szText + Environment.NewLine);
                }
                catch (Exception)
                {
                    // nowhere left to report a failure of the log itself
                }
            }
        }
    }
}
