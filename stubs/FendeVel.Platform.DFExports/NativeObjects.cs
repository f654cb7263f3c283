// Stand-in for the native platform layer: the native objects that FendeVel.Platform's wrappers hold by pointer.
// Opaque here as in the native layer; the stand-in allocates them as blocks of native memory.

public struct CCBMain { }
public struct CEncoding { }
public struct PrViewer { }
public struct StepEngine { }
