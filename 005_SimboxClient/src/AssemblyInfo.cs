using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SimboxClient.Tests")]
[assembly: InternalsVisibleTo("simbox_repair")]
[assembly: InternalsVisibleTo("NetLicenses.Tests")]
[assembly: InternalsVisibleTo("LicenseManager.Tests")]
