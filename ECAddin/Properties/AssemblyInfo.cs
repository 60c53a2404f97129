using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ExcelHost")]
[assembly: InternalsVisibleTo("ECAddin.Tests")]
