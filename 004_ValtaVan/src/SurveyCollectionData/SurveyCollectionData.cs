/*
 * Keeps one shared SurveyCollectionData instance backed by an XML file in the data folder that is
 * read from the registry. The constructor builds the file path and loads it through the base
 * class's ReadXML. Create writes a complete file that lists the fields, each with an order number.
 * Every text used here, including the file name, the field names and the XML framing, comes from
 * A.StringDecoder by number. Failures in either step are logged through ExceptionLog and not
 * rethrown.
 */
using System;
using System.IO;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CollectionData;

namespace ValtaVan.SurveyCollectionData
{
    public class SurveyCollectionData : CollectionData
    {
        /// <summary>
        /// Created on first access through Instance and reused afterwards.
        /// </summary>
        private static SurveyCollectionData iInstance;

        protected SurveyCollectionData()
        {
            try
            {
                // GetDataFolder fills this by reference. The full path is this folder with the
                // decoded name appended directly, and no separator is added here.
                String szDataFolder = String.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
                // mszVersionXML is inherited; Create writes to this same path.
                mszVersionXML = szDataFolder + A.StringDecoder.Decode(39298);
                ReadXML();
            }
            catch (Exception i)
            {
                // The exception is only logged, so Instance still returns an object holding
                // whatever state ReadXML left.
                ExceptionLog.Instance.Write(A.StringDecoder.Decode(39341), i);
            }
        }

        /// <summary>
        /// Creates the instance on the first read; every later read returns the same object.
        /// </summary>
        public static SurveyCollectionData Instance
        {
            get
            {
                if (iInstance == null)
                {
                    iInstance = new SurveyCollectionData();
                }
                return iInstance;
            }
        }

        protected override void Create()
        {
            try
            {
                // Orders 0 through 4 are written as literals, and the counter continues from 5.
                int iCurrentOrder = 5;
                // Builds three header lines, then one CreateField entry per field, then a closing
                // line. The postfix increments give the 48 counted fields orders 5 through 52, so
                // the file holds 53 entries numbered 0 to 52 with no gaps. Inserting a field in
                // the middle shifts the order of every field after it.
                String szXML =
                    A.StringDecoder.Decode(37729) + Environment.NewLine +
                    A.StringDecoder.Decode(37812) + Environment.NewLine +
                    A.StringDecoder.Decode(37829) + Environment.NewLine +
                        CreateField(A.StringDecoder.Decode(37961), 0) +
                        CreateField(A.StringDecoder.Decode(20906), 1) +
                        CreateField(A.StringDecoder.Decode(37982), 2) +
                        CreateField(A.StringDecoder.Decode(37995), 3) +
                        CreateField(A.StringDecoder.Decode(1560), 4) +
                        CreateField(A.StringDecoder.Decode(38028), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38037), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38052), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38075), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38110), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38139), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38166), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38179), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38194), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38215), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38244), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38269), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38304), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38331), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38354), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38387), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38400), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38431), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38442), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38457), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38474), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38505), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38538), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38573), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38600), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38643), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38652), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38675), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38696), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38729), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38746), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38763), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38784), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38807), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38842), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38873), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38890), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38913), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38940), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(38971), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39010), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39027), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39042), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39083), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39100), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39119), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39162), iCurrentOrder++) +
                        CreateField(A.StringDecoder.Decode(39195), iCurrentOrder++) +
                A.StringDecoder.Decode(39224) + Environment.NewLine;
                // WriteAllText replaces any existing file at this path.
                File.WriteAllText(mszVersionXML, szXML);
            }
            catch (Exception i)
            {
                // Write errors are only logged, and the method returns normally.
                ExceptionLog.Instance.Write(A.StringDecoder.Decode(39243), i);
            }
        }
    }
}
