// Stand-in for Steam (Facepunch.Steamworks), written from the scripts' calls in src/.
// Holds only what src uses; achievements are kept in memory for the process.
using System;
using System.Collections.Generic;
using Steamworks.Data;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static string Name { get; private set; }

        // Always succeeds; the player name is the OS user name.
        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            Name = string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName;
            IsValid = true;
        }

        public static void Shutdown() { IsValid = false; }
    }

    public static class SteamUserStats
    {
        // Snapshot of every achievement created or triggered so far in this process.
        public static IEnumerable<Achievement> Achievements => Achievement.All();

        public static bool StoreStats() => true;
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        private sealed class Entry { public bool State; }
        private static readonly Dictionary<string, Entry> store = new Dictionary<string, Entry>();
        private static readonly object gate = new object();

        private readonly string name;

        public Achievement(string name)
        {
            this.name = name ?? "";
            Get(this.name);
        }

        public string Name => name ?? "";

        public bool State { get { lock (gate) return Get(Name).State; } }

        public void Trigger(bool apply = true) { lock (gate) Get(Name).State = true; }

        public void Clear() { lock (gate) Get(Name).State = false; }

        public override string ToString() => Name;

        private static Entry Get(string key)
        {
            lock (gate)
            {
                if (!store.TryGetValue(key, out Entry e)) { e = new Entry(); store[key] = e; }
                return e;
            }
        }

        internal static List<Achievement> All()
        {
            lock (gate)
            {
                List<Achievement> list = new List<Achievement>(store.Count);
                foreach (string key in store.Keys) list.Add(new Achievement(key));
                return list;
            }
        }
    }
}
