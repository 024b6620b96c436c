// Stand-in of the CAD host's .NET API (not the real product): a table of named records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Named records, found by name without regard to case.
    /// </summary>
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();

        public bool Has(string name) => Find(name) != null;

        public ObjectId this[string name] => (Find(name) ?? throw new KeyNotFoundException(name)).Id;

        public ObjectId Add(SymbolTableRecord record)
        {
            records.Add(record);
            return Database.Register(record);
        }

        public IEnumerator GetEnumerator() => records.Where(record => !record.IsErased).Select(record => record.Id).GetEnumerator();

        SymbolTableRecord Find(string name) => records.FirstOrDefault(record => !record.IsErased && string.Equals(record.Name, name, StringComparison.OrdinalIgnoreCase));
    }
}
