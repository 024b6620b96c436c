/*
 * Returns the named layer's id, creating the layer with the ACI colour and plot flag only when the
 * table lacks it.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Layer helpers.
    /// </summary>
    public static class LayerTools
    {
        /// <summary>
        /// The layer's id; the layer is made with the colour and plot setting when missing.
        /// </summary>
        public static ObjectId AddLayer(Database db, string name, short colorIndex, bool isPlottable)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
                // An existing layer is returned unchanged, whatever colour and plot flag are
                // passed, and the transaction is left uncommitted.
                if (layerTable.Has(name))
                    return layerTable[name];
                LayerTableRecord layer = new LayerTableRecord();
                layer.Name = name;
                layer.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
                layer.IsPlottable = isPlottable;
                // The table was opened for read, so it is upgraded to write before the new record
                // is added.
                layerTable.UpgradeOpen();
                ObjectId layerId = layerTable.Add(layer);
                trans.AddNewlyCreatedDBObject(layer, true);
                trans.Commit();
                return layerId;
            }
        }
    }
}
