// Stand-in for the game's server: in-process, accounts kept in memory. The client reaches it through
// Connect(address), which answers only for this machine's addresses. Requests and answers are JSON:
//   login    {id, pw, data}     an empty id opens a new guest account; a known id needs its password; an id
//                               the server does not hold (a restarted server) is registered again. The save
//                               sent along is kept, and the answer carries the account, its units from that
//                               save, the game events and the day's missions the server holds.
//                               A login on a new day counts a day of attendance (after the attend sheet's last
//                               day it starts over); the answer carries the count and the days left.
//   continue {userid, price}    a paid revival: the account must hold the price in cash (its last save).
//   sync     {platformId, data} keeps the save of the account the save names; a save signed in to a platform
//                               that another account already holds gets those accounts back instead (userid -1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public class GameServer
    {
        public class Account
        {
            public int USER_ID;
            public string LoginID;
            public string Password;
            public string PLATFORM_ID = "0";
            public string DATA = string.Empty;
            public int AttendCount;
            public DateTime AttendDate;
        }

        public class GameEvent
        {
            public int type;
            public DateTime startDate;
            public DateTime endDate;
        }

        // The one server of this machine.
        public static GameServer Local = new GameServer();

        public readonly List<Account> Accounts = new List<Account>();
        // What the server hands out at login: the running events and the day's mission numbers (null: none).
        public readonly List<GameEvent> GameEvents = new List<GameEvent>();
        public int[] DailyMissions;

        int m_nNextUserID = 1;

        public static GameServer Connect(string address)
        {
            switch ((address ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "localhost":
                case "127.0.0.1":
                case "::1":
                    return Local;
            }
            return null;
        }

        public string Handle(string command, string request)
        {
            JObject req = JObject.Parse(request);
            switch (command)
            {
                case "login":
                    return Login((string)req["id"], (string)req["pw"], (string)req["data"]);
                case "continue":
                    return ContinueGame((int)req["userid"], (int)req["price"]);
                case "sync":
                    return Sync((string)req["platformId"], (string)req["data"]);
            }
            return Error(1, "Unknown request: " + command);
        }

        string Login(string id, string pw, string data)
        {
            Account account = null;
            if (!string.IsNullOrEmpty(id))
            {
                account = Accounts.Find(a => a.LoginID == id);
                if (account != null && account.Password != pw)
                    return Error(2, "The ID or the password is wrong.");
            }
            if (account == null)
            {
                account = new Account { USER_ID = m_nNextUserID++ };
                account.LoginID = string.IsNullOrEmpty(id) ? "guest" + account.USER_ID : id;
                account.Password = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString("N") : pw;
                Accounts.Add(account);
            }
            if (!string.IsNullOrEmpty(data))
                account.DATA = data;

            int attendDays = AttendDays();
            if (account.AttendDate != DateTime.Today && attendDays > 0)
            {
                account.AttendDate = DateTime.Today;
                account.AttendCount = account.AttendCount % attendDays + 1;
            }

            JObject save = Parse(account.DATA);
            JObject answer = new JObject();
            answer["attendCount"] = account.AttendCount;
            answer["attendRemainDays"] = Math.Max(0, attendDays - account.AttendCount);
            answer["ERROR"] = 0;
            answer["userid"] = account.USER_ID;
            answer["loginID"] = account.LoginID;
            answer["loginPW"] = account.Password;
            answer["characters"] = save["liUnit"] ?? new JArray();
            answer["skills"] = save["liMystique"] ?? new JArray();
            answer["equips"] = save["liEquip"] ?? new JArray();
            answer["nowCharacterUID"] = save["m_nNowSelCharacterUID"] ?? 0;
            answer["events"] = JArray.FromObject(GameEvents);
            if (DailyMissions != null)
            {
                JArray missions = new JArray();
                foreach (int m in DailyMissions)
                    missions.Add(new JObject { ["m"] = m });
                answer["missions"] = missions;
            }
            return answer.ToString();
        }

        string ContinueGame(int userid, int price)
        {
            Account account = Accounts.Find(a => a.USER_ID == userid);
            if (account == null)
                return Error(3, "Unknown account.");
            long cash = (long?)Parse(account.DATA)["m_Cash"] ?? 0;
            if (cash < price)
                return Error(4, "Not enough gems.");
            return new JObject { ["ERROR"] = 0 }.ToString();
        }

        string Sync(string platformId, string data)
        {
            JObject save = Parse(data);
            int userid = (int?)save["m_PlayerID"] ?? -1;
            string loginID = (string)save["m_LoginID"];
            Account account = Accounts.Find(a => a.USER_ID == userid && a.LoginID == loginID);
            if (account == null)
                return Error(3, "Unknown account.");

            if (!string.IsNullOrEmpty(platformId) && platformId != "0" && account.PLATFORM_ID != platformId)
            {
                List<Account> others = Accounts.FindAll(a => a.PLATFORM_ID == platformId);
                if (others.Count > 0)
                {
                    JArray list = new JArray();
                    foreach (Account a in others)
                        list.Add(new JObject { ["DATA"] = a.DATA, ["PLATFORM_ID"] = a.PLATFORM_ID, ["USER_ID"] = a.USER_ID });
                    return new JObject { ["ERROR"] = 0, ["userid"] = -1, ["data"] = list }.ToString();
                }
                account.PLATFORM_ID = platformId;
            }
            account.DATA = data;
            return new JObject { ["ERROR"] = 0, ["userid"] = account.USER_ID }.ToString();
        }

        // The attendance schedule is the game's attend sheet, a day a row: Attend.csv in env GAME_TABLE_DIR (the host
        // sets it to the game's table folder).
        static int AttendDays()
        {
            string path = Path.Combine(Environment.GetEnvironmentVariable("GAME_TABLE_DIR") ?? string.Empty, "Attend.csv");
            return File.Exists(path) ? File.ReadLines(path).Skip(1).Count(l => l.Trim().Length > 0) : 0;
        }

        static JObject Parse(string data)
        {
            return string.IsNullOrEmpty(data) ? new JObject() : JObject.Parse(data);
        }

        static string Error(int error, string message)
        {
            return new JObject { ["ERROR"] = error, ["LOCALIZED_ERROR_MESSAGE"] = message }.ToString();
        }
    }
}
