// Namespaces the game's files import and nothing of the game declares. A namespace declared in the same compilation
// exists even when empty, so no placeholder type is needed. (Pine itself exists through Pine.Util and Pine.Unity.)
namespace Pine.Modules { }
namespace Pine.Storyline { }
namespace ASK { }
namespace AssemblyCSharp { }
namespace UserBackpack { }
