/*
 * Runs the group commands on one five-entity drawing and checks the host's printed group listings,
 * where "group G1: 3 4 5" lists member handles. Each command takes a selection of handles, then
 * one or more picks of single-line texts whose contents name the group. Any other pick is refused
 * and asked again.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// Groups named by a picked single-line text.
    /// </summary>
    public class GroupTests
    {
        /// <summary>
        /// Name texts G1 (1) and G2 (2), a line (3) and the texts m (4) and n (5).
        /// </summary>
        static readonly string Drawing = Script.Text("0", "0", "G1") + Script.Text("0", "5", "G2") + "LINE\n10,0\n20,0\n"
            + Script.Text("10", "5", "m") + Script.Text("10", "10", "n");

        [Fact]
        public void CreateGroupNamesTheGroupByThePickedTextAndJoinsAnExistingOne()
        {
            string output = Script.Run(Drawing + "CreateGroup\n3 4\n3\n1\nCreateGroup\n5\n1\n");
            Assert.Contains("选择对象非单行文本，请重新选择: 1", output);
            Assert.Contains("group G1: 3 4 5", output);
        }

        [Theory]
        [InlineData("CreateGroup")]
        [InlineData("RemoveEntityToGroups")]
        [InlineData("AppendEntityToGroups")]
        public void ACancelledSelectionSetsPickstyleBack(string command)
        {
            // *Cancel* ends the selection prompt, and PICKSTYLE must still come back as 1; the
            // value is read as a boxed short, hence the cast.
            Script.Run(Drawing + command + "\n*Cancel*\n");
            Assert.Equal((short)1, Application.GetSystemVariable("PICKSTYLE"));
        }

        [Fact]
        public void AppendEntityToGroupAddsToThatGroupOnly()
        {
            // The last call picks text 5, whose contents name no group, so no group is made for
            // it.
            string output = Script.Run(Drawing + "CreateGroup\n3\n1\nAppendEntityToGroup\n4 5\n1\nAppendEntityToGroup\n4\n5\n");
            Assert.Contains("group G1: 3 4 5", output);
            Assert.DoesNotContain("group n", output);
        }

        [Fact]
        public void AppendEntityToGroupsAddsToEachPickedGroupUntilEnter()
        {
            // Both groups hold 3, and the empty line ends the group picks after 1 and 2.
            string output = Script.Run(Drawing + "CreateGroup\n3\n1\nCreateGroup\n3\n2\nAppendEntityToGroups\n4\n1\n2\n\n");
            Assert.Contains("group G1: 3 4", output);
            Assert.Contains("group G2: 3 4", output);
        }

        [Fact]
        public void RemoveEntityToGroupTakesTheSelectionOutOfTheGroup()
        {
            string output = Script.Run(Drawing + "CreateGroup\n3 4 5\n1\nRemoveEntityToGroup\n4\n1\n");
            Assert.Contains("group G1: 3 5", output);
        }

        [Fact]
        public void RemoveEntityToGroupsTakesTheSelectionOutOfEachPickedGroup()
        {
            string output = Script.Run(Drawing + "CreateGroup\n3 4\n1\nCreateGroup\n3 4\n2\nRemoveEntityToGroups\n3\n1\n2\n\n");
            Assert.Contains("group G1: 4", output);
            Assert.Contains("group G2: 4", output);
        }

        [Fact]
        public void SelectGroupPreselectsTheMembersForTheNextCommand()
        {
            // SelectGroup leaves members 4 and 5 as the pickfirst set, so TEXTXK brackets them
            // without a selection prompt. Name text 1 is not a member, so it stays as it was.
            string output = Script.Run(Drawing + "CreateGroup\n4 5\n1\nSelectGroup\n1\nTEXTXK\n");
            Assert.Contains("(pickfirst set)", output);
            Assert.Contains("text=\"(m)\"", Script.Entity(output, "4"));
            Assert.Contains("text=\"(n)\"", Script.Entity(output, "5"));
            Assert.Contains("text=\"G1\"", Script.Entity(output, "1"));
        }

        [Fact]
        public void ShowGroupHighlightsTheMembers()
        {
            string output = Script.Run(Drawing + "CreateGroup\n3 4\n1\nShowGroup\n1\n");
            Assert.EndsWith("highlighted", Script.Entity(output, "3"));
            Assert.EndsWith("highlighted", Script.Entity(output, "4"));
            Assert.DoesNotContain("highlighted", Script.Entity(output, "5"));
        }

        [Fact]
        public void DecomposeGroupRemovesTheGroupAndKeepsItsEntities()
        {
            // Text 2 names no group, and the call must not print an error. Removing G1 afterwards
            // keeps entity 3 in the drawing.
            string output = Script.Run(Drawing + "CreateGroup\n3 4\n1\nDecomposeGroup\n2\nDecomposeGroup\n1\n");
            Assert.DoesNotContain("Error", output);
            Assert.DoesNotContain("group G1", output);
            Assert.NotNull(Script.Entity(output, "3"));
        }

        [Fact]
        public void ExportGroupWritesEachPickedGroupBesideTheDrawingAtItsNameText()
        {
            string folder = Script.NewFolder();
            string output = Script.Run("LAYER\nYz-Group-Name\nTEXT\n10,10\n2.5\n0\nGA\nTEXT\n20,20\n2.5\n0\nGB\nTEXT\n0,0\n2.5\n0\nGC\n"
                + "LAYER\n0\nLINE\n10,10\n15,10\nTEXT\n20,25\n2.5\n0\nm\nCreateGroup\n4\n1\nCreateGroup\n5\n2\nExportGroup\nALL\n", folder);
            Assert.Contains("导出了2个分组图形，分别为：GA;GB;", output);
            // Exported entities are moved so their name text's point becomes the origin. The line
            // from 10,10 to 15,10, less GA's 10,10, gives 0,0 to 5,0; m at 20,25, less GB's 20,20,
            // gives 0,5.
            Assert.Contains("1 LINE layer=0 color=256 from=(0,0,0) to=(5,0,0)", File.ReadAllText(Path.Combine(folder, "GA.dwg")));
            Assert.Contains("1 TEXT layer=0 color=256 at=(0,5,0) text=\"m\"", File.ReadAllText(Path.Combine(folder, "GB.dwg")));
        }
    }
}
