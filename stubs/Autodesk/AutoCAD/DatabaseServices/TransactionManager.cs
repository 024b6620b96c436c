// Stand-in of the CAD host's .NET API (not the real product): starts transactions.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Starts transactions on its drawing; they may nest.
    /// </summary>
    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }
}
