using System;
using System.IO;
using ValtaVan.SystemMessageData;


namespace ValtaVan.SystemMessageLog
{
    public class SystemMessageLog
    {
        //-------------------------------------------
        // Singleton class - only one instance ever
        //-------------------------------------------
        static private  SystemMessageLog _instance;        

        private string  _filePath;           // where the logfile is stored

        //----------------------------------------------------------------------
        // this class only one instance of it can be created (private constructor)
        // The instance must be got using the Instance property
        //----------------------------------------------------------------------
        private SystemMessageLog()
        {            
            _filePath = String.Empty;

            //--------------------------------------------------------------------
            // get the root path where the log file can be located if it exists 
            // if it doesn't exist - create it
            //--------------------------------------------------------------------
            CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref _filePath);

            if (!Directory.Exists(_filePath))
            {
                try
                {
                    Directory.CreateDirectory(_filePath);
                }
                catch (Exception e)
                {
                    CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SystemMessageLog.SystemMessageLog", e);
                    string szMessage = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("SystemMessageLog.UnableToCreateDirectory");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }

            _filePath += "SystemMessageLog.sml";

            //--------------------------------------------------------------------
            // if the file doesn't already exist - create it
            //--------------------------------------------------------------------
            if (!File.Exists(_filePath))
            {
                try
                {
                    FileStream stream = File.Create(_filePath);
                    stream.Close();
                }
                catch (Exception e)
                {
                    CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SystemMessageLog.SystemMessageLog", e);
                    string szMessage = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("SystemMessageLog.UnableToCreateFile");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
        }

       

        public static SystemMessageLog Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SystemMessageLog();
                }
                return _instance;
            }
        }


        //---------------------------------------------------------------------
        // This message is called by the PCM to log a message in the log file
        // for DEBUG purposes.
        //      szSystemMessage : the message to record
        //---------------------------------------------------------------------
        public void Write(string szSystemMessage)
        {
            try
            {
                using (StreamWriter sw = File.AppendText(_filePath))
                {
                    sw.WriteLine("-- Time: {0} - Date: {1} ----------------------------------------------------------------", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                    sw.WriteLine(szSystemMessage);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SystemMessageLog.Write", e);
                string szMessage = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("SystemMessageLog.UnableToWriteSysMessage");
                SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
            }
        }


    }
}
