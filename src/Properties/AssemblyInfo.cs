using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Norrivex")]
[assembly: AssemblyProduct("Norrivex")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
[assembly: InternalsVisibleTo("Norrivex.Tests")]
[assembly: InternalsVisibleTo("Sewer")]
