/*
 * Runs the two commands that reach native code and checks the files they write. One is a screen
 * capture saved before a keyword prompt; the other is a bitmap preview written beside each drawing
 * file.
 */
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// The commands that end in native calls: the screen capture before a keyword prompt, and the
    /// shell's preview images of drawing files.
    /// </summary>
    public class NativeCommandsTests
    {
        [Fact]
        public void GetKeywordFromUserSavesTheCaptureAndAsksAgainUntilAKnownKeyword()
        {
            string folder = Script.NewFolder();
            // The capture is read from 222.jpg under the folder's D: entry, so the test makes that
            // entry and works from the folder. The finally block restores the working directory,
            // which later tests share because parallel runs are off.
            Directory.CreateDirectory(Path.Combine(folder, "D:"));
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                string output = Script.Run("GetKeywordFromUser\nSquare\narc\n", folder);
                // Square is not a keyword, so the prompt appears twice. The lowercase arc is
                // accepted and reported as Arc.
                Assert.Equal(2, Regex.Matches(output, "Enter an option").Count);
                Assert.Contains("Alert: Entered keyword: Arc", output);
                using (Image capture = Image.FromFile(Path.Combine(folder, "D:", "222.jpg")))
                    Assert.Equal(new Size(200, 200), capture.Size);
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }

        [Fact]
        public void WindowsThumbnailSavesAnImageBesideEachDrawingAndAlertsForAMissingOne()
        {
            string folder = Script.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "Dwg"));
            string[] drawings = { Path.Combine(folder, "Dwg", "a.dwg"), Path.Combine(folder, "Dwg", "b c.dwg") };
            foreach (string drawing in drawings)
                File.WriteAllText(drawing, "");
            // Both drawings go in one answer joined by ;, and one name holds a space. The second
            // run names a missing file.
            string output = Script.Run("WindowsThumbnail\n" + string.Join(";", drawings)
                + "\nWindowsThumbnail\n" + Path.Combine(folder, "missing.dwg") + "\n", folder);
            foreach (string drawing in drawings)
            {
                using (Image image = Image.FromFile(Path.ChangeExtension(drawing, "bmp")))
                    Assert.Equal(new Size(2000, 1500), image.Size);
            }
            // Exactly one alert is printed, and it comes after the second command's echo, so it
            // belongs to the missing file.
            Assert.Single(Regex.Matches(output, "Alert: "));
            Assert.True(output.IndexOf("Alert: ") > output.LastIndexOf("Command: WindowsThumbnail"));
        }
    }
}
