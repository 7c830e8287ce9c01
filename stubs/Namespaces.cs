// Stand-in for the parts of the GeneXus runtime that src/ names in a using and uses nothing
// from: empty namespaces, so that those usings compile. Not the real runtime.
namespace GeneXus.Data { }
namespace GeneXus.Data.NTier.ADO { }
namespace GeneXus.Data.ADO { }
namespace GeneXus.Http { }
namespace GeneXus.Http.Client { }
namespace GeneXus.Http.Server { }
namespace GeneXus.XML { }
namespace GeneXus.Encryption { }
namespace GeneXus.WebControls { }
namespace GeneXus.Resources { }
namespace GeneXus.Reorg { }
namespace GeneXus.Configuration { }
namespace GeneXus.Mail { }
namespace GeneXus.Search { }
namespace GeneXus.Storage { }
