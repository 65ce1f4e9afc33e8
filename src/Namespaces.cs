// Namespaces that files import with `using` and that hold none of the classes those files use:
// declared once, empty, so that the imports resolve.
namespace Parser { }
namespace KnightsFight.Common { }
namespace KnightsFight.Script.Controller { }
namespace UnitySFSDK { }
namespace IWDependencyInjection { }
namespace CommonTypes { }
namespace CloudServiceStrategy { }
