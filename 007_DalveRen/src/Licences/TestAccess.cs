using System.Runtime.CompilerServices;

// The licence tooltip formatter is internal; its tests live in Dialogs.Tests.
[assembly: InternalsVisibleTo("Dialogs.Tests")]
