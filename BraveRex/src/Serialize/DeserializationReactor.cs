using System;
using System.Linq;
using System.Xml.Serialization;

using BraveRex.Data;

namespace BraveRex.Serialize {
  /// <summary>
  /// Provides a reactor on the deserialization process.
  /// Use an XmlSerializerFactory to pass a custom DeserializationReactor subclass to the serializer,
  /// or set the Reactor property of the XmlSerializer (allowed only once).
  /// The serializer can use this reactor (instead of the default) to:
  /// <list type="bullet">
  /// <item><description>handle unexpected individual nodes; or</description></item>
  /// <item><description>undo or redo parts of the automatic deserialization by directly inspecting the XML file.</description></item>
  /// </list>
  /// </summary>
  public class DeserializationReactor {
    /// <summary>
    /// The version of the application currently running, to check against the file.
    /// </summary>
    public VersionInfo CurrentVersion { get; private set; }
    /// <summary>
    /// The version of the XML file as read from disk.
    /// The object is null if the file contains no version information, is newer than the current version, or is not XML at all.
    /// </summary>
    public VersionInfo ReadedVersion { get; set; }

    /// <summary>
    /// Creates a DeserializationReactor, optionally specifying the version to check.
    /// If no version is passed, no version information is ever read.
    /// </summary>
    /// <param name="currentVersion"></param>
    public DeserializationReactor(VersionInfo currentVersion) {
      // A null version is accepted. In that case IsSameApplicationType and IsFutureVersion both
      // always return false.
      CurrentVersion = currentVersion;
      // Stays null until something sets the version read from the file, so both checks above
      // return false before that.
      ReadedVersion = null;
    }

    /// <summary>
    /// Returns true if a current version has been specified and the version read from disk matches it,
    /// thus identifying the application type.
    /// </summary>
    public bool IsSameApplicationType {
      get {
        if (CurrentVersion == null)
          return false;
        // With no version read, ReadedVersion?.ApplicationType is null, so this returns true only
        // if the current ApplicationType is itself null. Callers that need a file version to be
        // present should check ReadedVersion as well.
        return this.CurrentVersion.ApplicationType == this.ReadedVersion?.ApplicationType;
      }
    }

    /// <summary>
    /// Returns true if a current version has been specified and the version read from disk is newer,
    /// indicating a possible upgrade requirement.
    /// </summary>
    public bool IsFutureVersion {
			get {
				// Either a higher file version or a higher application version marks the file as
				// newer. For example, file version 2 with application version 1 against a current
				// 1 and 3 still counts as future. Both versions must be present, or the result is
				// false.
				return (
					CurrentVersion != null &&
					ReadedVersion != null &&
					(ReadedVersion.FileVersion > CurrentVersion.FileVersion ||
					 ReadedVersion.ApplicationVersion > CurrentVersion.ApplicationVersion));
			}
    }

    #region Virtual methods to handle events during XmlSerializer deserialization

    /// <summary>
    /// Called before the serializer begins the deserialization.
    /// Gives the opportunity to use XmlSerializer methods to analyze the file.
    /// </summary>
    /// <param name="serializer">The serializer to analize</param>
    /// <returns>
    /// True to tell the serializer to continue deserialization.
    /// False to tell the serializer to stop and return without any other after-deserialization processing.
    /// </returns>
    public virtual bool BeforeDeserialization(XmlSerializer serializer) {
      // By default the serializer is told to stop before deserializing. A subclass must return
      // true here for any data to be loaded.
      return false;
    }

    /// <summary>
    /// Called after the serializer's deserialization is completed.
    /// </summary>
    /// <param name="serializer">The serializer used for deserialization</param>
    /// <param name="baseData">The deserialized object</param>
    /// <returns>
    /// True to tell the serializer to continue deserialization with after-deserialization processing.
    /// False to tell the serializer to stop and return without any after-deserialization processing.
    /// </returns>
    public virtual bool AfterDeserialization(XmlSerializer serializer, CommonData baseData) {
      // By default no after-deserialization processing runs; a subclass must return true to allow
      // it.
      return false;
    }

    /// <summary>
    /// Called when the XmlSerializer encounters an XML attribute that was not expected.
    /// </summary>
    /// <param name="serializer">The serializer that encountered the unknown attribute</param>
    /// <param name="e">The XmlAttributeEventArgs event arguments</param>
    /// <returns>
    /// True if if the reactor object handled the event.
    /// False if the serializer should handle the event.
    /// Set the Used property to True within this handler to prevent the serializer from handling it.
    /// </returns>
    public virtual bool UnknownAttribute(XmlSerializer serializer, XmlAttributeEventArgs e) {
      // Returning false leaves every unknown attribute to the serializer's own handling.
      return false;
    }

    /// <summary>
    /// Called when an unexpected node is read.
    /// </summary>
    /// <param name="serializer">The serializer that encountered the unexpected node</param>
    /// <param name="e">The XmlNodeEventArgs event arguments</param>
    /// <returns>
    /// True if the reactor object should handle the unexpected node.
    /// False if the serializer should handle the event.
    /// </returns>
    public virtual bool UnknownNode(XmlSerializer serializer, XmlNodeEventArgs e) {
      // Returning false leaves every unexpected node to the serializer's own handling.
      return false;
    }

    /// <summary>
    /// Called when an XML element is encountered that was not expected.
    /// </summary>
    /// <param name="serializer">The serializer that encountered the unexpected element</param>
    /// <param name="e">The XmlElementEventArgs event arguments</param>
    /// <returns>
    /// True if the reactor has successfully handled the unexpected XML element.
    /// False if the serializer should handle the event.
    /// Set the Used property to True within this handler to prevent the serializer from handling it.
    /// </returns>
    public virtual bool UnknownElement(XmlSerializer serializer, XmlElementEventArgs e) {
      // Only a DataCell is given special treatment; every other object being deserialized falls
      // through to false, leaving the element to the serializer. GetType is the exact runtime
      // type, so a subclass of DataCell does not match here.
      Type t = e.ObjectBeingDeserialized.GetType();
      if (t.Equals(typeof(DataCell))) {
        // Get the DataCell being deserialized
        DataCell c = (DataCell)e.ObjectBeingDeserialized;
        // Get the version read for the DataCell; a cell with no version element is of version 0
        uint v = c._DataCellVersion == null ? 0u : c._DataCellVersion._ReadedVersion;
        // A cell whose read version is 0 is treated as an old-format cell, and its unknown
        // elements are reported as handled. From version 1 upward, unknown elements fall through
        // to the serializer like any other type.
        if (v < 1) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Called when the XmlSerializer encounters an XML element that contains a reference to another element.
    /// </summary>
    /// <param name="serializer">The serializer that encountered the unreferenced object</param>
    /// <param name="e">The UnreferencedObjectEventArgs event arguments</param>
    /// <returns>
    /// True if if the reactor object handled the event.
    /// False if the serializer should handle the event.
    /// Set the Used property to True within this handler to prevent the serializer from handling it.
    /// </returns>
    public virtual bool UnreferencedObject(XmlSerializer serializer, UnreferencedObjectEventArgs e) {
      // Returning false leaves every unreferenced object to the serializer's own handling.
      return false;
    }

    #endregion
  }
}
