// Plain in-process stand-in for the welvabex SDK leaderboard: per board id, the player's own info,
// goods and one rank row a user (id, name, sex, head, score), kept as JSON in PlayerPrefs so they
// last between runs. No network: the player's own row is kept by the submits; the other players'
// rows are the server's data, stored under the board's key before the game starts, never made up here.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace welvabex
{
    public static class GameRank
    {
        private class BoardData
        {
            public UserInfo self;
            public List<RankItem> rows = new List<RankItem>();
            public Dictionary<int, int> goods = new Dictionary<int, int>();
        }

        private const string KeyPrefix = "welvabex.rank.";
        private const string LocalUserId = "local";
        private static readonly Dictionary<string, int> defaultGoods = new Dictionary<string, int>();

        public static void setDefaultUserInfo(string board, UserInfo info)
        {
            BoardData data = Load(board);
            if (data.self == null && info != null)
            {
                data.self = Copy(info);
                Save(board, data);
            }
        }

        public static void setDefaultGoodsNum(string board, int goodsId, int num)
        {
            defaultGoods[GoodsKey(board, goodsId)] = num;
        }

        public static UserInfo getSelfInfo(string board)
        {
            // The stored info carries the best score: every submit stamps it.
            BoardData data = Load(board);
            return data.self != null ? Copy(data.self) : Blank();
        }

        public static int getSelfGoods(string board, int goodsId, int dflt = 0)
        {
            int num;
            if (Load(board).goods.TryGetValue(goodsId, out num))
            {
                return num;
            }
            if (defaultGoods.TryGetValue(GoodsKey(board, goodsId), out num))
            {
                return num;
            }
            return dflt;
        }

        public static void setSelfGoods(string board, int goodsId, int num)
        {
            BoardData data = Load(board);
            data.goods[goodsId] = num;
            Save(board, data);
        }

        public static void addSelfGoods(string board, int goodsId, int num, int extra = 0)
        {
            setSelfGoods(board, goodsId, getSelfGoods(board, goodsId) + num);
        }

        public static bool useSelfGoods(string board, int goodsId, int num, int extra)
        {
            int have = getSelfGoods(board, goodsId);
            if (have < num)
            {
                return false;
            }
            setSelfGoods(board, goodsId, have - num);
            return true;
        }

        public static void submitRankScore(string board, string score, RetCodeCallback callback)
        {
            long value;
            if (score == null || !long.TryParse(score.Trim(), out value))
            {
                Debug.LogWarning("[welvabex] submitRankScore: not a number: " + score);
                Answer(callback, 1);
                return;
            }
            BoardData data = Load(board);
            string best = SelfScore(data);
            long old;
            if (best == null || !long.TryParse(best, out old) || value > old)
            {
                best = value.ToString();
            }
            data.self = Stamp(data, data.self != null ? data.self : Blank(), best);
            Save(board, data);
            Answer(callback, 0);
        }

        public static void submitUserInfo(string board, UserInfo info, RetCodeCallback callback)
        {
            if (info == null)
            {
                Answer(callback, 1);
                return;
            }
            BoardData data = Load(board);
            UserInfo self = data.self != null ? data.self : Blank();
            self.userName = info.userName;
            self.sex = info.sex;
            self.headImgUrl = info.headImgUrl;
            data.self = Stamp(data, self, SelfScore(data));
            Save(board, data);
            Answer(callback, 0);
        }

        public static void updateRankInfo(string board, string kind, RetCodeCallback callback)
        {
            Answer(callback, 0);
        }

        public static List<RankItem> getRankInfo(string board, string kind)
        {
            List<RankItem> list = BuildRank(Load(board));
            return list.Count > 0 ? list : null;
        }

        public static int getSelfRankId(string board, string kind)
        {
            BoardData data = Load(board);
            RankItem row = SelfRow(data);
            return row != null ? BuildRank(data).IndexOf(row) + 1 : -1;
        }

        public static string getSelfRankScore(string board, string kind)
        {
            return SelfScore(Load(board));
        }

        // The rows by score, best first, numbered from 1.
        private static List<RankItem> BuildRank(BoardData data)
        {
            List<RankItem> list = data.rows.OrderByDescending(row => long.Parse(row.score)).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].rankId = i + 1;
            }
            return list;
        }

        private static RankItem SelfRow(BoardData data)
        {
            string selfId = data.self != null ? data.self.userId : null;
            return data.rows.Find(r => r.userId == selfId);
        }

        private static string SelfScore(BoardData data)
        {
            RankItem row = SelfRow(data);
            return row != null ? row.score : null;
        }

        // The player's row follows the player's info; it joins the rows with the first score.
        private static UserInfo Stamp(BoardData data, UserInfo info, string best)
        {
            if (string.IsNullOrEmpty(info.userId))
            {
                info.userId = LocalUserId;
            }
            if (best != null)
            {
                info.score_all = best;
                info.score_week = best;
                RankItem row = data.rows.Find(r => r.userId == info.userId);
                if (row == null)
                {
                    row = new RankItem();
                    data.rows.Add(row);
                }
                row.userId = info.userId;
                row.userName = info.userName;
                row.sex = info.sex;
                row.headImgUrl = info.headImgUrl;
                row.score = best;
            }
            return info;
        }

        // No user set yet: nothing is known of the player.
        private static UserInfo Blank()
        {
            return new UserInfo();
        }

        private static UserInfo Copy(UserInfo info)
        {
            UserInfo copy = new UserInfo();
            copy.userId = info.userId;
            copy.userName = info.userName;
            copy.sex = info.sex;
            copy.headImgUrl = info.headImgUrl;
            copy.score_week = info.score_week;
            copy.score_all = info.score_all;
            return copy;
        }

        private static void Answer(RetCodeCallback callback, int retcode)
        {
            if (callback != null)
            {
                callback(retcode);
            }
        }

        private static string GoodsKey(string board, int goodsId)
        {
            return board + "/" + goodsId;
        }

        private static BoardData Load(string board)
        {
            string json = PlayerPrefs.GetString(KeyPrefix + board, "");
            return json == "" ? new BoardData() : JsonConvert.DeserializeObject<BoardData>(json);
        }

        private static void Save(string board, BoardData data)
        {
            PlayerPrefs.SetString(KeyPrefix + board, JsonConvert.SerializeObject(data));
        }
    }
}
