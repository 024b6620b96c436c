/*
 * Runs the text-editing commands on small drawings and checks each edited entity's printed line by
 * handle. Where a command takes a selection, both TEXT and MTEXT targets are covered.
 */
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// Prefixes, suffixes and brackets, copying text properties, and arithmetic on labels.
    /// </summary>
    public class TextEditTests
    {
        [Fact]
        public void TextqzAddsThePrefixToTexts()
        {
            string output = Script.Run(Script.Text("0", "0", "A") + "MTEXT\n0,10\n2.5\n20\nB\nTEXTQZ\nP-\n1 2\n");
            Assert.Contains("text=\"P-A\"", Script.Entity(output, "1"));
            Assert.Contains("text=\"P-B\"", Script.Entity(output, "2"));
        }

        [Fact]
        public void TexthzAddsTheSuffixToTexts()
        {
            string output = Script.Run(Script.Text("0", "0", "A") + "MTEXT\n0,10\n2.5\n20\nB\nTEXTHZ\n-S\nALL\n");
            Assert.Contains("text=\"A-S\"", Script.Entity(output, "1"));
            Assert.Contains("text=\"B-S\"", Script.Entity(output, "2"));
        }

        [Fact]
        public void BracketCommandsWrapTextsAndSkipOtherEntities()
        {
            string script = "";
            for (int i = 0; i < 6; i++)
                script += Script.Text("0", (i * 5).ToString(), "A");
            script += "LINE\n0,0\n5,5\nTEXTXK\n1 7\nTEXTXKZ\n2\nTEXTZK\n3\nTEXTZKZ\n4\nTEXTJK\n5\nTEXTJKZ\n6\n";
            string output = Script.Run(script);
            string[] expected = { "(A)", "（A）", "[A]", "【A】", "<A>", "《A》" };
            for (int i = 0; i < 6; i++)
                Assert.Contains("text=\"" + expected[i] + "\"", Script.Entity(output, (i + 1).ToString()));
            Assert.Contains("LINE", Script.Entity(output, "7"));
        }

        [Fact]
        public void KHRemoveStripsOneBracketAtEachEnd()
        {
            // At most one bracket comes off each end, so ((B)) keeps (B). A bracket at one end is
            // enough for [C, a lone ) is left as it is, and the full-width 【D】 is stripped too.
            string output = Script.Run(Script.Text("0", "0", "(A)") + Script.Text("0", "5", "((B))") + Script.Text("0", "10", "[C")
                + Script.Text("0", "15", ")") + "MTEXT\n0,20\n2.5\n20\n【D】\nKHRemove\nALL\n");
            Assert.Contains("text=\"A\"", Script.Entity(output, "1"));
            Assert.Contains("text=\"(B)\"", Script.Entity(output, "2"));
            Assert.Contains("text=\"C\"", Script.Entity(output, "3"));
            Assert.Contains("text=\")\"", Script.Entity(output, "4"));
            Assert.Contains("text=\"D\"", Script.Entity(output, "5"));
        }

        [Fact]
        public void TextBrushAllCopiesLayerTextAndHeightOntoTexts()
        {
            // Source 1 is on L1 with height 5. Targets 2 and 3 take its layer, contents and height
            // but keep their own points.
            string output = Script.Run("LAYER\nL1\n" + Script.Text("0", "0", "SRC", "5") + "LAYER\n0\n"
                + Script.Text("0", "10", "T") + "MTEXT\n0,20\n2.5\n20\nM\nTextBrushAll\n1\n2 3\n");
            Assert.Contains("layer=L1 color=256 at=(0,10,0) text=\"SRC\" height=5", Script.Entity(output, "2"));
            Assert.Contains("layer=L1 color=256 at=(0,20,0) text=\"SRC\" height=5", Script.Entity(output, "3"));
        }

        [Fact]
        public void TextBrushValueAsksAgainUntilATextIsPickedThenCopiesIt()
        {
            // Pick 4 is the line, so it is refused before 1 is taken as the source.
            string output = Script.Run(Script.Text("0", "0", "V") + Script.Text("0", "10", "T") + "MTEXT\n0,20\n2.5\n20\nM\n"
                + "LINE\n0,0\n1,1\nTextBrushValue\n4\n1\n2 3\n");
            Assert.Contains("选择对象非单行文本，请重新选择: 1", output);
            Assert.Contains("text=\"V\"", Script.Entity(output, "2"));
            Assert.Contains("text=\"V\"", Script.Entity(output, "3"));
        }

        [Fact]
        public void WzjsKeepsTheChosenModeAndDividesByZeroToZero()
        {
            // E with 3 turns 10 into 30 and 7 into 21, and leaves abc alone. The second run gives
            // just 2 and a selection, reusing E as offered by <E>, so 30 becomes 60. R with 0
            // turns 9 into 0.
            string output = Script.Run(Script.Text("0", "0", "10") + Script.Text("0", "5", "abc") + "MTEXT\n0,10\n2.5\n20\n7\n"
                + "WZJS\nE\n3\n1 2 3\nWZJS\n2\n1\n" + Script.Text("0", "20", "9") + "WZJS\nR\n0\n4\n");
            Assert.Contains("text=\"60\"", Script.Entity(output, "1"));
            Assert.Contains("text=\"abc\"", Script.Entity(output, "2"));
            Assert.Contains("text=\"21\"", Script.Entity(output, "3"));
            Assert.Contains("<E>", output);
            Assert.Contains("text=\"0\"", Script.Entity(output, "4"));
        }

        [Fact]
        public void WzMinErasesLabelsBelowTheBoundGreysTheRestAndSkipsNonNumbers()
        {
            // With bound 10, 5 is erased, while 15 and 10 turn colour 8. x is not a number, so it
            // keeps colour 256 (ByLayer).
            string output = Script.Run(Script.Text("0", "0", "5") + Script.Text("0", "5", "15") + Script.Text("0", "10", "x")
                + Script.Text("0", "15", "10") + "WZMin\n10\nALL\n");
            Assert.Null(Script.Entity(output, "1"));
            Assert.Contains("color=8", Script.Entity(output, "2"));
            Assert.Contains("color=256", Script.Entity(output, "3"));
            Assert.Contains("color=8", Script.Entity(output, "4"));
        }

        [Fact]
        public void WzMaxErasesLabelsAtOrAboveTheBoundAndGreysTheRest()
        {
            // With bound 10, 5 turns colour 8, while 15 and 10, at or above the bound, are erased.
            string output = Script.Run(Script.Text("0", "0", "5") + Script.Text("0", "5", "15") + Script.Text("0", "10", "10")
                + "WZMax\n10\nALL\n");
            Assert.Contains("color=8", Script.Entity(output, "1"));
            Assert.Null(Script.Entity(output, "2"));
            Assert.Null(Script.Entity(output, "3"));
        }
    }
}
