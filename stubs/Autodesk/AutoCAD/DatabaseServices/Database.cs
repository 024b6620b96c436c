// Stand-in of the CAD host's .NET API (not the real product): an in-memory drawing.
using System.IO;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A drawing held in memory: model space and the block definitions, layers (layer 0 to begin
    /// with, which is current), registered application names and groups.
    /// </summary>
    public class Database : System.IDisposable
    {
        long nextHandle = 1;

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            BlockTable blocks = new BlockTable();
            BlockTableId = Register(blocks);
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            LayerTable layers = new LayerTable();
            LayerTableId = Register(layers);
            Clayer = layers.Add(new LayerTableRecord { Name = "0" });
            RegAppTableId = Register(new RegAppTable());
            GroupDictionaryId = Register(new DBDictionary());
        }

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId GroupDictionaryId { get; }
        public ObjectId Clayer { get; set; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();

        internal LayerTable Layers => (LayerTable)LayerTableId.Object;
        internal BlockTableRecord ModelSpace => (BlockTableRecord)SymbolUtilityServices.GetBlockModelSpaceId(this).Object;

        /// <summary>
        /// Gives the object to this drawing; an entity gets the next handle.
        /// </summary>
        internal ObjectId Register(DBObject obj)
        {
            obj.Database = this;
            if (obj is Entity)
                obj.Handle = nextHandle++;
            return obj.Id;
        }

        /// <summary>
        /// A new drawing holding copies of the entities, with their layers, moved so that
        /// basePoint is its origin.
        /// </summary>
        public Database Wblock(ObjectIdCollection ids, Point3d basePoint)
        {
            Database target = new Database(true, true);
            foreach (ObjectId id in ids)
            {
                Entity copy = ((Entity)id.Object).Copy();
                copy.Move(new Vector3d(-basePoint.X, -basePoint.Y, -basePoint.Z));
                LayerTableRecord layer = (LayerTableRecord)copy.LayerId.Object;
                if (!target.Layers.Has(layer.Name))
                    target.Layers.Add(new LayerTableRecord { Name = layer.Name, Color = layer.Color, IsPlottable = layer.IsPlottable });
                copy.LayerId = target.Layers[layer.Name];
                target.ModelSpace.AppendEntity(copy);
            }
            return target;
        }

        /// <summary>
        /// Writes the drawing as the host prints it.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            File.WriteAllText(fileName, AcadHost.DrawingPrinter.Print(this, null));
        }

        public void Dispose()
        {
        }
    }
}
