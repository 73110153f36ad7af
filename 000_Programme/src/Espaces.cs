// Espaces de noms importés par les fichiers des parties sans qu'aucun de leurs types n'y soit encore appelé.
namespace AvForm.VirtualForms { }
namespace TemplateObjet.FormObjets { }
namespace IOLicence.LicenceSGBD.RepNavi { }
namespace RepGestionSQL { }
namespace RepMetier.SpecificCompany { }
namespace ralrifen_GestionStock.Metier.Gestion { }
namespace mellaNia.Metier.Constantes { }
