/*
 * Runs the text layout commands on small drawings built from script input. It checks each entity's
 * printed position, rotation, justification or content by handle, with handles following creation
 * order.
 */
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// Rotating, numbering, aligning, spacing and merging texts.
    /// </summary>
    public class LayoutTests
    {
        [Fact]
        public void TextFollowAsksAgainUntilALineIsPickedThenTurnsTextsToIt()
        {
            // Handle 2 is a text, so that pick is refused and 1, the line from 0,0 to 10,10, is
            // taken instead. Its slope of 10 over 10 turns both the text and the MTEXT to 45
            // degrees.
            string output = Script.Run("LINE\n0,0\n10,10\n" + Script.Text("0", "0", "A") + "MTEXT\n0,5\n2.5\n20\nB\nTextFollow\n2 3\n2\n1\n");
            Assert.Contains("选择对象非直线，请重新选择: 1", output);
            Assert.Contains("rotation=45", Script.Entity(output, "2"));
            Assert.Contains("rotation=45", Script.Entity(output, "3"));
        }

        [Fact]
        public void QuickNumberingWritesRunningNumbersAtPickedPoints()
        {
            // Start 7 gives 7 and 8 at the two points, and the empty answer stops the command, so
            // no third text exists.
            string output = Script.Run("QuickNumbering\n7\n0,0\n10,0\n\n");
            Assert.Contains("at=(0,0,0) text=\"7\" height=1 rotation=0 widthfactor=0.8", Script.Entity(output, "1"));
            Assert.Contains("at=(10,0,0) text=\"8\"", Script.Entity(output, "2"));
            Assert.Null(Script.Entity(output, "3"));
        }

        [Fact]
        public void QuickNumbering2KeepsPrefixAndSuffixAroundTheLastNumber()
        {
            // Only the last digit run of A1-09B counts: 09 becomes 9 and then 10, while A1- and B
            // stay. A seed without digits, N, starts at N0.
            string output = Script.Run("QuickNumbering2\nA1-09B\n0,0\n0,5\n\nQuickNumbering2\nN\n0,10\n\n");
            Assert.Contains("text=\"A1-9B\"", Script.Entity(output, "1"));
            Assert.Contains("text=\"A1-10B\"", Script.Entity(output, "2"));
            Assert.Contains("text=\"N0\"", Script.Entity(output, "3"));
        }

        [Theory]
        [InlineData("TextAlignLeft", "at=(3,1,0)", "at=(3,5,0)", "at=(3,10,0)", "BaseLeft")]
        [InlineData("TextAlignRight", "at=(8,1,0)", "at=(8,5,0)", "at=(8,10,0)", "BaseRight")]
        [InlineData("TextAlignCenter", "at=(3,1,0)", "at=(3,5,0)", "at=(3,10,0)", "BaseCenter")]
        [InlineData("TextAlignTop", "at=(3,10,0)", "at=(8,10,0)", "at=(5,10,0)", "TopCenter")]
        [InlineData("TextAlignBottom", "at=(3,1,0)", "at=(8,1,0)", "at=(5,1,0)", "BottomCenter")]
        public void TextAlignLinesTextsUpOnTheOutermostOne(string command, string first, string second, string third, string justify)
        {
            // The texts sit at (3,1), (8,5) and (5,10). Left moves every x to the least, 3, and
            // right to the greatest, 8; top moves every y to 10 and bottom to 1, keeping the other
            // coordinate.
            string output = Script.Run(Script.Text("3", "1", "A") + Script.Text("8", "5", "B") + Script.Text("5", "10", "C") + command + "\nALL\n");
            Assert.Contains(first, Script.Entity(output, "1"));
            Assert.Contains(second, Script.Entity(output, "2"));
            Assert.Contains(third, Script.Entity(output, "3"));
            Assert.Contains("justify=" + justify, Script.Entity(output, "1"));
        }

        [Fact]
        public void TextRowSpacingStacksTextsUpFromTheLowest()
        {
            // B at y 1 is the lowest text. A at 5 is already 4 above it and stays, while C moves
            // from 20 to 9.
            string output = Script.Run(Script.Text("1", "5", "A") + Script.Text("2", "1", "B") + Script.Text("3", "20", "C") + "TextRowSpacing\n4\nALL\n");
            Assert.Contains("at=(1,5,0)", Script.Entity(output, "1"));
            Assert.Contains("at=(2,1,0)", Script.Entity(output, "2"));
            Assert.Contains("at=(3,9,0)", Script.Entity(output, "3"));
        }

        [Fact]
        public void TextColumnWidthSpreadsTextsRightFromTheLeftmostAndEnterKeepsTheWidth()
        {
            // B at x 1 is the leftmost text, so with width 3 A moves to 4 and C to 7. The second
            // run answers Enter and is offered <3>.
            string output = Script.Run(Script.Text("5", "1", "A") + Script.Text("1", "2", "B") + Script.Text("9", "3", "C")
                + "TextColumnWidth\n3\nALL\nTextColumnWidth\n\nALL\n");
            Assert.Contains("<3>", output);
            Assert.Contains("at=(4,1,0)", Script.Entity(output, "1"));
            Assert.Contains("at=(1,2,0)", Script.Entity(output, "2"));
            Assert.Contains("at=(7,3,0)", Script.Entity(output, "3"));
        }

        [Fact]
        public void TextMergeReplacesTextsWithOneMultilineTextTopLineFirstAndARowOnOneLine()
        {
            // The three texts are erased for one MTEXT at the top text's point. Its lines run top
            // first, texts with the same y share a line joined by a space, and each line ends in a
            // newline.
            string output = Script.Run(Script.Text("0", "0", "bottom") + Script.Text("0", "10", "top", "3") + Script.Text("20", "0", "right")
                + "TextMerge\nALL\n");
            Assert.Null(Script.Entity(output, "1"));
            Assert.Null(Script.Entity(output, "2"));
            Assert.Null(Script.Entity(output, "3"));
            Assert.Contains("MTEXT layer=0 color=256 at=(0,10,0) text=\"top\\nbottom right\\n\" height=3 rotation=0 width=15", Script.Entity(output, "4"));
        }
    }
}
