// Stand-in of the CAD host's .NET API (not the real product): a dictionary of named objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Named objects (the group dictionary), found by name without regard to case; erased ones
    /// are gone.
    /// </summary>
    public class DBDictionary : DBObject
    {
        internal readonly Dictionary<string, DBObject> Entries = new Dictionary<string, DBObject>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string name) => Entries.TryGetValue(name, out DBObject obj) && !obj.IsErased;

        public ObjectId GetAt(string name) => Contains(name) ? Entries[name].Id : throw new KeyNotFoundException(name);

        public ObjectId SetAt(string name, DBObject value)
        {
            Entries[name] = value;
            return Database.Register(value);
        }

        internal IEnumerable<KeyValuePair<string, DBObject>> Live => Entries.Where(entry => !entry.Value.IsErased);
    }
}
