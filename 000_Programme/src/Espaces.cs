// Espaces de noms importés par les fichiers des parties sans qu'aucun de leurs types n'y soit encore appelé.
namespace AvForm.VirtualForms { }
namespace TemplateObjet.FormObjets { }
namespace IOLicence.LicenceSGBD.RepNavi { }
namespace RepMetier.SpecificCompany { }
namespace ralrifen_GestionStock.Metier.Gestion { }
namespace mellaNia.Metier.Constantes { }
namespace Listes.ExtensionMethode { }
namespace Listes.Geolocalisation.Utilitaires.RechGeoloc { }
namespace Listes.NSListeGeoloc { }
namespace Templates.ExtensionMethode { }
