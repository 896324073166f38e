/*
 * Holds a UI path table keyed by 64-bit ID and read from tabtoy binary data. Table deserialization
 * reads every record, then indexes them by ID in one pass. Lookups go only through that index, and
 * a miss returns the caller's default or logs an error and returns null.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_YJCS_UIPath
    {

        public Logger TableLogger = new Logger();

        // All records of the table

        public List<YJCS_UIPathDefine> UIPath = new List<YJCS_UIPathDefine>();
        /// <summary>
        /// Built after the full table is read, and maps each ID to the record object stored in
        /// UIPath.
        /// </summary>
        private Dictionary < long , YJCS_UIPathDefine > _UIPathByID = new Dictionary<long , YJCS_UIPathDefine>();

        /// <summary>
        /// 获取UIPathDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public YJCS_UIPathDefine GetUIPathByID(long ID , YJCS_UIPathDefine def = null)
        {
            YJCS_UIPathDefine ret;
            // Example: ID 4 missing with no default logs "GetUIPathByID failed, ID: 4" and returns
            // null. With a default, that default is returned instead and nothing is logged.
            if (_UIPathByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetUIPathByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_YJCS_UIPath> _DataConfig_YJCS_UIPathDeserializeHandler;
        static DeserializeHandler<DataConfig_YJCS_UIPath> DataConfig_YJCS_UIPathDeserializeHandler
        {
            get
            {
                if (_DataConfig_YJCS_UIPathDeserializeHandler == null)
                {
                    _DataConfig_YJCS_UIPathDeserializeHandler = Deserialize;
                }
                return _DataConfig_YJCS_UIPathDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_YJCS_UIPath ins, DataReader reader)
        {
            int tag = -1;
            // Each 0xa0000 tag yields one YJCS_UIPathDefine record until ReadTag returns -1.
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

            // Begin init _UIPathByID 
            // Generate indexs
        for(int i = 0; i < ins.UIPath.Count; i++)
            {
                var record = ins.UIPath[i];
                // Add throws ArgumentException on a repeated ID, and records lacking an ID all
                // collide at 0.
                ins._UIPathByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<YJCS_UIPathDefine> _UIPathDefineDeserializeHandler;
        static DeserializeHandler<YJCS_UIPathDefine> UIPathDefineDeserializeHandler
        {
            get
            {
                if (_UIPathDefineDeserializeHandler == null)
                {
                    // This static belongs to DataConfig_YJCS_UIPath, so it stays separate from the
                    // handler of the same name in DataConfig_UIPath. It binds the
                    // YJCS_UIPathDefine overload.
                    _UIPathDefineDeserializeHandler = Deserialize;
                }
                return _UIPathDefineDeserializeHandler;
            }
        }
        public static void Deserialize(YJCS_UIPathDefine ins, DataReader reader)
        {
            int tag = -1;
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0x20000:
                        //  [ID](int64 optional)
                        {
                            ins.ID = reader.ReadInt64();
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
    public class YJCS_UIPathDefine
    {
        public long ID;
        /// <summary>
        /// Missing tags leave ID at 0 and Path empty.
        /// </summary>
        public string Path = "";



    }




}
