/*
 * Holds one table of UI names and paths read from tabtoy binary data and answers lookups by UI
 * name. Deserialize for the table reads every record through the cached record handler. It builds
 * the name index only after the tag stream ends, so the index is complete only once the whole
 * table has been read. GetUIPathByUIName reads only that index and never the UIPath list.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_UIPath
    {

        /// <summary>
        /// Receives the error line written when a lookup misses and the caller gave no default.
        /// </summary>
        public Logger TableLogger = new Logger();

        // All records of the table

        public List<UIPathDefine> UIPath = new List<UIPathDefine>();
        /// <summary>
        /// Filled only at the end of table deserialization and keyed by UIName, so two records with
        /// the same name cannot both be indexed.
        /// </summary>
        private Dictionary < string , UIPathDefine > _UIPathByUIName = new Dictionary<string , UIPathDefine>();

        /// <summary>
        /// 获取UIPathDefine表UIName字段为key指向的内容，读取失败将返回null
        /// </summary>
        public UIPathDefine GetUIPathByUIName(string UIName , UIPathDefine def = null)
        {
            UIPathDefine ret;
            // A miss with no default logs an error and returns null. If a default is passed, for
            // example an empty UIPathDefine, that default comes back and nothing is logged. A null
            // UIName makes TryGetValue throw ArgumentNullException.
            if (_UIPathByUIName.TryGetValue(UIName, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetUIPathByUIName failed, UIName: {0}", UIName);
            return def;
        }
        private static DeserializeHandler<DataConfig_UIPath> _DataConfig_UIPathDeserializeHandler;
        static DeserializeHandler<DataConfig_UIPath> DataConfig_UIPathDeserializeHandler
        {
            get
            {
                if (_DataConfig_UIPathDeserializeHandler == null)
                {
                    // Assigning the method group picks the Deserialize overload whose first
                    // parameter matches the delegate type. The delegate is built once and then
                    // reused.
                    _DataConfig_UIPathDeserializeHandler = Deserialize;
                }
                return _DataConfig_UIPathDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_UIPath ins, DataReader reader)
        {
            int tag = -1;
            // Reads tags until ReadTag returns -1. Each 0xa0000 tag adds one record, and other tag
            // values match no case.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.UIPath.Add(reader.ReadStruct(UIPathDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _UIPathByUIName 
            // Generate indexs
        for(int i = 0; i < ins.UIPath.Count; i++)
            {
                var record = ins.UIPath[i];
                // Dictionary.Add throws ArgumentException on a repeated UIName. Records whose
                // UIName tag was absent all share the empty string, so a second such record also
                // throws.
                ins._UIPathByUIName.Add(record.UIName,record);

            }

        }
        private static DeserializeHandler<UIPathDefine> _UIPathDefineDeserializeHandler;
        static DeserializeHandler<UIPathDefine> UIPathDefineDeserializeHandler
        {
            get
            {
                if (_UIPathDefineDeserializeHandler == null)
                {
                    _UIPathDefineDeserializeHandler = Deserialize;
                }
                return _UIPathDefineDeserializeHandler;
            }
        }
        public static void Deserialize(UIPathDefine ins, DataReader reader)
        {
            int tag = -1;
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0x60000:
                        //  [UIName](string optional)
                        {
                            ins.UIName = reader.ReadString();
                        }
                        break;
                    case 0x60001:
                        //  [Path](string optional)
                        {
                            ins.Path = reader.ReadString();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class UIPathDefine
    {
        /// <summary>
        /// A field whose tag never appears keeps this empty-string initializer.
        /// </summary>
        public string UIName = "";
        public string Path = "";



    }




}
