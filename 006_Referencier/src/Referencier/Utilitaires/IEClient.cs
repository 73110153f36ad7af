using System;
using logger;
using TemplateObjet;
using RepClient;
using TemplateObjet.API;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Triggers;
using System.Data.Common;
using DesignProgress;
using RepGestionBase.Replication;
using RepGestionBase.Import;
using NetworkLayer.Comm;
using LienSGBDM;
using mellaNia.Utilitaire;
using LienSGBDM.Replicateur;

namespace Referencier.Utilitaires
{
    /// <summary>
    /// Interface d'extraction client
    /// </summary>
    public class IEClient : IExtracteur
    {
        /// <summary>
        /// Constructeur par défaut de l'interface d'extraction client
        /// </summary>
        /// <param name="SqlConnection">Connexion sql</param>
        public IEClient(Traitment CronTraitment, DbConnection SqlConnection, string nom)
            : base(CronTraitment, SqlConnection)
        {
            // NomImportation is set after the base constructor has stored the treatment and
            // connection.
            NomImportation = nom;
        }

        /// <summary>
        /// Envoi une commande au replicateur
        /// </summary>
        /// <param name="Source">Propriétaire de l'accès au réplicateur</param>
        /// <param name="Instructions">Ensemble d'Instrucitons</param>
        /// <returns>Résultat de l'envoi</returns>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions)
        {
            // The overloads without a priority always send at RepPriorities.Normal.
            return SendToReplicateur(Source, Instructions, RepPriorities.Normal);
        }

        /// <summary>
        /// Envoi une commande au replicateur avec un requête de priorité spéciale
        /// </summary>
        /// <param name="Source">Propriétaire de l'accès au réplicateur</param>
        /// <param name="Instructions">Ensemble d'Instrucitons</param>
        /// <param name="RepPriorities">Priorité de la requête</param>
        /// <returns>Résultat de l'envoi</returns>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions, RepPriorities RepPriorities)
        {
            RepMessage Msg = SGBDM.SendToReplicateur(Source, RepPriorities, Instructions);
            // NoExecuted is the only answer accepted. Any other code throws UEG_Exception with
            // StrErr as text; on success StrErr holds the serialized NoReturns that is returned.
            if (Msg.AnswerCode != RepErrors.NoExecuted) throw new UEG_Exception(16777327, Msg.StrErr);
            return SerializableXml<NoReturns>.LoadFromXML(Msg.StrErr);
        }

        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction)
        {
            return SendToReplicateur(Source, Instruction, RepPriorities.Normal);
        }
        
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction, RepPriorities RepPriorities)
        {
            RepMessage Msg = SGBDM.SendToReplicateur(Source, RepPriorities, Instruction);
            // Same rule as the Instructions overload: anything but NoExecuted throws, otherwise
            // StrErr is read back as NoReturns XML.
            if (Msg.AnswerCode != RepErrors.NoExecuted) throw new UEG_Exception(16777327, Msg.StrErr);
            return SerializableXml<NoReturns>.LoadFromXML(Msg.StrErr);
        }

        /// <summary>
        /// Indique si l'interface est une interface graphique
        /// </summary>
        public override bool Graphique
        {
            // Always true: this extractor runs in the graphical front end.
            get { return true; }
        }

        /// <summary>
        /// Liste des informations sur les tables de la base de donnée
        /// </summary>
        public override InfoTables InfoTables
        {
            get { return SGBDM.ListeConnexions.BaseSchema; }
        }

        /// <summary>
        /// Identificateur unique du poste
        /// </summary>
        public override int ID
        {
            // The station identifier is the NUR of the replicator's current service, not a value
            // stored here.
            get { return SGBDM.Replicateur.CurrentService.NUR; }
        }

        /// <summary>
        /// Numéro de profil de l'utilisateur
        /// </summary>
        public override string No_Profil
        {
            get { return SGBDM.Replicateur.CurrentUser.No_Profil; }
        }

        /// <summary>
        /// Création du contexte métier
        /// </summary>
        /// <returns>Un nouveau contexte client</returns>
        public override ContexteMetier CreateContexteMetier()
        {
            // Without an argument, the context is built on the treatment given to the base
            // constructor.
            return new ContexteFrontEnd(_CronTraitment);
        }

        public override ContexteMetier CreateContexteMetier(ProgressTraitment CronTraitment)
        {
            return new ContexteFrontEnd(CronTraitment);
        }
        
        public override string TmpPath
        {
            // Temporary files go to the host program's temp folder.
            get { return global::Programme.Programme.DossierTemp; }
        }
    }
}
