// Espaces de noms importés par les fichiers des parties sans qu'aucun de leurs types n'y soit encore appelé.
namespace AvForm.VirtualForms { }
namespace TemplateObjet.FormObjets { }
namespace IOLicence.LicenceSGBD.RepNavi { }
namespace RepMetier.SpecificCompany { }
namespace ralrifen_GestionStock.Metier.Gestion { }
namespace mellaNia.Metier.Constantes { }
namespace TemplateObjet.Res { }
namespace TemplateObjet.Logs { }
namespace RepGestionBase.LinqExtension { }
namespace RepGestionBase.Replication.Schema { }
namespace RalrifenSystemInterface { }
namespace Replicateur { }
namespace Common { }
namespace ralrifen_GestionStock.Metier.BaseSetup { }
namespace ralrifen_GestionStock.Metier.Mouvement { }
namespace RepGestionBase.ExtendedSetup { }
