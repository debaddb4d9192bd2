/*
 * Runs Program.Main on a temporary page file twice. A file whose only object is a TabOpenCommand
 * returns 0. A file naming System.Text.StringBuilder is refused by PageBinder, and its
 * JsonSerializationException escapes Main.
 */
using System.IO;
using Newtonsoft.Json;
using TabManager.Example;
using Xunit;

namespace TabManager.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void PageFileCreatesOnlyThePluginsTypes()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "{ \"PageName\": \"Home\", \"Objects\": [ { \"$type\": \"TabManager.TabOpenCommand, TabManager\", \"PageName\": \"Orders\" } ] }");
            Assert.Equal(0, Program.Main(new[] { file }));
            File.WriteAllText(file, "{ \"PageName\": \"Home\", \"Objects\": [ { \"$type\": \"System.Text.StringBuilder, mscorlib\" } ] }");
            Assert.Throws<JsonSerializationException>(() => Program.Main(new[] { file }));
            File.Delete(file);
        }
    }
}
