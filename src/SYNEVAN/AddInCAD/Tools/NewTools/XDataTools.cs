/*
 * Sets extended data on an object in its own database: the application name is registered first
 * when missing, since extended data needs a registered name, then the buffer, led by that name,
 * replaces the object's data for it.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools.NewTools
{
    /// <summary>
    /// Extended data helpers.
    /// </summary>
    public static class XDataTools
    {
        /// <summary>
        /// Registers the application name when missing and sets the entity's extended data to
        /// the values under that name.
        /// </summary>
        public static void AddXData(this ObjectId id, string regAppName, TypedValueList values)
        {
            Database db = id.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                RegAppTable regAppTable = (RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForRead);
                if (!regAppTable.Has(regAppName))
                {
                    RegAppTableRecord regApp = new RegAppTableRecord();
                    regApp.Name = regAppName;
                    regAppTable.UpgradeOpen();
                    regAppTable.Add(regApp);
                    trans.AddNewlyCreatedDBObject(regApp, true);
                }
                // The application-name value must come first, with the caller's values following
                // in their order.
                TypedValueList data = new TypedValueList(new TypedValue[] { new TypedValue((int)DxfCode.ExtendedDataRegAppName, regAppName) });
                data.AddRange(values);
                // Assigning XData replaces only this application's data; data under other names
                // stays.
                trans.GetObject(id, OpenMode.ForWrite).XData = new ResultBuffer(data.ToArray());
                trans.Commit();
            }
        }
    }
}
