using Xunit;

namespace AddInCAD.Tests
{
    /// <summary>
    /// The plug-in started in the host.
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void AnUnknownCommandIsAnsweredAndTheSessionGoesOn()
        {
            string output = Script.Run("FOO\n" + Script.Text("0", "0", "A") + "TEXTXK\nALL\n");
            Assert.Contains("Unknown command \"FOO\".", output);
            Assert.Contains("text=\"(A)\"", Script.Entity(output, "1"));
        }
    }
}
