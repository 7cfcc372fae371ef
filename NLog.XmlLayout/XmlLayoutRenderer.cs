/*
 * Renders each log event as an indented XML fragment written straight into the layout's output
 * builder. The root element is named after the level, or after ElementName when one is set. It
 * holds a time attribute, a Message element, one Parameter element per parameter, and then the
 * exception through Serialization. The WriteToAttribute overloads are shared with Serialization
 * and drop empty values unless asked to keep them.
 */
namespace NLog.XmlLayout
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System;
    using NLog.LayoutRenderers;

    [LayoutRenderer("xml")]
    public class XmlLayoutRenderer : LayoutRenderer
    {
        /// <summary>
        /// When this is null the root element takes the level's name, for example Info.
        /// </summary>
        private string elementName = null;

        public string ElementName
        {
            get { return this.elementName; }
            set { this.elementName = value; }
        }

        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            // Wrapping the builder in a StringWriter makes the XML append directly to the existing
            // output.
            using (StringWriter stringWriter = new StringWriter(builder))
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(stringWriter))
                {
                    textWriter.Formatting = System.Xml.Formatting.Indented;

                    textWriter.WriteStartElement(this.elementName == null ? logEvent.Level.ToString() : this.elementName);

                    // With ElementName set to, say, Event, the root becomes an Event element with
                    // type="Info". Without it, the level already names the element, so no type
                    // attribute is written.
                    if (this.elementName != null)
                    {
                        WriteToAttribute(textWriter, "type", logEvent.Level.ToString());
                    }
                    // The pattern uses a 12-hour clock with the tt designator, so a 14:05 time
                    // renders with hour 2.
                    WriteToAttribute(textWriter, "time", logEvent.TimeStamp.ToString("M/d/yyyy h:mm:ss tt"));

                    textWriter.WriteStartElement("Message");
                    textWriter.WriteString(logEvent.Message);
                    textWriter.WriteEndElement();

                    if (logEvent.Parameters != null)
                    {
                        foreach (object p in logEvent.Parameters)
                        {
                            textWriter.WriteStartElement("Parameter");
                            // A KeyValuePair<string, string> gives name and value attributes. Any
                            // other non-null value gives only a value attribute from ToString. A
                            // null parameter leaves an empty Parameter element.
                            if (p is KeyValuePair<String, String> param)
                            {
                                WriteToAttribute(textWriter, "name", param.Key);
                                WriteToAttribute(textWriter, "value", param.Value);
                            }
                            else if (p != null)
                            {
                                WriteToAttribute(textWriter, "value", p.ToString());
                            }
                            textWriter.WriteEndElement();
                        }
                    }

                    if (logEvent.Exception != null)
                    {    
                        Serialization.SerializeException(logEvent.Exception, textWriter);
                    }

                    // Closing the root after the exception keeps the Exception element nested
                    // inside the event element.
                    textWriter.WriteEndElement();

                    stringWriter.Flush();
                }
            }
        }

        internal static void WriteToAttribute(XmlTextWriter writer, 
            string attribute, 
            string value)
        {
            WriteToAttribute(writer, attribute, value, false);
        }

        internal static void WriteToAttribute(XmlTextWriter writer,
            string attribute,
            DateTime value)
        {
            // This uses the invariant short date and time patterns, giving for example MM/dd/yyyy
            // HH:mm.
            WriteToAttribute(writer, attribute, value.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo.ShortDatePattern + " "
                + System.Globalization.DateTimeFormatInfo.InvariantInfo.ShortTimePattern));
        }

        internal static void WriteToAttribute(XmlTextWriter writer,
          string attribute,
          string value,
          bool writeIfEmptyValue)
        {
            // A null or empty value is skipped unless writeIfEmptyValue is true. Attributes must
            // be written while the start tag is still open, before any child element.
            if (!writeIfEmptyValue && string.IsNullOrEmpty(value)) return;

            writer.WriteAttributeString(attribute, value);
        }
     }
}
