// Namespaces that files of this part name in a using directive and that hold no type of their own.
namespace FendeVel.Unity.QualityKnowledgeBases.Base { }
namespace FendeVel.Unity.QualityKnowledgeBases.DataModels { }
namespace FendeVel.Unity.QualityKnowledgeBases.Factories { }
namespace FendeVel.Unity.QualityKnowledgeBases.Images { }
namespace FendeVel.Unity.QualityKnowledgeBases.IO { }
namespace FendeVel.Unity.QualityKnowledgeBases.Models { }
namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels.Tree { }
namespace FendeVel.Unity.QualityKnowledgeBases.Provider { }
namespace FendeVel.Unity.QualityKnowledgeBases.Services.Metadata { }
namespace FendeVel.Unity.QualityKnowledgeBases.Utility { }
namespace FendeVel.Unity.QualityKnowledgeBases.Views.EditQKBDlg { }
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportSelectDefinitions { }
namespace FendeVel.Unity.QualityKnowledgeBases.Wizard { }

// Namespaces of the shared framework that files of this part name in a using directive and take no type from.
namespace FendeVel.Framework.Views.FolderBrowser { }
namespace FendeVel.Unity.Common.Directives { }
namespace FendeVel.Unity.Common.Exceptions { }
namespace FendeVel.Unity.Common.Interfaces { }
namespace FendeVel.Unity.Common.PresentationModels.Wizard.WizardControl { }
namespace FendeVel.Unity.Common.Security { }
namespace FendeVel.Unity.Common.Utilities { }
