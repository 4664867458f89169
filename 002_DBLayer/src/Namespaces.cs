// Namespaces the server parts name in using directives only; a namespace exists in an assembly
// only through a type, hence one empty internal class each.
namespace DBLayer.DataManager.DataSetRef { internal class NamespaceDeclaration { } }
namespace DBLayer.DBManager { internal class NamespaceDeclaration { } }
namespace DBLayer.DBManager.DBClient { internal class NamespaceDeclaration { } }
namespace DBLayer.DBManager.SQLClient { internal class NamespaceDeclaration { } }
namespace DBLayer.DBManager.OLEDBClient { internal class NamespaceDeclaration { } }
namespace DBLayer.ProgDataTableAdapters { internal class NamespaceDeclaration { } }
namespace DBLayer.DataTier { internal class NamespaceDeclaration { } }
namespace DBLayer.TableLayouts { internal class NamespaceDeclaration { } }
namespace DBLayer.DBConnection { internal class NamespaceDeclaration { } }
namespace DBLayer.DBCategorie { internal class NamespaceDeclaration { } }
namespace DBLayer.DBClient { internal class NamespaceDeclaration { } }
namespace DBLayer.DBCluster { internal class NamespaceDeclaration { } }
namespace DBLayer.DBDocument { internal class NamespaceDeclaration { } }
namespace DBLayer.DBDocumentType { internal class NamespaceDeclaration { } }
namespace DBLayer.DBException { internal class NamespaceDeclaration { } }
namespace DBLayer.DBFilter { internal class NamespaceDeclaration { } }
namespace DBLayer.DBForm { internal class NamespaceDeclaration { } }
namespace DBLayer.DBHealth { internal class NamespaceDeclaration { } }
namespace DBLayer.DBJob { internal class NamespaceDeclaration { } }
namespace DBLayer.DBLog { internal class NamespaceDeclaration { } }
namespace DBLayer.DBPage { internal class NamespaceDeclaration { } }
namespace DBLayer.DBParser { internal class NamespaceDeclaration { } }
namespace DBLayer.DBPool { internal class NamespaceDeclaration { } }
namespace DBLayer.DBType { internal class NamespaceDeclaration { } }
namespace DBLayer.DBVerifier { internal class NamespaceDeclaration { } }
