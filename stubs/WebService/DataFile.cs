// Stand-in for the web service's database: the one plain data file of the web-service replacement
// (stubs/WebService). It holds one [Section] per kind of record, each followed by a line of column
// names and one line per record, fields separated by tabs. A person may edit it (the system,
// version, menu, marker and marker-mode records come only from here); the service reads it for
// every call and writes it back when a call changed it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace WebService
{
    //==============================================================================
    // One kind of record: its columns and its rows, all fields kept as text
    //==============================================================================
    public class Table
    {
        public string Name;
        public string[] Columns;
        public List<string[]> Rows = new List<string[]>();

        public Table(string szName, string[] columns)
        {
            Name = szName;
            Columns = columns;
        }

        public int Column(string szColumn)
        {
            return Array.IndexOf(Columns, szColumn);
        }

        //===========================================================================
        // The rows whose column holds the value (compared without case when asked)
        //===========================================================================
        public List<string[]> Find(string szColumn, string szValue, bool bIgnoreCase)
        {
            int nColumn = Column(szColumn);
            List<string[]> found = new List<string[]>();
            foreach (string[] row in Rows)
            {
                if (string.Compare(row[nColumn], szValue, bIgnoreCase) == 0)
                {
                    found.Add(row);
                }
            }
            return found;
        }

        //===========================================================================
        // Add a row whose ID is one more than the highest ID there; returns the row
        //===========================================================================
        public string[] AddWithID()
        {
            int nHighest = 0;
            foreach (string[] row in Rows)
            {
                int nID;
                if (int.TryParse(row[0], out nID) && nID > nHighest)
                {
                    nHighest = nID;
                }
            }
            string[] added = NewRow();
            added[0] = (nHighest + 1).ToString();
            Rows.Add(added);
            return added;
        }

        public string[] NewRow()
        {
            string[] row = new string[Columns.Length];
            for (int i = 0; i < row.Length; i++)
            {
                row[i] = string.Empty;
            }
            return row;
        }

        public DataTable ToDataTable(List<string[]> rows)
        {
            DataTable table = new DataTable(Name);
            foreach (string szColumn in Columns)
            {
                table.Columns.Add(szColumn, typeof(string));
            }
            foreach (string[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }
    }

    //==============================================================================
    // The data file: reads all sections, writes them back in a fixed order
    //==============================================================================
    public class DataFile
    {
        #region Layout
        public static readonly string[][] Layout =
        {
            new string[] { "System", "Key", "Value" },
            new string[] { "Version", "Filter", "Status", "Tree", "Total", "Index", "Sort", "Build", "Display", "Time", "Text" },
            new string[] { "Menu", "ID", "PageID", "OptionID", "WidgetID" },
            new string[] { "Marker", "ID", "Marker", "Value" },
            new string[] { "MarkerMode", "ID", "ModeID", "MarkerID", "AdcSample", "RepeatControl" },
            new string[] { "User", "ID", "UserName", "Password", "RealName", "Access", "Company", "AddressLine1", "AddressLine2",
                "PostCode", "County", "Country", "Telephone", "Mobile", "EcertCount", "Privilege", "Notification", "MarketingNotification" },
            new string[] { "Message", "ID", "From", "FromName", "To", "DateTime", "Subject", "Body" },
            new string[] { "MessageTo", "ID", "MessageID", "UserName", "Status" },
            new string[] { "Warranty", "ID", "User", "SerialNumber", "PurchaseDate", "RegistrationDate" },
            new string[] { "Log", "ID", "DateTime", "Text" }
        };

        private const string szHeading =
            "# Data file of the web-service replacement (stubs/WebService).\n" +
            "# One [Section] per kind of record, then a line of column names, then one line per record.\n" +
            "# Fields are separated by tabs; in a field \\t, \\n, \\r and \\\\ stand for a tab, a newline,\n" +
            "# a carriage return and a backslash. Lines starting with # are skipped. The service rewrites\n" +
            "# this file (without comments) whenever the program changes a record.\n";
        #endregion

        private string mszPath;
        public Dictionary<string, Table> Tables = new Dictionary<string, Table>();

        public DataFile(string szPath)
        {
            mszPath = szPath;
        }

        public Table this[string szName]
        {
            get
            {
                return Tables[szName];
            }
        }

        #region Read and write
        //===========================================================================
        // Read the file; a missing file reads as empty sections. Columns are
        // matched by name, so a person may leave some out or reorder them.
        //===========================================================================
        public void Load()
        {
            Tables.Clear();
            foreach (string[] layout in Layout)
            {
                string[] columns = new string[layout.Length - 1];
                Array.Copy(layout, 1, columns, 0, columns.Length);
                Tables[layout[0]] = new Table(layout[0], columns);
            }
            if (!File.Exists(mszPath))
            {
                return;
            }

            Table table = null;
            int[] map = null;
            foreach (string szRawLine in File.ReadAllLines(mszPath))
            {
                string szLine = szRawLine.TrimEnd('\r');
                if (szLine.Trim().Length == 0 || szLine.StartsWith("#"))
                {
                    continue;
                }
                if (szLine.StartsWith("[") && szLine.TrimEnd().EndsWith("]"))
                {
                    string szName = szLine.Trim().Trim('[', ']').Trim();
                    Tables.TryGetValue(szName, out table);
                    map = null;
                    continue;
                }
                if (table == null)
                {
                    continue;
                }
                string[] fields = szLine.Split('\t');
                if (map == null)
                {
                    map = new int[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        map[i] = table.Column(fields[i].Trim());
                    }
                    continue;
                }
                string[] row = table.NewRow();
                for (int i = 0; i < fields.Length && i < map.Length; i++)
                {
                    if (map[i] >= 0)
                    {
                        row[map[i]] = Unescape(fields[i]);
                    }
                }
                table.Rows.Add(row);
            }
        }

        public void Save()
        {
            StringBuilder text = new StringBuilder(szHeading);
            foreach (string[] layout in Layout)
            {
                Table table = Tables[layout[0]];
                text.Append("\n[").Append(table.Name).Append("]\n");
                text.Append(string.Join("\t", table.Columns)).Append('\n');
                foreach (string[] row in table.Rows)
                {
                    string[] fields = new string[row.Length];
                    for (int i = 0; i < row.Length; i++)
                    {
                        fields[i] = Escape(row[i]);
                    }
                    text.Append(string.Join("\t", fields)).Append('\n');
                }
            }
            string szFolder = Path.GetDirectoryName(Path.GetFullPath(mszPath));
            Directory.CreateDirectory(szFolder);
            File.WriteAllText(mszPath, text.ToString());
        }
        #endregion

        #region Escapes
        private static string Escape(string szField)
        {
            return szField.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string szField)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < szField.Length; i++)
            {
                char c = szField[i];
                if (c == '\\' && i + 1 < szField.Length)
                {
                    i++;
                    switch (szField[i])
                    {
                        case 't':
                            c = '\t';
                            break;
                        case 'n':
                            c = '\n';
                            break;
                        case 'r':
                            c = '\r';
                            break;
                        default:
                            c = szField[i];
                            break;
                    }
                }
                text.Append(c);
            }
            return text.ToString();
        }
        #endregion
    }
}
