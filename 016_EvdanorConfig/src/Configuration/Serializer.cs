/*
 * Converts objects to and from XML text with XmlSerializer. Serialize writes through
 * StringWriterWithEncoding so that the XML declaration names UTF-8. Deserialize attaches event
 * handlers to a fresh serializer. Unknown elements are logged as warnings and then passed to
 * ObsoleteElementsUpdate, chosen by the type of the object being filled; this instance's logger is
 * handed over first. Unknown attributes, unknown nodes and unreferenced objects have no effect.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Evdanor.Config.Configuration;
using Evdanor.Config.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Common.User;

namespace Evdanor.Config.Helpers;

public class Serializer
{
    private ILogger _log;
    
    public Serializer(ILogger logger)
    {
        _log = logger;
    }
    
    public string Serialize<T>(T objectToSerialize)
    {
        // Uses the runtime type rather than T, so a derived object is written with its own
        // members. A null argument throws NullReferenceException here.
        var xmlSerializer = new XmlSerializer(objectToSerialize!.GetType());

        // XmlSerializer takes the encoding in the XML declaration from the writer's Encoding
        // property, and a plain StringWriter reports UTF-16.
        using (var stringWriter = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
        {
            xmlSerializer.Serialize(stringWriter, objectToSerialize);
            return stringWriter.ToString();
        }
    }

    public T? Deserialize<T>(string input) where T : class
    {
        // The constructor returns a new serializer instance every call, so the handlers added below
        // stay on this one instance and do not pile up across calls.
        var xmlSerializer = new XmlSerializer(typeof(T));
        xmlSerializer.UnknownAttribute += XmlSerializerOnUnknownAttribute;
        xmlSerializer.UnknownElement += XmlSerializerOnUnknownElement;
        xmlSerializer.UnknownNode += XmlSerializerOnUnknownNode;
        xmlSerializer.UnreferencedObject += XmlSerializerOnUnreferencedObject;

        using (var stringReader = new StringReader(input))
        {
            // Malformed XML or an unexpected root element makes Deserialize throw
            // InvalidOperationException. The StringReader is disposed in both the success and the
            // failure case.
            return (T?)xmlSerializer.Deserialize(stringReader);
        }
    }

    private void XmlSerializerOnUnknownAttribute(object? sender, XmlAttributeEventArgs e)
    {
    }

    private void XmlSerializerOnUnknownElement(object? sender, XmlElementEventArgs e)
    {
        _log.Warn($"XmlSerializer found UnknownElement: {e.Element.Name}");

        // Logger is a static member, so it is set before each dispatch; the update routines then
        // log through this serializer's logger.
        ObsoleteElementsUpdate.Logger = _log;
        var currentElement = e.ObjectBeingDeserialized;
        // Chooses the update routine by the object the element was found in. For example, an
        // unknown child of a Settings object goes to UpdateSettingElement together with the
        // element and its line number.
        switch (currentElement)
        {
            case Models.Configuration configuration:
                ObsoleteElementsUpdate.UpdateConfigurationElement(configuration, e.Element, e.LineNumber);
                break;
            case Settings settings:
                ObsoleteElementsUpdate.UpdateSettingElement(settings, e.Element, e.LineNumber);
                break;
            case Models.Scanner scanner:
                ObsoleteElementsUpdate.UpdateScannerElement(scanner, e.Element, e.LineNumber);
                break;
            case User user:
                ObsoleteElementsUpdate.UpdateUserElement(user, e.Element, e.LineNumber);
                break;
            case KiModelVersions versions:
                ObsoleteElementsUpdate.UpdateKiModelVersionsElement(versions, e.Element, e.LineNumber);
                break;
            default:
                _log.Error($"Serializer found unknown element: '{currentElement}' '{e.Element}' on line '{e.LineNumber}'");
                break;
        }
    }
    
    private void XmlSerializerOnUnknownNode(object? sender, XmlNodeEventArgs e)
    {
        var unknownObject = e.ObjectBeingDeserialized as DatevSettings;
    }

    private void XmlSerializerOnUnreferencedObject(object? sender, UnreferencedObjectEventArgs e)
    {
    }
}

/// <summary>
/// A StringWriter whose Encoding property reports the value given to the constructor instead of
/// StringWriter's own default.
/// </summary>
public sealed class StringWriterWithEncoding(Encoding? encoding) : StringWriter
{
    private readonly Encoding? encoding = encoding;

    public StringWriterWithEncoding() : this(null)
    {
    }

    public override Encoding Encoding => encoding!;
}
