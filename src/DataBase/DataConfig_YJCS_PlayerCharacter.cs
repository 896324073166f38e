/*
 * Holds the player character table read from tabtoy binary data and looks characters up by 64-bit
 * ID. Table deserialization reads each record through the cached per-record handler, then indexes
 * the finished list by ID. A record's stats start from their field initializers, so any stat not
 * present in the data keeps its default. A failed lookup returns the caller's default, or logs and
 * returns null.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_YJCS_PlayerCharacter
    {

        public Logger TableLogger = new Logger();

        // All records of the table

        public List<YJCS_PlayerCharacterDefine> PlayerCharacter = new List<YJCS_PlayerCharacterDefine>();
        /// <summary>
        /// Filled only after the whole table is read, and holds the same record objects as the
        /// PlayerCharacter list.
        /// </summary>
        private Dictionary < long , YJCS_PlayerCharacterDefine > _PlayerCharacterByID = new Dictionary<long , YJCS_PlayerCharacterDefine>();

        /// <summary>
        /// 获取PlayerCharacterDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public YJCS_PlayerCharacterDefine GetPlayerCharacterByID(long ID , YJCS_PlayerCharacterDefine def = null)
        {
            YJCS_PlayerCharacterDefine ret;
            // Example: GetPlayerCharacterByID(2) with no character 2 logs the failure and returns
            // null. Passing a default returns that default and suppresses the log.
            if (_PlayerCharacterByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetPlayerCharacterByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_YJCS_PlayerCharacter> _DataConfig_YJCS_PlayerCharacterDeserializeHandler;
        static DeserializeHandler<DataConfig_YJCS_PlayerCharacter> DataConfig_YJCS_PlayerCharacterDeserializeHandler
        {
            get
            {
                if (_DataConfig_YJCS_PlayerCharacterDeserializeHandler == null)
                {
                    _DataConfig_YJCS_PlayerCharacterDeserializeHandler = Deserialize;
                }
                return _DataConfig_YJCS_PlayerCharacterDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_YJCS_PlayerCharacter ins, DataReader reader)
        {
            int tag = -1;
            // Each 0xa0000 tag reads one nested character record until ReadTag returns -1.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.PlayerCharacter.Add(reader.ReadStruct(PlayerCharacterDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _PlayerCharacterByID 
            // Generate indexs
        for(int i = 0; i < ins.PlayerCharacter.Count; i++)
            {
                var record = ins.PlayerCharacter[i];
                // Add throws ArgumentException if two characters share an ID, including several
                // characters that all lack an ID and so default to 0.
                ins._PlayerCharacterByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<YJCS_PlayerCharacterDefine> _PlayerCharacterDefineDeserializeHandler;
        static DeserializeHandler<YJCS_PlayerCharacterDefine> PlayerCharacterDefineDeserializeHandler
        {
            get
            {
                if (_PlayerCharacterDefineDeserializeHandler == null)
                {
                    // The delegate is created on first access and reused for every character
                    // record read.
                    _PlayerCharacterDefineDeserializeHandler = Deserialize;
                }
                return _PlayerCharacterDefineDeserializeHandler;
            }
        }
        public static void Deserialize(YJCS_PlayerCharacterDefine ins, DataReader reader)
        {
            int tag = -1;
            // Tags may arrive in any order. Each case overwrites just its own field, and fields
            // with no tag keep their initializer.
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
                        //  [Name](string optional)
                        {
                            ins.Name = reader.ReadString();
                        }
                        break;
                    case 0x10002:
                        //  [ResID](int32 optional)
                        {
                            ins.ResID = reader.ReadInt32();
                        }
                        break;
                    case 0x50003:
                        //  [Speed](float optional)
                        {
                            // Speed and Acceleration are read as floats. When the tag is missing,
                            // they keep their default of 1.
                            ins.Speed = reader.ReadFloat();
                        }
                        break;
                    case 0x50004:
                        //  [Acceleration](float optional)
                        {
                            ins.Acceleration = reader.ReadFloat();
                        }
                        break;
                    case 0x60005:
                        //  [IndicatorColor](string optional)
                        {
                            // The colour is kept as a raw string, and no format check is done
                            // here.
                            ins.IndicatorColor = reader.ReadString();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class YJCS_PlayerCharacterDefine
    {
        public long ID;
        public string Name = "";
        public int ResID;
        /// <summary>
        /// Example: a record holding only ID and Name loads with Speed 1, Acceleration 1 and
        /// IndicatorColor "FFFFFF".
        /// </summary>
        public float Speed = 1f;
        public float Acceleration = 1f;
        public string IndicatorColor = "FFFFFF";



    }




}
