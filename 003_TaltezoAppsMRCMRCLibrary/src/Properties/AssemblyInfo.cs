using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Taltezo.Apps.MRC.Tests")]
