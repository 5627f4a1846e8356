using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using BraveRex;
using BraveRex.Data;
using BraveRex.Serialize;
using Xunit;

namespace EC2.Tests.BraveRexData
{
    /// <summary>
    /// The parts of the project file that load without WPF: the version part and its gate, the
    /// data classes' XML with their class versions, and the change hash.
    /// </summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// Only the major part of ApplicationVersion is set; the minor part is always 0.
        /// </summary>
        private static VersionInfo Version(AppType type, int major, uint fileVersion)
        {
            return new VersionInfo { ApplicationType = type, ApplicationVersion = new VersionInfo.Version(major, 0), FileVersion = fileVersion };
        }

        /// <summary>
        /// Writes and reads back through XmlSerializer in memory. The position is reset so
        /// Deserialize starts at the first byte.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        [Fact]
        public void VersionPartRoundTripPassesTheGate()
        {
            var reactor = new DeserializationReactor(Version(AppType.EC2RC, 2, 3));
            // The version part must survive its own XML unchanged and then pass the gate it is
            // checked against.
            reactor.ReadedVersion = RoundTrip(reactor.CurrentVersion);

            Assert.Equal(AppType.EC2RC, reactor.ReadedVersion.ApplicationType);
            Assert.Equal(3u, reactor.ReadedVersion.FileVersion);
            Assert.True(reactor.IsSameApplicationType);
            Assert.False(reactor.IsFutureVersion);
        }

        [Fact]
        public void GateRefusesAnotherApplicationAndNewerFiles()
        {
            var reactor = new DeserializationReactor(Version(AppType.EC2RC, 2, 3));

            // Another application type fails the gate whatever its versions.
            reactor.ReadedVersion = Version(AppType.EC3SE, 2, 3);
            Assert.False(reactor.IsSameApplicationType);

            // A higher file version, or a higher major even with a lower file version, counts as
            // future; a lower major with the same file version does not.
            reactor.ReadedVersion = Version(AppType.EC2RC, 2, 4);
            Assert.True(reactor.IsFutureVersion);
            reactor.ReadedVersion = Version(AppType.EC2RC, 3, 1);
            Assert.True(reactor.IsFutureVersion);
            reactor.ReadedVersion = Version(AppType.EC2RC, 1, 3);
            Assert.False(reactor.IsFutureVersion);
        }

        [Fact]
        public void OldCellWithoutVersionIsHandledAsVersionZero()
        {
            // A null current version is enough for handling unknown elements.
            var reactor = new DeserializationReactor(null);
            var serializer = new XmlSerializer(typeof(DataCell));
            bool handled = false;
            // Value and Unit are unknown to the current DataCell. The reactor's handler must read
            // them into the cell for the cast below to give 2.5.
            serializer.UnknownElement += (s, e) => handled = reactor.UnknownElement(serializer, e);

            var cell = (DataCell)serializer.Deserialize(new StringReader("<DataCell><Value>2.5</Value><Unit>m</Unit></DataCell>"));

            Assert.Equal(2.5, (double)cell);
            Assert.True(handled);
        }

        [Fact]
        public void OldElementIsReadIntoTheNamedPropertyOfItsHolder()
        {
            var document = new XmlDocument();
            document.LoadXml("<Reasons><string>a</string><string>b</string></Reasons>");

            // The children are read into the field named "Items", although the element itself is
            // called Reasons.
            ListHolder holder = document.DocumentElement.Deserialize<ListHolder>("Items");

            Assert.Equal(new[] { "a", "b" }, holder.Items);
        }

        /// <summary>
        /// Public, with a public field, so XmlSerializer can build it.
        /// </summary>
        public class ListHolder
        {
            public List<string> Items;
        }

        [Fact]
        public void DataRoundTripKeepsValuesAndRefusesANewerClassVersion()
        {
            var material = new Material { Name = "C30/37", Type = Material.MaterialType.Concrete, Resistance = 30e6, Young = 33e9 };
            // The text replacement below relies on CurrentVersion being written as 0.
            material._MaterialVersion = new ClassVersion<Material>(Material.CurrentVersion);

            Material read = RoundTrip(material);
            Assert.Equal("C30/37", read.Name);
            Assert.Equal(30e6, (double)read.Resistance);
            // _ReadedVersion holds the class version found in the file.
            Assert.Equal(0u, read._MaterialVersion._ReadedVersion);

            var serializer = new XmlSerializer(typeof(Material));
            var writer = new StringWriter();
            serializer.Serialize(writer, material);
            string newer = writer.ToString().Replace("<_MaterialVersion>0</_MaterialVersion>", "<_MaterialVersion>1</_MaterialVersion>");
            // A class version above the current one makes reading fail; XmlSerializer reports it
            // as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader(newer)));
        }

        [Fact]
        public void HashFollowsTheDataButNotTheIgnoredElements()
        {
            var block = new HashedBlock { Value = 1, Label = "a" };
            // Elements in the Ignored namespace are left out of the hash, so changing Label keeps
            // it and changing Value does not. MD5's 16 bytes in hex give 32 characters.
            string hash = MD5Calculator.CalculateMD5Hash(new object[] { block }, HashedBlock.Ignored, "test");

            block.Label = "b";
            Assert.Equal(hash, MD5Calculator.CalculateMD5Hash(new object[] { block }, HashedBlock.Ignored, "test"));

            block.Value = 2;
            Assert.NotEqual(hash, MD5Calculator.CalculateMD5Hash(new object[] { block }, HashedBlock.Ignored, "test"));
            Assert.Equal(32, hash.Length);
        }

        public class HashedBlock
        {
            public const string Ignored = "IgnoreElementOnHashCalculation";

            public int Value { get; set; }

            /// <summary>
            /// The namespace alone marks the element as ignored.
            /// </summary>
            [XmlElement(Namespace = Ignored)]
            public string Label { get; set; }
        }
    }
}
