using System.Runtime.CompilerServices;

// The tests drive the applets through the runtime's internal steps, as the pages do.
[assembly: InternalsVisibleTo("Tests")]
