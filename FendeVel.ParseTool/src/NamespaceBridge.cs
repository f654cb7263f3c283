// The parse tool names these namespaces in using directives but uses no type of them; the empty
// declarations let those directives compile.
namespace FendeVel.Basics { }
namespace FendeVel.FendeVelControls { }
namespace FendeVel.DataAccess { }
