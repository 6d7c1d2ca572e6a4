// Stand-in for the Firebase Realtime Database (Firebase.Database), written from the game's calls: one JSON document (database.json in CloudStore.Folder); references are paths in it, queries order, filter and limit its children.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference => new DatabaseReference("");

        public DatabaseReference GetReference(string path) => new DatabaseReference(path);

        static string Document => Path.Combine(CloudStore.Folder, "database.json");

        internal static JObject Load() => File.Exists(Document) ? JObject.Parse(File.ReadAllText(Document)) : new JObject();

        internal static void Save(JObject root)
        {
            Directory.CreateDirectory(CloudStore.Folder);
            File.WriteAllText(Document, root.ToString());
        }
    }

    public static class ServerValue
    {
        // Written as the server's time in milliseconds since 1970.
        public static readonly object Timestamp = new Dictionary<string, object> { { ".sv", "timestamp" } };
    }

    public class Query
    {
        internal readonly string path;
        string orderBy, equalTo;
        int limitToLast;

        internal Query(string path)
        {
            this.path = path;
        }

        public Query OrderByChild(string path)
        {
            Query q = (Query)MemberwiseClone();
            q.orderBy = path;
            return q;
        }

        public Query EqualTo(string value)
        {
            Query q = (Query)MemberwiseClone();
            q.equalTo = value;
            return q;
        }

        public Query LimitToLast(int limit)
        {
            Query q = (Query)MemberwiseClone();
            q.limitToLast = limit;
            return q;
        }

        public FirebaseTask<DataSnapshot> GetValueAsync() => new FirebaseTask<DataSnapshot>(() =>
        {
            JToken node = Find(FirebaseDatabase.Load(), path);
            // When no OrderByChild was given, the node is returned whole and any LimitToLast is
            // ignored. Firebase orders children by key by default and still applies the limit.
            if (orderBy == null || !(node is JObject children)) return new DataSnapshot(node);
            IEnumerable<JProperty> list = children.Properties().OrderBy(p => (p.Value as JObject)?[orderBy], Comparer<JToken>.Create(Compare)).ThenBy(p => p.Name, StringComparer.Ordinal);
            if (equalTo != null) list = list.Where(p => ((p.Value as JObject)?[orderBy] as JValue)?.Value as string == equalTo);
            if (limitToLast > 0) list = list.Reverse().Take(limitToLast).Reverse();
            return new DataSnapshot(new JObject(list.Select(p => new JProperty(p.Name, p.Value))));
        });

        internal static string[] Keys(string path) => path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        static JToken Find(JToken node, string path)
        {
            foreach (string key in Keys(path)) node = (node as JObject)?[key];
            return node;
        }

        // The database's order of values: none, false, true, numbers, text, objects.
        static int Compare(JToken a, JToken b)
        {
            int rank = Rank(a).CompareTo(Rank(b));
            if (rank != 0) return rank;
            switch (Rank(a))
            {
                case 1: return ((bool)a).CompareTo((bool)b);
                case 2: return ((double)a).CompareTo((double)b);
                case 3: return string.CompareOrdinal((string)a, (string)b);
                default: return 0;
            }
        }

        static int Rank(JToken v)
        {
            switch (v?.Type)
            {
                case null: case JTokenType.Null: return 0;
                case JTokenType.Boolean: return 1;
                case JTokenType.Integer: case JTokenType.Float: return 2;
                case JTokenType.String: return 3;
                default: return 4;
            }
        }
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(string path) : base(path)
        {
        }

        public DatabaseReference Child(string pathString) => new DatabaseReference(path + "/" + pathString);

        // Each key is a path below this reference; its value replaces what was there (null: removes it, as the database keeps no nulls).
        public FirebaseTask UpdateChildrenAsync(IDictionary<string, object> update) => new FirebaseTask(() =>
        {
            JObject root = FirebaseDatabase.Load();
            foreach (KeyValuePair<string, object> entry in update)
            {
                string[] keys = Keys(path + "/" + entry.Key);
                JObject node = root;
                for (int i = 0; i < keys.Length - 1; i++)
                {
                    if (!(node[keys[i]] is JObject next)) node[keys[i]] = next = new JObject();
                    node = next;
                }
                // Removing the last child leaves an empty object in the document, whereas Firebase
                // drops a parent once it is emptied. Value still reads that empty object as null,
                // but Children and ordered query results can list it.
                if (entry.Value == null) node.Remove(keys[keys.Length - 1]);
                else node[keys[keys.Length - 1]] = Stamp(JToken.FromObject(entry.Value));
            }
            FirebaseDatabase.Save(root);
        });

        static JToken Stamp(JToken value)
        {
            if (!(value is JObject o)) return value;
            // The timestamp comes from this machine's clock, unlike Firebase, where the server
            // fills in its own time.
            if ((string)o[".sv"] == "timestamp") return new JValue(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            foreach (JProperty p in o.Properties().ToList())
            {
                if (p.Value.Type == JTokenType.Null) p.Remove();
                else p.Value = Stamp(p.Value);
            }
            return o;
        }
    }

    public class DataSnapshot
    {
        readonly JToken node;

        internal DataSnapshot(JToken node)
        {
            this.node = node;
        }

        // Objects answer Dictionary<string, object>, numbers long or double; nothing there answers null.
        public object Value => Convert(node);

        public IEnumerable<DataSnapshot> Children => node is JObject o ? o.Properties().Select(p => new DataSnapshot(p.Value)).ToList() : new List<DataSnapshot>();

        static object Convert(JToken t)
        {
            switch (t)
            {
                case JObject o:
                    return o.Count == 0 ? null : o.Properties().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JArray a:
                    return a.Select(Convert).ToList();
                case JValue v:
                    return v.Value;
                default:
                    return null;
            }
        }
    }
}
