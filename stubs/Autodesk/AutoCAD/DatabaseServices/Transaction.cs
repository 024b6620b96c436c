// Stand-in of the CAD host's .NET API (not the real product): a transaction.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Opens objects of the drawing. Changes go straight to the live objects, so a transaction
    /// that ends without Commit undoes nothing.
    /// </summary>
    public class Transaction : System.IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.Object ?? throw new System.ArgumentNullException(nameof(id));

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}
