using System.Reflection;

// The program's title: the shared workspace reads its last four characters as the version year of the
// data folders, and the About box shows the part before them.
[assembly: AssemblyTitle("EC2 2021")]
[assembly: AssemblyProduct("EC2")]
