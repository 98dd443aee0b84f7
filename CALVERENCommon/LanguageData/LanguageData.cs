using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace CALVERENCommon.LanguageData
{
    //==============================================================================
    // Singleton over the translation store, <Data>Language.xml: a table with the
    // columns Level1, Level2, Tag and one column for each language, and the name
    // of the current language.
    //==============================================================================
    public class LanguageData
    {
        public const string szFileName = "Language.xml";
        public const string szLevel1Column = "Level1";
        public const string szLevel2Column = "Level2";
        public const string szTagColumn = "Tag";
        public const string szDefaultLanguage = "English";

        private static LanguageData instance = null;
        private static readonly object padlock = new object();

        private string mszFilePath;
        private string mszCurrentLanguage;
        private DataTable mStore;
        private Dictionary<string, DataRow> mTagIndex;
        private Dictionary<string, DataRow> mLevel1TagIndex;

        private LanguageData()
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            mszFilePath = szDataFolder + szFileName;
            mszCurrentLanguage = szDefaultLanguage;
            ReadXML();
        }

        public static LanguageData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new LanguageData();
                    }
                    return instance;
                }
            }
        }

        //===========================================================================
        // The language whose column GetTagFromName reads
        //===========================================================================
        public string CurrentLanguage
        {
            get { return mszCurrentLanguage; }
            set { mszCurrentLanguage = value; }
        }

        #region Store
        //===========================================================================
        // Read the store; a missing or unreadable file leaves an empty store
        //===========================================================================
        private void ReadXML()
        {
            mStore = NewStore();
            try
            {
                if (File.Exists(mszFilePath))
                {
                    DataSet dataSet = new DataSet();
                    dataSet.ReadXml(mszFilePath, XmlReadMode.Auto);
                    if (dataSet.Tables.Contains("Translation"))
                    {
                        mStore = dataSet.Tables["Translation"];
                        foreach (string szColumn in new string[] { szLevel1Column, szLevel2Column, szTagColumn })
                        {
                            if (!mStore.Columns.Contains(szColumn))
                            {
                                mStore.Columns.Add(szColumn, typeof(string));
                            }
                        }
                    }
                    if (dataSet.Tables.Contains("Setting") && dataSet.Tables["Setting"].Rows.Count > 0)
                    {
                        mszCurrentLanguage = dataSet.Tables["Setting"].Rows[0]["CurrentLanguage"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LanguageData.ReadXML", ex);
            }
            BuildIndex();
        }

        private static DataTable NewStore()
        {
            DataTable store = new DataTable("Translation");
            store.Columns.Add(szLevel1Column, typeof(string));
            store.Columns.Add(szLevel2Column, typeof(string));
            store.Columns.Add(szTagColumn, typeof(string));
            store.Columns.Add(szDefaultLanguage, typeof(string));
            return store;
        }

        private void BuildIndex()
        {
            mTagIndex = new Dictionary<string, DataRow>();
            mLevel1TagIndex = new Dictionary<string, DataRow>();
            foreach (DataRow row in mStore.Rows)
            {
                string szTag = row[szTagColumn].ToString();
                mTagIndex[szTag] = row;
                mLevel1TagIndex[row[szLevel1Column] + "." + szTag] = row;
            }
        }
        #endregion

        #region Lookup
        //===========================================================================
        // Translation of a tag, called both as (tag, default text) and as
        // (group, key); with no translation found the second argument is returned
        //===========================================================================
        public string GetTagFromName(string szFirst, string szSecond)
        {
            lock (padlock)
            {
                DataRow row;
                string szText;
                if (mLevel1TagIndex.TryGetValue(szFirst + "." + szSecond, out row) && Translation(row, out szText))
                {
                    return szText;
                }
                if (mTagIndex.TryGetValue(szFirst, out row) && Translation(row, out szText))
                {
                    return szText;
                }
                return szSecond;
            }
        }

        //===========================================================================
        // Translation of a tag; with none found the tag itself is returned
        //===========================================================================
        public string GetTagFromName(string szTag)
        {
            return GetTagFromName(szTag, szTag);
        }

        private bool Translation(DataRow row, out string szText)
        {
            szText = null;
            if (mStore.Columns.Contains(mszCurrentLanguage) && !row.IsNull(mszCurrentLanguage))
            {
                szText = row[mszCurrentLanguage].ToString();
            }
            return !string.IsNullOrEmpty(szText);
        }
        #endregion
    }
}
