/*
 * Declares objects persisted as XML nodes and keyed by a Guid identity.
 */
using System;
using System.Xml;

namespace CommonControls.ODBMS
{
    public interface IXmlDBSerializable
    {
        Guid Identity { get; set; }

        XmlNode Node { get; set; }

        void Save(bool persistData);
    }
}
