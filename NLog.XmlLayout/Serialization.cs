/*
 * Writes an exception and its chain of inner exceptions as XML into a writer that the caller has
 * already positioned, such as inside the xml layout renderer's event element. Each exception
 * becomes an Exception element holding Message, Source, an optional Stack and one Data element per
 * data entry. Inner exceptions are written recursively, so they nest inside their outer
 * exception's element.
 */
namespace NLog.XmlLayout
{
    using System;
    using System.Xml;

    public class Serialization
    {
        public static void SerializeException(Exception currentException, XmlTextWriter writer)
        {
            // A null exception or writer writes nothing and leaves the writer untouched.
            if (currentException == null || writer == null)
                return;
            
            writer.WriteStartElement("Exception");

            writer.WriteStartElement("Message");
            writer.WriteString(currentException.Message);
            writer.WriteEndElement();
            
            writer.WriteStartElement("Source");
            writer.WriteString(currentException.Source);
            writer.WriteEndElement();

            if (currentException.StackTrace != null)
            {
                writer.WriteStartElement("Stack");
                writer.WriteString(currentException.StackTrace);
                writer.WriteEndElement();
            }

            if (currentException.Data.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry entry in currentException.Data)
                {
                    writer.WriteStartElement("Data");

                    // A key or value that is null, or whose text is empty, omits that attribute,
                    // because WriteToAttribute skips empty values by default.
                    if (entry.Key != null)
                        XmlLayoutRenderer.WriteToAttribute(writer, "key", entry.Key.ToString());

                    if (entry.Value != null)
                        XmlLayoutRenderer.WriteToAttribute(writer, "value", entry.Value.ToString());

                    writer.WriteEndElement();
                }
            }

            if (currentException.InnerException != null)
            {
                // Recursing before the closing tag nests the inner Exception inside the outer one,
                // so a chain of three exceptions gives three nested levels.
                SerializeException(currentException.InnerException, writer);
            }

            writer.WriteEndElement();
        }
    }

}
