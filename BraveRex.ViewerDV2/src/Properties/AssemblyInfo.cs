using System.Runtime.CompilerServices;

// The helpers of Utlis are internal; the tests reach them.
[assembly: InternalsVisibleTo("EC2.Tests")]
