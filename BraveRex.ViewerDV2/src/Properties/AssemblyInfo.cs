using System.Runtime.CompilerServices;

// The helpers of Utils are internal; the tests reach them.
[assembly: InternalsVisibleTo("EC2.Tests")]
