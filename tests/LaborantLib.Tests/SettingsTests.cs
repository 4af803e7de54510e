/*
 * Checks two parts of the library's static state: that a Config value written by SaveToFile wins
 * back over a later in-memory change through LoadFromFile, and that AddException raises OnError
 * with both exception messages, which GetCurrentError then returns.
 */
using System.Collections.Generic;
using System.IO;
using LaborantLib.Lab;
using LaborantLib.xz;
using Xunit;

namespace LaborantLib.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsSurviveASaveAndALoad()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Config).Assembly.Location), "config.txt");
            // The shipped config text is kept so the finally block can put it back after
            // SaveToFile overwrites the file.
            string shipped = File.ReadAllText(path);
            try
            {
                Config.SetVal("Answer", "42");
                Config.SaveToFile();
                // This change after saving shows that LoadFromFile really replaces in-memory
                // values.
                Config.SetVal("Answer", "changed");

                Assert.True(Config.LoadFromFile());
                Assert.Equal("42", Config.GetVal("Answer"));
                // A key that was never set reads as an empty string.
                Assert.Equal("", Config.GetVal("NoSuchKey"));
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        [Fact]
        public void AddExceptionRaisesOnErrorWithTheInnerMessage()
        {
            List<string> raised = new List<string>();
            ErrorsLogger.OnErrorDelegate handler = raised.Add;
            ErrorsLogger.OnError += handler;
            try
            {
                ErrorsLogger.AddException(new System.Exception("outer", new System.Exception("inner")));
            }
            finally
            {
                // OnError is static, so the handler is removed to keep it out of later tests.
                ErrorsLogger.OnError -= handler;
            }

            Assert.Equal(new[] { "Exception: outer; Inner exception: inner." }, raised);
            Assert.Equal(raised[0], ErrorsLogger.GetCurrentError());
        }
    }
}
