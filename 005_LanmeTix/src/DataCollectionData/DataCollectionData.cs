/*
 * Keeps a single shared CollectionData object bound to Collection.xml in the data folder taken
 * from the registry. The constructor sets the file path and then reads the XML through the base
 * class. The Create override builds a default document with one field entry per FIELD member and
 * writes it to that same path. The constructor and Create both log their exceptions instead of
 * throwing them, so callers always get an object back even when reading or writing fails.
 */
using System;
using System.IO;

using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CollectionData;
using CALVERENCommon.CALVERENData;

namespace LanmeTix.DataCollectionData
{
    /// <summary>
    /// 紀錄Client端是資料 :  Collesction.xml
    /// </summary>
    public class DataCollectionData : CollectionData
    {
        /// <summary>
        /// 單例模式
        /// </summary>
        private static DataCollectionData _instance;

        /// <summary>
        /// ctor
        /// </summary>
        protected DataCollectionData()
        {
            // If the folder lookup or the read fails, the error is logged and construction still
            // completes, so Instance never returns null.
            try
            {
                // GetDataFolder fills this string through the ref argument.
                string outPath = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref outPath);
                // mszVersionXML is inherited from CollectionData, and Create also writes to this
                // path.
                mszVersionXML = outPath + "\\Collection.xml";
                // The path is assigned before this call, so the read comes after the target file
                // has been chosen.
                base.ReadXML();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataCollectionData.DataCollectionData()", ex);
            }
        }

        #region Pubilc Field

        /// <summary>
        /// 單例模式
        /// </summary>
        public static DataCollectionData Instance
        {
            get 
            {
                // The object is built on first access; every later access returns that same
                // object, so the constructor's read happens once.
                if (null == _instance)
                {
                    _instance = new DataCollectionData();
                }
                return _instance;
            }
        }

        #endregion

        #region Pubilc method

        /// <summary>
        /// 產生Collection.XML
        /// </summary>
        protected override void Create()
        {
            // A failure to build or write the file is logged here and never reaches the caller.
            try
            {
                // The whole document is assembled in memory and written in one call at the end.
                string strTemp = string.Empty;
                // The declaration says utf-8, which matches the default encoding File.WriteAllText
                // uses.
                strTemp += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine;
                // The root element is named xml, and a single data element holds every field
                // entry.
                strTemp += "<xml>" + Environment.NewLine;
                strTemp += "    <data>" + Environment.NewLine;
                // Each call passes a FIELD member together with its own numeric value, so a member
                // whose value is 3 is passed as (member, 3). The order of the calls sets the order
                // of the entries in the file.
                strTemp += CreateField(DataCollectionData.FIELD.version, (int)DataCollectionData.FIELD.version);
                strTemp += CreateField(DataCollectionData.FIELD.pms_smr, (int)DataCollectionData.FIELD.pms_smr);
                strTemp += CreateField(DataCollectionData.FIELD.dtm_date, (int)DataCollectionData.FIELD.dtm_date);
                strTemp += CreateField(DataCollectionData.FIELD.mcl_flow, (int)DataCollectionData.FIELD.mcl_flow);
                strTemp += CreateField(DataCollectionData.FIELD.bibo, (int)DataCollectionData.FIELD.bibo);

                // Blank lines between the groups are only for reading; they add nothing to the
                // output.
                strTemp += CreateField(DataCollectionData.FIELD.pms_smrs, (int)DataCollectionData.FIELD.pms_smrs);
                strTemp += CreateField(DataCollectionData.FIELD.pip_smrs, (int)DataCollectionData.FIELD.pip_smrs);
                strTemp += CreateField(DataCollectionData.FIELD.pip_cnt, (int)DataCollectionData.FIELD.pip_cnt);
                strTemp += CreateField(DataCollectionData.FIELD.com_pms, (int)DataCollectionData.FIELD.com_pms);
                strTemp += CreateField(DataCollectionData.FIELD.lin_record, (int)DataCollectionData.FIELD.lin_record);
                
                // A FIELD member with no call here is left out of a newly created file, so adding
                // a member also needs a line in this list.
                strTemp += CreateField(DataCollectionData.FIELD.icl_err, (int)DataCollectionData.FIELD.icl_err);
                strTemp += CreateField(DataCollectionData.FIELD.icl_item, (int)DataCollectionData.FIELD.icl_item);
                strTemp += CreateField(DataCollectionData.FIELD.size_item, (int)DataCollectionData.FIELD.size_item);
                strTemp += CreateField(DataCollectionData.FIELD.sxl_item, (int)DataCollectionData.FIELD.sxl_item);
                strTemp += CreateField(DataCollectionData.FIELD.ppg_item, (int)DataCollectionData.FIELD.ppg_item);
                
                strTemp += CreateField(DataCollectionData.FIELD.mcl_check, (int)DataCollectionData.FIELD.mcl_check);
                strTemp += CreateField(DataCollectionData.FIELD.cpm_config, (int)DataCollectionData.FIELD.cpm_config);
                strTemp += CreateField(DataCollectionData.FIELD.active_pip, (int)DataCollectionData.FIELD.active_pip);
                strTemp += CreateField(DataCollectionData.FIELD.flow_times, (int)DataCollectionData.FIELD.flow_times);
                strTemp += CreateField(DataCollectionData.FIELD.mcl_jump, (int)DataCollectionData.FIELD.mcl_jump);
                strTemp += CreateField(DataCollectionData.FIELD.mcl_vision, (int)DataCollectionData.FIELD.mcl_vision);
              
                // Each line reads the enum twice; renaming a member means changing both places on
                // that line.
                strTemp += CreateField(DataCollectionData.FIELD.mcl_sxlcnt, (int)DataCollectionData.FIELD.mcl_sxlcnt);
                strTemp += CreateField(DataCollectionData.FIELD.mcl_ppgcnt, (int)DataCollectionData.FIELD.mcl_ppgcnt);
                strTemp += CreateField(DataCollectionData.FIELD.mcl_reset, (int)DataCollectionData.FIELD.mcl_reset);

                strTemp += CreateField(DataCollectionData.FIELD.msg_Manual, (int)DataCollectionData.FIELD.msg_Manual);
                strTemp += CreateField(DataCollectionData.FIELD.anodamage_5x, (int)DataCollectionData.FIELD.anodamage_5x);
                strTemp += CreateField(DataCollectionData.FIELD.lin_sxl, (int)DataCollectionData.FIELD.lin_sxl);
                strTemp += CreateField(DataCollectionData.FIELD.lin_ppg, (int)DataCollectionData.FIELD.lin_ppg);
                strTemp += CreateField(DataCollectionData.FIELD.lin_psd, (int)DataCollectionData.FIELD.lin_psd);

                // This group holds only one entry.
                strTemp += CreateField(DataCollectionData.FIELD.setup_list, (int)DataCollectionData.FIELD.setup_list);

                strTemp += CreateField(DataCollectionData.FIELD.pip_power, (int)DataCollectionData.FIELD.pip_power);
                strTemp += CreateField(DataCollectionData.FIELD.pip_action, (int)DataCollectionData.FIELD.pip_action);
                strTemp += CreateField(DataCollectionData.FIELD.pip_pdd, (int)DataCollectionData.FIELD.pip_pdd);
                strTemp += CreateField(DataCollectionData.FIELD.error_item, (int)DataCollectionData.FIELD.error_item);
                strTemp += CreateField(DataCollectionData.FIELD.cratio_power, (int)DataCollectionData.FIELD.cratio_power);
                
                // These are the last field entries before the closing tags.
                strTemp += CreateField(DataCollectionData.FIELD.pip_istead, (int)DataCollectionData.FIELD.pip_istead);
                strTemp += CreateField(DataCollectionData.FIELD.mesh_smr, (int)DataCollectionData.FIELD.mesh_smr);
                strTemp += CreateField(DataCollectionData.FIELD.mesh_record, (int)DataCollectionData.FIELD.mesh_record);

                // The closing tags mirror the opening ones in reverse order; changing either side
                // alone makes the XML malformed.
                strTemp += "    </data>" + Environment.NewLine;
                strTemp += "</xml>" + Environment.NewLine;
                // WriteAllText creates the file or overwrites an existing one. If the folder is
                // missing it throws, and the catch below logs that.
                File.WriteAllText(mszVersionXML, strTemp);
            }
            catch (Exception ex)
            {
                // The message is tagged with the method name, and the caller is not told that the
                // write failed.
                ExceptionLog.Instance.Write("DataCollectionData.Create()", ex);
            }
        }
        #endregion
    }
}
