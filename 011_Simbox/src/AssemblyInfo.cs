using System.Runtime.CompilerServices;

// simbox_repair runs the Licensing class built here.
[assembly: InternalsVisibleTo("simbox_repair")]
[assembly: InternalsVisibleTo("Simbox.Client.Tests")]
