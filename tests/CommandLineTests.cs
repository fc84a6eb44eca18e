/*
 * Tests the CommandLine parser on "/name=value" arguments: name lookups ignore case, quotes are
 * stripped, typed getters parse values or fall back to the given default, and another prefix
 * character can be passed. The assembly attribute turns off parallel runs for every test class,
 * because the tests change process-wide state such as FileName's static settings, Console.Out and
 * environment variables.
 */
using System;
using NETCommon.App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void ReadsTypedOptionsWithDefaults()
        {
            CommandLine cl = new CommandLine(new[] { "/Name=\"a b\"", "/COUNT=5", "/when=2020-01-02", "/mode=friday", "/ratio=1.5", "/on=true", "/flag", "/conn=Server=db1;Db=sales" });
            Assert.True(cl.IsOptionExists("name"));
            Assert.True(cl.IsOptionExists("Flag"));
            Assert.False(cl.IsOptionExists("other"));
            Assert.Equal("a b", cl.GetString("NAME", "x"));
            Assert.Equal(5, cl.GetInt32("count", 0));
            Assert.Equal(new DateTime(2020, 1, 2), cl.GetDateTime("when", DateTime.MinValue));
            Assert.Equal(DayOfWeek.Friday, cl.GetEnum("mode", DayOfWeek.Monday));
            Assert.Equal(1.5f, cl.GetFloat("ratio", 0));
            Assert.True(cl.GetBool("on", false));
            Assert.True(cl.GetBool("flag", false));
            Assert.Equal(7, cl.GetInt32("missing", 7));
            Assert.Equal(DayOfWeek.Monday, cl.GetEnum("missing", DayOfWeek.Monday));
            // A bare "/flag" exists with an empty value, so GetString gives "" rather than the
            // default, while GetBool reads it as true.
            Assert.Equal("", cl.GetString("flag", "x"));
            // Only the first '=' splits the name from the value, so the rest of the connection
            // string survives intact.
            Assert.Equal("Server=db1;Db=sales", cl.GetString("conn", ""));
        }

        [Fact]
        public void TakesAnotherSeparator()
        {
            // With '-' as the prefix, the lone "=" argument lacks the prefix and must not disturb
            // how "-key=v" is read.
            CommandLine cl = new CommandLine(new[] { "-key=v", "=" }, '-');
            Assert.Equal("v", cl.GetString("KEY", ""));
        }
    }
}
