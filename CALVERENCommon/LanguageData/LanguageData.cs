/*
 * Keeps every translation in one DataTable, the store, loaded from an XML file in the data folder,
 * and answers lookups through two dictionaries built from it: by tag, and by Level1 joined to tag.
 * An editor works on a filtered copy made by CreateDataTable; each copied row remembers its store
 * row, and MergeShownRows copies cell edits back before the copy is rebuilt or the store is
 * written to XML or .xls. ReadXLS replaces the store outright and drops the shown copy. Whenever
 * rows are added or their Tag or Level1 values change, BuildIndex must run again, or
 * GetTagFromName answers from the old keys. One lock, the object that also guards the singleton's
 * creation, serialises most of these steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace CALVERENCommon.LanguageData
{
    //==============================================================================
    // Singleton over the translation store, <Data>Language.xml: a table with the
    // columns Level1, Level2, Tag and one column for each language, and the name
    // of the current language.
    //==============================================================================
    public class LanguageData
    {
        /// <summary>
        /// The file name is appended directly to the data folder string from the registry.
        /// </summary>
        public const string szFileName = "Language.xml";
        /// <summary>
        /// Level1, Level2 and Tag are the key columns every store needs; ReadXML adds any that are
        /// missing and ReadXLS refuses a sheet without them.
        /// </summary>
        public const string szLevel1Column = "Level1";
        public const string szLevel2Column = "Level2";
        public const string szTagColumn = "Tag";
        /// <summary>
        /// Both the starting CurrentLanguage and the one language column an empty store gets.
        /// </summary>
        public const string szDefaultLanguage = "English";
        /// <summary>
        /// The group value meaning no filter; it is compared ignoring case, so show_all matches
        /// too.
        /// </summary>
        public const string szShowAll = "SHOW_ALL";

        private static LanguageData instance = null;
        /// <summary>
        /// Guards the singleton's creation and every block below that locks on it, so one thread at
        /// a time reads or changes the store there.
        /// </summary>
        private static readonly object padlock = new object();

        private string mszFilePath;
        private string mszCurrentLanguage;
        private DataTable mStore;
        /// <summary>
        /// mTagIndex maps a Tag to its row; mLevel1TagIndex maps Level1 + "." + Tag, e.g. Main and
        /// Title give Main.Title; with duplicate keys the later row wins.
        /// </summary>
        private Dictionary<string, DataRow> mTagIndex;
        private Dictionary<string, DataRow> mLevel1TagIndex;

        // The table the editor shows (a filtered copy of the store), each of its
        // rows with the store row it came from, and the filter lists
        private DataTable mDataTable;
        /// <summary>
        /// Maps each row of mDataTable to the store row it was copied from; rows added in the
        /// editor have no entry, so MergeShownRows skips them.
        /// </summary>
        private Dictionary<DataRow, DataRow> mShownRows;
        private List<string> mLevel1Filters = new List<string>();
        private List<string> mLevel2Filters = new List<string>();

        private LanguageData()
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            // Joined with no separator, so the folder string must end with one for the file to sit
            // inside it: C:\Data\ gives C:\Data\Language.xml.
            mszFilePath = szDataFolder + szFileName;
            // Set before ReadXML, which replaces it with the saved language when the file holds
            // one.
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
            // The empty store is set first, so a missing file, or a failure before the Translation
            // table is taken, still leaves a table with the key columns and English.
            mStore = NewStore();
            try
            {
                if (File.Exists(mszFilePath))
                {
                    DataSet dataSet = new DataSet();
                    // Auto uses the schema WriteXML embeds, so language columns without any text
                    // yet survive the round trip.
                    dataSet.ReadXml(mszFilePath, XmlReadMode.Auto);
                    if (dataSet.Tables.Contains("Translation"))
                    {
                        // The read table becomes the store and stays in its DataSet, which is why
                        // WriteXML adds a copy rather than the store itself.
                        mStore = dataSet.Tables["Translation"];
                        foreach (string szColumn in new string[] { szLevel1Column, szLevel2Column, szTagColumn })
                        {
                            if (!mStore.Columns.Contains(szColumn))
                            {
                                // Without these columns, row[szColumn] in BuildIndex, InGroup and
                                // Groups would throw ArgumentException.
                                mStore.Columns.Add(szColumn, typeof(string));
                            }
                        }
                    }
                    if (dataSet.Tables.Contains("Setting") && dataSet.Tables["Setting"].Rows.Count > 0)
                    {
                        // A Setting table without a CurrentLanguage column throws here; the catch
                        // logs it and the store taken above is kept.
                        mszCurrentLanguage = dataSet.Tables["Setting"].Rows[0]["CurrentLanguage"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LanguageData.ReadXML", ex);
            }
            // Runs after a failure too, so the indexes match whatever mStore now holds.
            BuildIndex();
        }

        //===========================================================================
        // Write the store, with the edits made in the shown table, and the
        // current language. The schema is written too, so a language column
        // that has no text yet is kept.
        //===========================================================================
        public void WriteXML()
        {
            lock (padlock)
            {
                // Merging first puts the editor's unsaved cell changes into the file; rows added
                // or deleted in the editor are not carried over.
                MergeShownRows();

                DataSet dataSet = new DataSet("Languages");
                DataTable setting = dataSet.Tables.Add("Setting");
                setting.Columns.Add("CurrentLanguage", typeof(string));
                setting.Rows.Add(mszCurrentLanguage);
                // A DataTable can belong to only one DataSet, and the store may still belong to
                // the one ReadXML loaded, so a renamed copy is added instead.
                DataTable translation = mStore.Copy();
                translation.TableName = "Translation";
                dataSet.Tables.Add(translation);

                // Creates the folder if needed; an error creating it or writing the file reaches
                // the caller, since nothing here catches it.
                Directory.CreateDirectory(Path.GetDirectoryName(mszFilePath));
                dataSet.WriteXml(mszFilePath, XmlWriteMode.WriteSchema);
                // Rebuilt because merged edits may have changed the Tag or Level1 values the
                // lookups are keyed on.
                BuildIndex();
            }
        }

        //===========================================================================
        // Copy the shown rows back into the store rows they came from, so the
        // rows the filter hides stay as they are
        //===========================================================================
        private void MergeShownRows()
        {
            // Nothing to merge before the first CreateDataTable or after ReadXLS has cleared the
            // shown table.
            if (mDataTable == null || mShownRows == null)
            {
                return;
            }
            foreach (DataRow shown in mDataTable.Rows)
            {
                DataRow stored;
                // A deleted row's values can't be read, so deleted rows are passed over and their
                // store rows remain as they were.
                if (shown.RowState == DataRowState.Deleted || !mShownRows.TryGetValue(shown, out stored))
                {
                    continue;
                }
                foreach (DataColumn column in mDataTable.Columns)
                {
                    // A column that exists in the shown table alone is not carried into the store.
                    if (mStore.Columns.Contains(column.ColumnName))
                    {
                        stored[column.ColumnName] = shown[column];
                    }
                }
            }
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
                // A row with no Tag is indexed under the empty string, as DBNull converts to an
                // empty string.
                string szTag = row[szTagColumn].ToString();
                mTagIndex[szTag] = row;
                // The same Level1.Tag key GetTagFromName builds from its two arguments.
                mLevel1TagIndex[row[szLevel1Column] + "." + szTag] = row;
            }
        }
        #endregion

        #region Editor
        //===========================================================================
        // The table the editor shows; the editor hands it back before WriteXML
        //===========================================================================
        public DataTable DataTable
        {
            get { return mDataTable; }
            set { mDataTable = value; }
        }

        //===========================================================================
        // Build the shown table from the store rows in the level-1 and level-2
        // groups (SHOW_ALL: any), after keeping the edits of the table shown so
        // far; fill the level-1 list and the level-2 list of szLevel1
        //===========================================================================
        public void CreateDataTable(string szLevel1, string szLevel2)
        {
            lock (padlock)
            {
                // The previous shown table's edits go into the store before that table is
                // replaced, then the indexes are rebuilt to reflect them.
                MergeShownRows();
                BuildIndex();

                // Clone copies the columns only, so the shown table has every language column the
                // store has at this moment.
                DataTable shownTable = mStore.Clone();
                Dictionary<DataRow, DataRow> shownRows = new Dictionary<DataRow, DataRow>();
                foreach (DataRow row in mStore.Rows)
                {
                    if (InGroup(row, szLevel1Column, szLevel1) && InGroup(row, szLevel2Column, szLevel2))
                    {
                        // Rows.Add(ItemArray) copies the values into a new row, and that new row
                        // becomes the key back to its source.
                        shownRows[shownTable.Rows.Add(row.ItemArray)] = row;
                    }
                }
                // Accepting makes every copied row Unchanged, so later RowState values reflect
                // only the editor's changes.
                shownTable.AcceptChanges();
                mDataTable = shownTable;
                mShownRows = shownRows;

                // The level-1 list comes from all rows whatever the filter; the level-2 list only
                // from the rows of szLevel1.
                mLevel1Filters = Groups(szLevel1Column, null);
                mLevel2Filters = Level2Groups(szLevel1);
            }
        }

        //===========================================================================
        // Fill the level-2 list with the level-2 groups of szLevel1; the shown
        // table is left alone
        //===========================================================================
        public void CreateLevel2Filter(string szLevel1)
        {
            lock (padlock)
            {
                mLevel2Filters = Level2Groups(szLevel1);
            }
        }

        public int Level1FilterCount
        {
            get { return mLevel1Filters.Count; }
        }

        /// <summary>
        /// nIndex must be below Level1FilterCount, or the list throws ArgumentOutOfRangeException;
        /// the same holds for the level-2 list.
        /// </summary>
        public string Level1FilterAtIndex(int nIndex)
        {
            return mLevel1Filters[nIndex];
        }

        public int Level2FilterCount
        {
            get { return mLevel2Filters.Count; }
        }

        public string Level2FilterAtIndex(int nIndex)
        {
            return mLevel2Filters[nIndex];
        }

        //===========================================================================
        // The languages: every store column but Level1, Level2 and Tag
        //===========================================================================
        public int LanguageCount
        {
            // Each call builds a fresh list from the store's columns, so counts and indexes follow
            // AddLanguage and ReadXLS at once.
            get { return Languages().Count; }
        }

        public string LanguageAtIndex(int nIndex)
        {
            return Languages()[nIndex];
        }

        //===========================================================================
        // Add a language column with no text yet; false when a column of that
        // name is there already
        //===========================================================================
        public bool AddLanguage(string szLanguage)
        {
            lock (padlock)
            {
                if (mStore.Columns.Contains(szLanguage))
                {
                    return false;
                }
                // The new column is DBNull in every row, which Translation treats as no text, and
                // it reaches the shown table only at the next CreateDataTable.
                mStore.Columns.Add(szLanguage, typeof(string));
                return true;
            }
        }

        //===========================================================================
        // Replace the store with the first sheet of an .xls file: a header row
        // naming the columns (Level1, Level2, Tag and the languages), then one
        // row for each tag
        //===========================================================================
        public void ReadXLS(string szPath)
        {
            DataTable store = new DataTable("Translation");
            // The sheet is read before the lock is taken; a read failure, a missing key column or
            // a duplicate header name throws and leaves the current store unchanged.
            using (FileStream stream = new FileStream(szPath, FileMode.Open, FileAccess.Read))
            {
                HSSFWorkbook workbook = new HSSFWorkbook(stream);
                ISheet sheet = workbook.GetSheetAt(0);
                DataFormatter formatter = new DataFormatter();
                IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();

                // The first defined row is the header; rows before it are not read at all.
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                Dictionary<int, string> columns = new Dictionary<int, string>();
                if (header != null)
                {
                    foreach (ICell cell in header)
                    {
                        string szName = formatter.FormatCellValue(cell, evaluator).Trim();
                        // A blank header cell gives no column, and the cells below it are never
                        // read.
                        if (szName.Length > 0)
                        {
                            store.Columns.Add(szName, typeof(string));
                            columns[cell.ColumnIndex] = szName;
                        }
                    }
                }
                foreach (string szColumn in new string[] { szLevel1Column, szLevel2Column, szTagColumn })
                {
                    if (!store.Columns.Contains(szColumn))
                    {
                        throw new InvalidDataException(szPath + " has no column " + szColumn);
                    }
                }

                // Data rows start right after the header; GetRow gives null for rows never
                // created, and those are skipped.
                for (int nRow = sheet.FirstRowNum + 1; nRow <= sheet.LastRowNum; nRow++)
                {
                    IRow row = sheet.GetRow(nRow);
                    if (row == null)
                    {
                        continue;
                    }
                    DataRow dataRow = store.NewRow();
                    bool bAnyText = false;
                    foreach (KeyValuePair<int, string> column in columns)
                    {
                        ICell cell = row.GetCell(column.Key);
                        // With the evaluator, formula cells give their computed value, and
                        // FormatCellValue returns the text the cell displays.
                        string szText = cell == null ? string.Empty : formatter.FormatCellValue(cell, evaluator);
                        if (szText.Length > 0)
                        {
                            // Empty cells stay DBNull rather than becoming empty strings.
                            dataRow[column.Value] = szText;
                            bAnyText = true;
                        }
                    }
                    // A row with no text in any named column is dropped.
                    if (bAnyText)
                    {
                        store.Rows.Add(dataRow);
                    }
                }
            }

            // The new store replaces the old with no merge, so unsaved edits in the shown table
            // are discarded until CreateDataTable runs again; CurrentLanguage is kept even when
            // the sheet lacks that column, and lookups then return their fallbacks.
            lock (padlock)
            {
                mStore = store;
                mDataTable = null;
                mShownRows = null;
                BuildIndex();
            }
        }

        //===========================================================================
        // Write the store, with the edits made in the shown table, to a new .xls
        // file, laid out as ReadXLS reads it
        //===========================================================================
        public void WriteXLS(string szPath)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Translation");
            lock (padlock)
            {
                MergeShownRows();
                // The header row holds the column names in store order, as ReadXLS expects on the
                // first row.
                IRow header = sheet.CreateRow(0);
                for (int nColumn = 0; nColumn < mStore.Columns.Count; nColumn++)
                {
                    header.CreateCell(nColumn).SetCellValue(mStore.Columns[nColumn].ColumnName);
                }
                for (int nRow = 0; nRow < mStore.Rows.Count; nRow++)
                {
                    IRow row = sheet.CreateRow(nRow + 1);
                    for (int nColumn = 0; nColumn < mStore.Columns.Count; nColumn++)
                    {
                        // A DBNull value gets no cell at all, which ReadXLS reads back as empty
                        // and leaves DBNull.
                        if (!mStore.Rows[nRow].IsNull(nColumn))
                        {
                            row.CreateCell(nColumn).SetCellValue(mStore.Rows[nRow][nColumn].ToString());
                        }
                    }
                }
            }
            // FileMode.Create overwrites an existing file; the workbook is written after the lock
            // is released.
            using (FileStream stream = new FileStream(szPath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        private static bool InGroup(DataRow row, string szColumn, string szGroup)
        {
            // SHOW_ALL matches every row; otherwise the match is exact and case-sensitive, with a
            // null cell counting as the empty string.
            return string.Compare(szGroup, szShowAll, true) == 0 || row[szColumn].ToString() == szGroup;
        }

        //===========================================================================
        // The distinct, non-blank values of a column, sorted; only rows of the
        // level-1 group szLevel1 when it is given
        //===========================================================================
        private List<string> Groups(string szColumn, string szLevel1)
        {
            List<string> groups = new List<string>();
            foreach (DataRow row in mStore.Rows)
            {
                string szGroup = row[szColumn].ToString();
                // Blank values are left out, groups.Contains keeps one copy of each, and a null
                // szLevel1 takes every row.
                if (szGroup.Length > 0 && !groups.Contains(szGroup)
                    && (szLevel1 == null || row[szLevel1Column].ToString() == szLevel1))
                {
                    groups.Add(szGroup);
                }
            }
            // Sorted ignoring case: B, a, C becomes a, B, C.
            groups.Sort(StringComparer.OrdinalIgnoreCase);
            return groups;
        }

        //===========================================================================
        // With level 1 SHOW_ALL the level-2 list holds nothing but SHOW_ALL, as
        // the editor's level-1 handler has it
        //===========================================================================
        private List<string> Level2Groups(string szLevel1)
        {
            // This returns an empty list, so Level2FilterCount is 0.
            if (string.Compare(szLevel1, szShowAll, true) == 0)
            {
                return new List<string>();
            }
            return Groups(szLevel2Column, szLevel1);
        }

        private List<string> Languages()
        {
            lock (padlock)
            {
                List<string> languages = new List<string>();
                foreach (DataColumn column in mStore.Columns)
                {
                    // Any column other than the three key columns counts as a language, in the
                    // store's column order.
                    if (column.ColumnName != szLevel1Column && column.ColumnName != szLevel2Column && column.ColumnName != szTagColumn)
                    {
                        languages.Add(column.ColumnName);
                    }
                }
                return languages;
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
                // First the pair is tried as Level1 and tag: (CommonGroup, Yes) looks up
                // CommonGroup.Yes. Then the first argument alone as a tag: (OkBtnText, OK) finds
                // the row tagged OkBtnText. A row found without text in the current language falls
                // through to the next step.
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
            // With both arguments the tag, the key Tag.Tag is tried first, then the tag alone.
            return GetTagFromName(szTag, szTag);
        }

        private bool Translation(DataRow row, out string szText)
        {
            szText = null;
            // No text when the current language has no column or its cell is null; an empty string
            // also counts as none, so the caller's fallback is used.
            if (mStore.Columns.Contains(mszCurrentLanguage) && !row.IsNull(mszCurrentLanguage))
            {
                szText = row[mszCurrentLanguage].ToString();
            }
            return !string.IsNullOrEmpty(szText);
        }
        #endregion
    }
}
