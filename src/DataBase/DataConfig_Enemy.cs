/*
 * Holds the enemy table read from tabtoy binary data. It keeps every record in read order and an
 * index by integer ID for lookups. Deserialize for the table pulls each record through the lazily
 * cached EnemyDefine handler, then indexes all records in one pass once the tag stream ends.
 * GetEnemyByID consults only that index, so records appended to Enemy later are not found by ID.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_Enemy
    {

        /// <summary>
        /// Target of the error line logged when an ID lookup fails and no fallback was given.
        /// </summary>
        public Logger TableLogger = new Logger();

        // All records of the table

        public List<EnemyDefine> Enemy = new List<EnemyDefine>();
        /// <summary>
        /// Built in Deserialize after all records are read. A record whose ID tag was absent is
        /// indexed under 0.
        /// </summary>
        private Dictionary < int , EnemyDefine > _EnemyByID = new Dictionary<int , EnemyDefine>();

        /// <summary>
        /// 获取EnemyDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public EnemyDefine GetEnemyByID(int ID , EnemyDefine def = null)
        {
            EnemyDefine ret;
            // Example: GetEnemyByID(7) with no record 7 logs "GetEnemyByID failed, ID: 7" and
            // returns null, while GetEnemyByID(7, fallback) returns fallback without logging.
            if (_EnemyByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetEnemyByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_Enemy> _DataConfig_EnemyDeserializeHandler;
        static DeserializeHandler<DataConfig_Enemy> DataConfig_EnemyDeserializeHandler
        {
            get
            {
                if (_DataConfig_EnemyDeserializeHandler == null)
                {
                    _DataConfig_EnemyDeserializeHandler = Deserialize;
                }
                return _DataConfig_EnemyDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_Enemy ins, DataReader reader)
        {
            int tag = -1;
            // ReadTag returning -1 ends the table, and each 0xa0000 tag reads one nested
            // EnemyDefine record.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.Enemy.Add(reader.ReadStruct(EnemyDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _EnemyByID 
            // Generate indexs
        for(int i = 0; i < ins.Enemy.Count; i++)
            {
                var record = ins.Enemy[i];
                // Add throws ArgumentException when two records share an ID, which stops index
                // construction partway through the list.
                ins._EnemyByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<EnemyDefine> _EnemyDefineDeserializeHandler;
        static DeserializeHandler<EnemyDefine> EnemyDefineDeserializeHandler
        {
            get
            {
                if (_EnemyDefineDeserializeHandler == null)
                {
                    // Cached so every ReadStruct call reuses one delegate. The EnemyDefine
                    // overload is chosen by the delegate's parameter type.
                    _EnemyDefineDeserializeHandler = Deserialize;
                }
                return _EnemyDefineDeserializeHandler;
            }
        }
        public static void Deserialize(EnemyDefine ins, DataReader reader)
        {
            int tag = -1;
            // Each case reads exactly the value type its tag carries. The order of tags in the
            // data does not matter, and a repeated tag overwrites the earlier value.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0x10000:
                        //  [ID](int32 optional)
                        {
                            ins.ID = reader.ReadInt32();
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
                    case 0x80003:
                        //  [EnemyType](Enum optional)
                        {
                            // ReadEnum converts the stored value into an EnemyType.
                            ins.EnemyType = reader.ReadEnum<EnemyType>();
                        }
                        break;
                    case 0x50004:
                        //  [LinearSpeed](float optional)
                        {
                            ins.LinearSpeed = reader.ReadFloat();
                        }
                        break;
                    case 0x10005:
                        //  [Score](int32 optional)
                        {
                            ins.Score = reader.ReadInt32();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class EnemyDefine
    {
        /// <summary>
        /// Fields absent from the data keep C# defaults: 0 for the numbers, EnemyType value 0, and
        /// an empty Name.
        /// </summary>
        public int ID;
        public string Name = "";
        public int ResID;
        public EnemyType EnemyType;
        public float LinearSpeed;
        public int Score;



    }




}
