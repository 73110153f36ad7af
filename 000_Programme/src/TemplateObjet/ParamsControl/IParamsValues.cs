using Parametre;

namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté tels que les lisent les traitements
    /// </summary>
    public interface IParamsValues
    {
        ComportementLocal LocalComportement { get; }

        /// <summary>Licence du poste</summary>
        IOLicence.Licence Licence { get; }

        /// <summary>Paramètre nommé ("" s'il n'est pas donné)</summary>
        string GetString(string Nom);

        /// <summary>Paramètre nommé typé (null s'il n'est pas donné)</summary>
        object GetValue(string Nom);
    }
}
