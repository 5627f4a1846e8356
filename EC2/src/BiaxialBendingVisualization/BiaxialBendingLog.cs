/*
 * Writes a running XML log of a biaxial bending calculation to a file and reads it back. The
 * file-writing constructor deletes any existing file and writes one BiaxialBendingLog element
 * holding the section type, outline and reinforcement points. Each Add call then appends one
 * BiaxialBendingData element, so the file is a sequence of top-level XML fragments rather than a
 * single document. Deserialize reads with fragment conformance, treats the first element as the
 * section and each later one as a data record. The parameterless constructor leaves the file name
 * empty, which turns Add into a no-op.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Windows;
using System.IO;

using EC2.Math;
using EC2.Data;


namespace EC2.BiaxialBendingVisualization
{
    public partial class BiaxialBendingLog
    {
        public BiaxialBendingLog.SectionData Section;
        /// <summary>
        /// Empty means logging is off; Add checks this before touching any file.
        /// </summary>
        private string logFileName;

        /// <summary>
        /// Set only by the file-writing constructor. Fragment conformance lets several top-level
        /// elements share one file, and omitting the declaration keeps appended records from
        /// carrying declarations mid-file.
        /// </summary>
        private XmlWriterSettings writeSettings;
        private XmlReaderSettings readSettings;

        /// <summary>
        /// Filled only by Deserialize; Add writes records to the file without adding them here.
        /// </summary>
        public Collection<BiaxialBendingData> Data;

        /// <summary>
        /// An empty log that writes nothing (no file name); Deserialize fills it from a file.
        /// </summary>
        public BiaxialBendingLog()
        {
            readSettings = new XmlReaderSettings();
            readSettings.ConformanceLevel = ConformanceLevel.Fragment;
            this.Section = new SectionData();
            this.Data = new Collection<BiaxialBendingData>();
            this.logFileName = string.Empty;
        }

        public BiaxialBendingLog(SectionType secType, EC2.Math.Point2d[] sp, EC2.Math.Point2d[] rp, string fileName)
        {
            writeSettings = new XmlWriterSettings();
            writeSettings.ConformanceLevel = ConformanceLevel.Fragment;
            writeSettings.OmitXmlDeclaration = true;
            writeSettings.Indent = true;

            readSettings = new XmlReaderSettings();
            readSettings.ConformanceLevel = ConformanceLevel.Fragment;

            this.Section = new SectionData();
            this.Data = new Collection<BiaxialBendingData>();
            Section.sectionType = secType;
            Section.SectionPoints = ToPoints(sp);
            Section.ReinforcementPoints = ToPoints(rp);
           

            //Serialization
            this.logFileName = string.Empty; 
            // Deleting first makes each new log start empty, since File.AppendText below would
            // otherwise add to old content.
            if (File.Exists(fileName))
                File.Delete(fileName);
            this.logFileName = fileName; 

            // StreamWriter
            using (StreamWriter writer = File.AppendText(fileName))
            {
                using (XmlWriter xWriter = XmlWriter.Create(writer, writeSettings))
                {
                    xWriter.WriteStartElement("BiaxialBendingLog");

                    XmlSerializer serializer = new XmlSerializer(typeof(BiaxialBendingLog.SectionData), "");
                
                    // Deserialize expects the section inside a BiaxialBendingLog wrapper with an
                    // empty namespace, so this nesting and namespace must match there.
                    serializer.Serialize(xWriter, this.Section);
                    xWriter.WriteEndElement();
                }
            }

        }

        public void Add(int antiHang, LogAction action, Point ast, Point acc, Point nsd, Point under, Point rotaion, Line2d axis, double A_s, double Asten, double Ascomp, double Acc, double F_c, double Msds, double diff, double sum, double z)
        {
            // A log built by the parameterless constructor has an empty name, so nothing is
            // written.
            if (string.IsNullOrEmpty(logFileName))
                return;

            BiaxialBendingData data = new BiaxialBendingData(antiHang, action, ast, acc, nsd, under, rotaion, axis, A_s, Asten, Ascomp, Acc, F_c, Msds, diff, sum, z);

            // StreamWriter
            using (StreamWriter writer = File.AppendText(logFileName))
            {
                // The line break leaves whitespace before each record, so the Read at the top of
                // Deserialize's loop lands on that whitespace instead of skipping the record's
                // start tag.
                writer.WriteLine();

                using (XmlWriter xWriter = XmlWriter.Create(writer, writeSettings))
                {
                    xWriter.WriteStartElement("BiaxialBendingData");

                    XmlSerializer serializer = new XmlSerializer(typeof(BiaxialBendingData));
                    serializer.Serialize(xWriter, data);
                    xWriter.WriteEndElement();
                }
            }

        }

        /// <summary>
        /// Copies X and Y into WPF Points and forwards to the other overload; the axis passes
        /// through unchanged.
        /// </summary>
        public void Add(int antiHang, LogAction action, Point2d ast, Point2d acc, Point2d nsd, Point2d under,Point2d rotation, Line2d axis, double A_s, double Asten, double Ascomp, double Acc, double F_c, double Msds, double diff, double sum, double z)
        {
            Add(antiHang, action, new Point(ast.X, ast.Y), new Point(acc.X, acc.Y), new Point(nsd.X, nsd.Y), new Point(under.X, under.Y),new Point(rotation.X,rotation.Y), axis, A_s, Asten, Ascomp, Acc, F_c, Msds, diff, sum, z);
        }

        public void Serialize(string fileName)
        {
        }

        public static BiaxialBendingLog Deserialize(string fileName)
        {
            BiaxialBendingLog log = new BiaxialBendingLog();

            // A missing file yields an empty log rather than an error.
            if (File.Exists(fileName) == false)
                return log;

            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                {
                    using (XmlReader xReader = XmlReader.Create(reader, log.readSettings))
                    {
                        // ReadStartElement skips to content, so leading whitespace before the
                        // wrapper is passed over.
                        if (xReader.Read())
                        {
                            xReader.ReadStartElement("BiaxialBendingLog");

                            XmlSerializer serializer = new XmlSerializer(typeof(BiaxialBendingLog.SectionData), "");
                            log.Section = (BiaxialBendingLog.SectionData)serializer.Deserialize(xReader);

                            xReader.ReadEndElement();
                        }

                        //Read Biaxial dat
                        while (xReader.Read())
                        {
                            xReader.ReadStartElement("BiaxialBendingData");

                            XmlSerializer serializer1 = new XmlSerializer(typeof(BiaxialBendingData), "");
                            BiaxialBendingData data = (BiaxialBendingData)serializer1.Deserialize(xReader);

                            xReader.ReadEndElement();

                            log.Data.Add(data);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }


            // If reading throws, the exception is swallowed and the log holds the section and
            // records read up to that point.
            return log;
        }

        #region 
        /// <summary>
        /// Public fields are what XmlSerializer writes and reads. The constructor starts both point
        /// collections empty, and deserialization adds the stored points to them.
        /// </summary>
        public class SectionData
        {
            public SectionType sectionType;
            public Collection<Point> SectionPoints;
            public Collection<Point> ReinforcementPoints;

            public SectionData()
            {
                SectionPoints = new Collection<Point>();

                ReinforcementPoints = new Collection<Point>();
            }

        }
        #endregion



        #region helpers methods
        
        /// <summary>
        /// Copies each point's X and Y in array order into a new collection.
        /// </summary>
        private Collection<Point> ToPoints(Point2d[] points)
        {
            Collection<Point> result = new Collection<Point>();

            foreach (Point2d point in points)
            {
                result.Add(new Point(point.X, point.Y));
            }

            return result;
        }
        #endregion
    }
}
