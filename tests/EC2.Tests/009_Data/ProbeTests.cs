using System;
using Xunit;
using Xunit.Abstractions;

namespace EC2.Tests.Data
{
    public class ProbeTests
    {
        private readonly ITestOutputHelper o;
        public ProbeTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Probe()
        {
            try { var p = new EC2.Data.ProjectData(); o.WriteLine("pd ok " + new EC2.Serialize.EC2DeserializationReactor().AfterDeserialization(null, p)); }
            catch (Exception e) { o.WriteLine("pd FAILED " + e.ToString()); }
            foreach (var n in new[] { "Annex00", "Annex01", "Annex04", "Annex06", "Annex12" })
                o.WriteLine(n + " " + (typeof(EC2.NationalAnnex.NationalAnnex).Assembly.GetType("EC2.NationalAnnex.Variants." + n) != null));
        }
    }
}
