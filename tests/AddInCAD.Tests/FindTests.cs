/*
 * Runs scripted sessions through Script.Run and checks the guide lines the find commands draw on
 * layer Yz-Find-Line. Each test builds texts, lines, blocks and references by typed commands, then
 * asserts on where those guide lines end.
 */
using System.Linq;
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// Guide lines from the drawing's top corner to the texts and blocks found.
    /// </summary>
    public class FindTests
    {
        static string[] GuideLines(string output)
        {
            return Script.Drawing(output).Where(line => line.Contains(" LINE layer=Yz-Find-Line ")).ToArray();
        }

        [Fact]
        public void FindTextMarksEqualTextsAndTheNextSearchErasesTheEarlierLines()
        {
            string texts = Script.Text("0", "0", "abc") + Script.Text("10", "0", "ABC ") + Script.Text("20", "0", "xabc") + "LINE\n0,0\n30,40\n";
            string output = Script.Run(texts + "FindText\nabc\nALL\n");
            // "ABC " matches "abc" too, so case and the trailing space are ignored, while "xabc"
            // does not; both lines start at (30,40,0), the far end of the drawn line.
            Assert.Equal(new[] { "from=(30,40,0) to=(0,0,0)", "from=(30,40,0) to=(10,0,0)" }, GuideLines(output).Select(line => line.Substring(line.IndexOf("from="))));
            Assert.Contains("layer Yz-Find-Line color=4 plot=no", output);
            output = Script.Run(texts + "FindText\nabc\nALL\nFindText\nxabc\nALL\n");
            // One line is left after the second search, so the two from the first search were
            // erased.
            Assert.Single(GuideLines(output));
        }

        [Fact]
        public void FindTextIncludeMarksTextsContainingTheString()
        {
            string output = Script.Run(Script.Text("0", "0", "abc") + Script.Text("10", "0", "xABcd") + Script.Text("20", "0", "ab")
                + "FindTextInclude\nAbc\nALL\n");
            Assert.Equal(2, GuideLines(output).Length);
            Assert.DoesNotContain(GuideLines(output), line => line.EndsWith("to=(20,0,0)"));
        }

        [Fact]
        public void FindText2FindsEqualTextsInModelSpaceAndInsideInsertedBlocks()
        {
            // Handles 2 and 3 move the texts at (5,5) and (6,6) into block B with base (2,2); with
            // B at (100,100), (5,5) lands at (103,103), and "abcd" is not matched.
            string output = Script.Run(Script.Text("1", "1", "abc") + Script.Text("5", "5", "ABC") + Script.Text("6", "6", "abcd")
                + "BLOCK\nB\n2,2\n2 3\nINSERT\nB\n100,100\nFindText2\nabc\n");
            string[] lines = GuideLines(output);
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, line => line.EndsWith("from=(114,106.5,0) to=(1,1,0)"));
            Assert.Contains(lines, line => line.EndsWith("to=(103,103,0)"));
        }

        [Fact]
        public void FindTextInclude2FindsATextInsideNestedBlocksWhereTheReferencesPutIt()
        {
            // The text is (4,4) from B's base; handle 3, the B at (0,50), goes into C with base
            // (10,10), and C at (20,20) gives 4+0-10+20=14 and 4+50-10+20=64.
            string output = Script.Run(Script.Text("5", "5", "xABcd") + "BLOCK\nB\n1,1\n1\nINSERT\nB\n100,100\nINSERT\nB\n0,50\n"
                + "BLOCK\nC\n10,10\n3\nINSERT\nC\n20,20\nFindTextInclude2\nabc\n");
            string[] lines = GuideLines(output);
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, line => line.EndsWith("to=(104,104,0)"));
            Assert.Contains(lines, line => line.EndsWith("to=(14,64,0)"));
        }

        [Fact]
        public void BlockFindMarksTheReferencesOfTheNamedBlock()
        {
            string output = Script.Run("LINE\n0,0\n1,1\nBLOCK\nB1\n0,0\n1\nLINE\n0,0\n2,2\nBLOCK\nB2\n0,0\n2\n"
                + "INSERT\nB1\n10,10\nINSERT\nB2\n20,20\nINSERT\nB1\n30,30\nBlockFind\nb1\n");
            string[] lines = GuideLines(output);
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, line => line.EndsWith("to=(10,10,0)"));
            Assert.Contains(lines, line => line.EndsWith("to=(30,30,0)"));
        }

        [Fact]
        public void FindBlockIncludeMarksReferencesWhoseNameHoldsTheStringInTheSameCase()
        {
            string output = Script.Run("LINE\n0,0\n1,1\nBLOCK\nAB\n0,0\n1\nLINE\n0,0\n2,2\nBLOCK\nxb\n0,0\n2\n"
                + "INSERT\nAB\n10,10\nINSERT\nxb\n20,20\nFindBlockInclude\nB\n");
            string[] lines = GuideLines(output);
            // "AB" holds "B" but "xb" does not, so this match keeps case, unlike BlockFind.
            Assert.Single(lines);
            Assert.EndsWith("to=(10,10,0)", lines[0]);
        }
    }
}
