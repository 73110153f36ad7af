using System;
using LienSGBDM;
using piu_Systeme.Utilitaire;
using RepMetier;

namespace piu_GestionStock.Metier.Client
{
    /// <summary>
    /// Un mailing et les clients qu'il vise : sauvegarde, texte des SMS, envoi par la plateforme SMS, contrôle des bons
    /// </summary>
    public interface IMetierFiltreMailing
    {
        /// <summary>
        /// Vrai si le mailing peut être envoyé (plateforme SMS paramétrée)
        /// </summary>
        bool SupportEnvoie { get; }

        SendSMS SendSMS { get; }

        MetierMailing GetMailingParams();

        void Sauvegarde(ContexteFrontEnd Contexte);

        /// <summary>
        /// Relit le texte des SMS enregistré
        /// </summary>
        void InitSMS(ContexteFrontEnd Contexte);

        /// <summary>
        /// Crée le travail d'envoi du message à chaque client visé (balises remplacées)
        /// </summary>
        SendSMS.Travail SetEnvoiPublicPostage(ContexteFrontEnd Contexte, string Contenu);

        /// <summary>
        /// Contrôle les bons : chaque erreur est signalée (3 : monnaie, 4 : montant) ; faux si l'une reste sans ForceValidation
        /// </summary>
        bool CheckData(ContexteFrontEnd Contexte, EventHandler<CMetier.CheckDataEventArgs> Erreur);
    }
}
