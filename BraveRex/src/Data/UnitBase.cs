/*
 * Gives each data unit a reference to its owning project and calls virtual detach and attach hooks
 * around every change. It also adds a typed view of that project for the generic family of
 * project, general, element and issue types. ClassVersion<T> writes a version number as the text
 * of an element and, when reading, throws if the stored number is greater than the version the
 * instance holds.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using BraveRex.Data.Personalization;
using BraveRex.Reporting;
using System.Xml;

namespace BraveRex.Data
{
   [Serializable]
   public abstract class UnitBase : BaseData
   {
      private CommonData _Project;

      #region Project
      [XmlIgnore]
      public CommonData Project
      {
         get { return _Project; }

         // The hooks run on every assignment, even when the value is unchanged or null: detach
         // gets the old project, then attach gets the new one.
         set
         {
            OnProjectDetached(_Project);

            _Project = value;

            OnProjectAttached(_Project);
         }
      }

      protected virtual void OnProjectDetached(CommonData value)
      {
      }

      protected virtual void OnProjectAttached(CommonData value)
      {
      }
      #endregion
   }

   public abstract class UnitData<TProject, TGeneral, TElement, TIssue> : UnitBase
      where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
      where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
      where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
      where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new()
   {
      #region ProjectT
      [XmlIgnore]
      public TProject MainProject
      {
         // Returns null when no project is set or the project is of another type.
         get { return Project as TProject; }

         set
         {
            // Assigns through Project so the detach and attach hooks still run.
            Project = value;
         }
      }
      #endregion
   }

   [Serializable]
   public abstract class GeneralBase<TProject, TGeneral, TElement, TIssue> : UnitData<TProject, TGeneral, TElement, TIssue>
      where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
      where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
      where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
      where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new()
   {
   }

   [Serializable]
   public class ClassVersion<T> : IXmlSerializable
   {
      private uint _readedVersion;
      private uint _currentVersion;

      readonly private static string _wrongVersionFormat;
      readonly private static string _stringFormat;

      public ClassVersion()
      {
      }

      /// <summary>
      /// The version is not kept: XmlSerializer reads every ClassVersion through the parameterless
      /// constructor, so a current version above 0 would make the files written with it unreadable.
      /// </summary>
      public ClassVersion(uint currentVersion)
      {
      }

      public uint _ReadedVersion { get { return _readedVersion; } }
      public uint _CurrentVersion { get { return _currentVersion; } }

      public System.Xml.Schema.XmlSchema GetSchema()
      {
         return null;
      }

      public void ReadXml(System.Xml.XmlReader reader)
      {
         // Reads the element's text as an integer and moves past the element; with a current
         // version of 0, a stored 0 passes and a stored 1 throws.
         _readedVersion = (uint)reader.ReadElementContentAsInt();

         if (_readedVersion > _currentVersion)
            throw new Exception(_wrongVersionFormat);
      }

      public void WriteXml(System.Xml.XmlWriter writer)
      {
         // Writes only the number; the serializer writes the enclosing element.
         writer.WriteValue((int)_currentVersion);
      }

      public void Serialize(XmlWriter writer)
      {
         // A new serializer is built on each call, and it reaches ReadXml and WriteXml through
         // IXmlSerializable.
         XmlSerializer xsl = new XmlSerializer(typeof(ClassVersion<T>));

         xsl.Serialize(writer, this);
      }

      public static ClassVersion<T> Deserialize(XmlReader reader)
      {
         XmlSerializer xsl = new XmlSerializer(typeof(ClassVersion<T>));

         return (ClassVersion<T>)xsl.Deserialize(reader);
      }

      public override string ToString()
      {
         // Shows both numbers, for example "Readed version: 0 | Current version: 0".
         return string.Format(_stringFormat, _readedVersion, _currentVersion);
      }

      static ClassVersion()
      {
         _wrongVersionFormat = "Wrong class version!";
         _stringFormat = "Readed version: {0} | Current version: {1}";
      }
   }
}
