/*
 * Wraps an XML element's inner content in a root named after a target type and deserializes it
 * into that type. Deserialize converts primitives directly from the inner text; other types go
 * through CreateOuterXml and an XmlSerializer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace BraveRex.Serialize
{
    public static class XmlElementExtension
    {
        private static readonly string OuterFormat = @"<{0}>{1}</{0}>";
        /// <summary>
        /// With type Order, property Item and inner "x", this gives
        /// &lt;Order&gt;&lt;Item&gt;x&lt;/Item&gt;&lt;/Order&gt;.
        /// </summary>
        private static readonly string PropertyFormat = @"<{0}><{1}>{2}</{1}></{0}>";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateOuterXml(this XmlElement element, Type outerType, string innerProperty = null)
        {
            string result;
            // A null or empty innerProperty falls back to the single-level wrapper.
            if (!string.IsNullOrEmpty(innerProperty))
                result = string.Format(PropertyFormat, outerType.Name, innerProperty, element.InnerXml);
            else
                result = string.Format(OuterFormat, outerType.Name, element.InnerXml);

            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Deserialize<T>(this XmlElement element, string innerProperty = null)
        {
            var type = typeof(T);
            // Primitive types skip the serializer, so innerProperty is ignored for them.
            if (type.IsPrimitive)
                return (T)Convert.ChangeType(element.InnerXml, type);

            var serializer = new XmlSerializer(type);
            var source = element.CreateOuterXml(type, innerProperty);
            using (var reader = new StringReader(source))
            using (var xmlReader = new XmlTextReader(reader))
                return (T)serializer.Deserialize(xmlReader);
        }
    }
}
