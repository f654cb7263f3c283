// Namespaces that FormEx imports and takes nothing from; declared so that its using directives resolve.
namespace FendeVel.DataAccess { }
namespace FendeVel.Utilities { }
namespace FendeVel.Controls.List { }
