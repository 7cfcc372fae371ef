/*
 * Exercises the ${xml} layout renderer end to end. Each test builds a LogFactory from XML that
 * loads the NLog.XmlLayout assembly, logs into a Memory target and parses the one rendered line as
 * XML. The root is named after the level unless ElementName is set, in which case the level moves
 * to a type attribute. The tests also pin down the time attribute, the Message, one Parameter
 * element per argument and a nested Exception chain with Data entries.
 */
namespace NLog.XmlLayout.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using NLog.Targets;
    using Xunit;

    public class XmlLayoutRendererTests
    {
        // Logs through a LogFactory configured as a user would, loading the renderer by assembly name.
        private static XElement Render(string layout, Action<Logger> log)
        {
            // throwConfigExceptions makes a bad layout fail the test instead of being ignored; the
            // layout sits inside single quotes, so it must not contain one.
            var factory = new LogFactory().Setup().LoadConfigurationFromXml(
                "<nlog throwConfigExceptions='true'><extensions><add assembly='NLog.XmlLayout' /></extensions>"
                + "<targets><target name='m' type='Memory' layout='" + layout + "' /></targets>"
                + "<rules><logger name='*' minlevel='Trace' writeTo='m' /></rules></nlog>").LogFactory;
            log(factory.GetLogger("test"));
            // Single also asserts that exactly one event was rendered.
            return XElement.Parse(factory.Configuration.FindTargetByName<MemoryTarget>("m").Logs.Single());
        }

        [Theory]
        [InlineData("${xml}", "Info", null)]
        [InlineData("${xml:ElementName=event}", "event", "Info")]
        public void WritesEventWithItsParameters(string layout, string rootName, string type)
        {
            // One argument of each kind: a pair gives name and value, 42 gives only a value, null
            // gives an empty element.
            var root = Render(layout, logger => logger.Info("Open {0}",
                new KeyValuePair<string, string>("file", "a.txt"), 42, null));

            Assert.Equal(rootName, root.Name.LocalName);
            Assert.Equal(type, (string)root.Attribute("type"));
            Assert.NotNull(root.Attribute("time"));
            // The message is written as given, with "{0}" left unformatted.
            Assert.Equal("Open {0}", root.Element("Message").Value);
            var parameters = root.Elements("Parameter").ToList();
            Assert.Equal(3, parameters.Count);
            Assert.Equal("file", (string)parameters[0].Attribute("name"));
            Assert.Equal("a.txt", (string)parameters[0].Attribute("value"));
            Assert.Equal("value=\"42\"", string.Join(" ", parameters[1].Attributes()));
            Assert.False(parameters[2].HasAttributes || parameters[2].HasElements);
        }

        [Fact]
        public void NestsTheExceptionChain()
        {
            var outer = new InvalidOperationException("outer", new ArgumentException("inner"));
            outer.Data["file"] = "a.txt";
            // A null Data value leaves only the key attribute.
            outer.Data["missing"] = null;
            var root = Render("${xml}", logger =>
            {
                // Throwing fills in the stack trace and the Source.
                try { throw outer; }
                catch (Exception ex) { logger.Error(ex, "failed"); }
            });

            Assert.Equal("Error", root.Name.LocalName);
            var exception = root.Element("Exception");
            Assert.Equal("outer", exception.Element("Message").Value);
            Assert.Equal(typeof(XmlLayoutRendererTests).Assembly.GetName().Name, exception.Element("Source").Value);
            Assert.Contains(nameof(NestsTheExceptionChain), exception.Element("Stack").Value);
            var data = exception.Elements("Data").ToList();
            Assert.Equal("key=\"file\" value=\"a.txt\"", string.Join(" ", data[0].Attributes()));
            Assert.Equal("key=\"missing\"", string.Join(" ", data[1].Attributes()));
            var inner = exception.Element("Exception");
            Assert.Equal("inner", inner.Element("Message").Value);
            // The inner exception was never thrown, so it has no Stack element.
            Assert.Null(inner.Element("Stack"));
        }

        [Fact]
        public void NullExceptionWritesNothing()
        {
            var text = new StringWriter();
            using (var writer = new XmlTextWriter(text))
            {
                Serialization.SerializeException(null, writer);
            }
            // A null exception writes nothing, not even an empty element.
            Assert.Equal("", text.ToString());
        }
    }
}
