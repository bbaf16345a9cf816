// Stand-in for the phone's local notifications (the Android alarm and notification services that a local-push
// plugin drives). Like such a plugin it keeps its schedule in the app's preferences (PlayerPrefs), so it outlives
// the app. The phone's clock is the wall clock at start plus the engine's unscaled time, so a host's waiting lets
// notifications come due. A due notification is shown (printed) and counts as received until cleared.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Services
{
    public static class LocalNotifications
    {
        class Notification
        {
            public int id;
            public DateTime fireTime;
            public string title;
            public string text;
        }

        class State
        {
            public List<Notification> scheduled = new List<Notification>();
            public List<int> received = new List<int>();
        }

        const string PrefsKey = "__LocalNotifications__";
        static readonly DateTime s_start = DateTime.UtcNow;

        static DateTime Now
        {
            get { return s_start.AddSeconds(Time.realtimeSinceStartup); }
        }

        public static void Schedule(int id, int delaySeconds, string title, string text)
        {
            State state = Read();
            state.scheduled.Add(new Notification { id = id, fireTime = Now.AddSeconds(delaySeconds), title = title, text = text });
            Write(state);
            Debug.Log("[Phone] notification " + id + " scheduled in " + delaySeconds + " s: " + text);
        }

        // Cancels what has not come yet; what was received stays.
        public static void CancelAll()
        {
            State state = Read();
            state.scheduled.Clear();
            Write(state);
        }

        public static bool AnyReceived
        {
            get { return Deliver().received.Count > 0; }
        }

        public static bool WasReceived(int id)
        {
            return Deliver().received.Contains(id);
        }

        public static void ClearReceived()
        {
            State state = Read();
            state.received.Clear();
            Write(state);
        }

        static State Deliver()
        {
            State state = Read();
            List<Notification> due = state.scheduled.FindAll(n => n.fireTime <= Now);
            if (due.Count == 0)
                return state;
            foreach (Notification n in due)
            {
                Console.WriteLine("[Phone] notification: " + n.title + ": " + n.text);
                state.scheduled.Remove(n);
                if (!state.received.Contains(n.id))
                    state.received.Add(n.id);
            }
            Write(state);
            return state;
        }

        static State Read()
        {
            string json = PlayerPrefs.GetString(PrefsKey, string.Empty);
            return string.IsNullOrEmpty(json) ? new State() : JsonConvert.DeserializeObject<State>(json);
        }

        static void Write(State state)
        {
            PlayerPrefs.SetString(PrefsKey, JsonConvert.SerializeObject(state));
            PlayerPrefs.Save();
        }
    }
}
