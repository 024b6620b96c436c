using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using JALRINOR.AddInCAD.General;
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// Length labels on lines and polylines.
    /// </summary>
    public class DimLineTests
    {
        /// <summary>
        /// The label settings live for a session of the CAD program; the tests share one process,
        /// so each starts them as a new session does.
        /// </summary>
        public DimLineTests()
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(DimensionLineTools).GetField("DimLineTXTheight", flags).SetValue(null, 0d);
            typeof(DimensionLineTools).GetField("DimLineTXTLayerId", flags).SetValue(null, ObjectId.Null);
            typeof(DimensionLineTools).GetField("DimLineids", flags).SetValue(null, new ObjectIdCollection());
        }

        [Fact]
        public void DimLineLabelsLinesAndPolylineSegmentsOnTheLabelLayer()
        {
            string output = Script.Run("LINE\n0,0\n30,40\nPLINE\n0,0\n10,0\n10,10\n\nDimLine\nALL\n");
            Assert.Contains("layer Yz-DimLine-Text color=3 plot=yes", output);
            Assert.Equal("3 TEXT layer=Yz-DimLine-Text color=256 at=(13,21.5,0) text=\"L=50\" height=2.5 rotation=53.130102 widthfactor=0.8 justify=MiddleCenter xdata=dimline (1)",
                Script.Entity(output, "3"));
            Assert.Contains("text=\"L=10\"", Script.Entity(output, "4"));
            Assert.EndsWith("xdata=dimline (2)", Script.Entity(output, "5"));
            // The next drawing of the session gets its own label layer.
            Assert.Contains("layer Yz-DimLine-Text color=3 plot=yes", Script.Run("LINE\n0,0\n30,40\nDimLine\n1\n"));
        }

        [Fact]
        public void ReDimLineErasesTheLabelsAndWritesThemAgain()
        {
            string output = Script.Run("LINE\n0,0\n30,40\nDimLine\n1\nReDimLine\n");
            Assert.Null(Script.Entity(output, "2"));
            Assert.Contains("text=\"L=50\"", Script.Entity(output, "3"));
        }
    }
}
