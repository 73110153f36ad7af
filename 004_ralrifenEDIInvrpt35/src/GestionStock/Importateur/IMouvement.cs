using System;
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Base des importations de mouvements (commandes, réceptions, transferts, ventes…) : chaque ligne désigne un article
    /// par son gencod (champ Ean) dans un magasin (champ Magasin du fichier ou magasin choisi), avec sa quantité et ses prix
    /// </summary>
    public abstract class IMouvement : Extracteur
    {
        protected ContexteMetier _Contexte;
        protected MetierStock _Stock;
        protected long? _No_Fournisseur;

        protected IMouvement(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
        }

        public abstract string TitreTraitement { get; }

        /// <summary>
        /// Monnaie imposée par la fenêtre (null sans monnaie forcée)
        /// </summary>
        protected long? No_Monnaies { get { return _ForcerMonnaies ? Numero(_No_Monnaies) : null; } }

        /// <summary>
        /// _Stock is built on _Contexte, so it must come after it.
        /// </summary>
        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();
            IExtracteur.Message(TitreTraitement);
            _Contexte = new ContexteMetier(_IExtracteur.SqlConnection, Source);
            _Stock = new MetierStock(_Contexte);
            // The referencier number is compared as text and inserted as given. No row or a
            // non-numeric value leaves _No_Fournisseur null.
            _No_Fournisseur = Numero(_IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_fournisseur FROM param_referencier WHERE no_param_referencier::text = '{0}'", _No_Param_Referencier)));
        }

        #region Lecture des champs
        /// <summary>
        /// Null, empty or non-numeric text gives null rather than an exception.
        /// </summary>
        protected static long? Numero(string No)
        {
            long n;
            return long.TryParse(No, out n) ? n : (long?)null;
        }

        /// <summary>
        /// Valeur du champ actif et rempli ; sinon exception (champ obligatoire)
        /// </summary>
        protected string Obligatoire(ChampDImportation Champ, string Libelle)
        {
            InfoChamp ic = _InfoImportation[Champ];
            if (!ic.Actif || ic.Champ == "")
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate(Libelle));
            return ic.Champ;
        }

        /// <summary>
        /// Valeur numérique du champ ; Defaut s'il n'est pas actif ou vide
        /// </summary>
        protected decimal Numerique(ChampDImportation Champ, decimal Defaut)
        {
            InfoChamp ic = _InfoImportation[Champ];
            if (!ic.Actif || ic.Champ == "")
                return Defaut;
            // Only a FormatException becomes a UEG_Exception naming the value and the field; other
            // failures pass through.
            try
            {
                return ic.ChampNumeric;
            }
            catch (FormatException)
            {
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("valeur \"{0}\" non numérique ({1})", ic.Champ, Champ));
            }
        }

        /// <summary>
        /// Quantité de la ligne (champ Qte obligatoire)
        /// </summary>
        protected int Quantite()
        {
            // Checked first so a missing quantity fails instead of falling back to 0. The cast
            // truncates toward zero (2.7 gives 2, -2.7 gives -2) and throws OverflowException
            // outside the int range.
            Obligatoire(ChampDImportation.Qte, "Quantité");
            return (int)Numerique(ChampDImportation.Qte, 0);
        }

        /// <summary>
        /// Prix d'achat de la ligne : le prix remisé du fichier tel quel, sinon son prix d'achat multiplié par le coefficient
        /// </summary>
        protected decimal PrixAchat(decimal Coef)
        {
            // The discounted price is used as is, without rounding.
            if (_InfoImportation[ChampDImportation.PrixAchat_HT_Remise].Actif && _InfoImportation[ChampDImportation.PrixAchat_HT_Remise].Champ != "")
                return Numerique(ChampDImportation.PrixAchat_HT_Remise, 0);
            // Rounded to 2 decimals, halves to even: PA 12.345 with Coef 1.5 gives 18.5175, then
            // 18.52; 10.125 would give 10.12. A missing PA gives 0.
            return Math.Round(Numerique(ChampDImportation.PA, 0) * Coef, 2);
        }

        /// <summary>
        /// Date du champ au format de l'option Type Date ; Defaut s'il n'est pas actif ou vide
        /// </summary>
        protected DateTime? DateChamp(ChampDImportation Champ, DateTime? Defaut)
        {
            InfoChamp ic = _InfoImportation[Champ];
            if (!ic.Actif || ic.Champ == "")
                return Defaut;
            try
            {
                return DeFormatDate(ic.Champ, OptionImportion.TypeDate);
            }
            catch (FormatException)
            {
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("date \"{0}\" illisible ({1})", ic.Champ, Champ));
            }
        }

        /// <summary>
        /// Magasin d'un code du fichier : sa correspondance pour le référencier (ref_magasin), sinon le code du magasin
        /// </summary>
        protected long MagasinDuCode(ProgressTraitment Source, string Code)
        {
            // The ref_magasin match ignores case and is limited to this referencier. The magasin
            // match compares the code as text. LIMIT 1 keeps a single row when both match.
            long? no = Numero(_IExtracteur.DonneeMoiLeNoDe(Source, string.Format(
                "SELECT no_magasin FROM ref_magasin WHERE lower(code_magasin) = lower({0}) AND no_param_referencier::text = '{1}' AND no_magasin IS NOT NULL " +
                "UNION ALL SELECT no_magasin FROM magasin WHERE code_magasin::text = {0} LIMIT 1", StringSQL.Litteral(Code), _No_Param_Referencier)));
            if (!no.HasValue)
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("magasin \"{0}\" inconnu", Code));
            return no.Value;
        }

        /// <summary>
        /// Magasin de la ligne : le champ Champ du fichier s'il est actif, sinon le magasin choisi ; aucun : exception
        /// </summary>
        protected long Magasin(ProgressTraitment Source, ChampDImportation Champ, string No_Magasin)
        {
            // When the field is active, No_Magasin is never used, even if the file value is empty:
            // Obligatoire throws then.
            if (_InfoImportation[Champ].Actif)
                return MagasinDuCode(Source, Obligatoire(Champ, "Magasin"));
            long? no = Numero(No_Magasin);
            if (!no.HasValue)
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Magasin"));
            return no.Value;
        }

        /// <summary>
        /// Article du magasin désigné par le gencod de la ligne (champ Ean) ; gencod inconnu : exception
        /// </summary>
        protected long Article(long No_Magasin)
        {
            long no_critmod;
            return Article(No_Magasin, out no_critmod);
        }

        /// <summary>
        /// Article du magasin désigné par le gencod de la ligne, et sa déclinaison
        /// </summary>
        protected long Article(long No_Magasin, out long No_CritMod)
        {
            long[] code = Code();
            // code[0] is the declination; the whole array goes to No_Article.
            No_CritMod = code[0];
            return _Stock.No_Article(code, No_Magasin);
        }

        /// <summary>
        /// Déclinaison et taille (no_critmod, no_libtaille) du gencod de la ligne (champ Ean) ; gencod inconnu : exception
        /// </summary>
        protected long[] Code()
        {
            string ean = Obligatoire(ChampDImportation.Ean, "Ean");
            long[] code = _Stock.RetourCode(ean);
            if (code == null)
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("gencod \"{0}\" inconnu", ean));
            return code;
        }
        #endregion

        /// <summary>
        /// Envoie les instructions du document, les articles créés et les stocks, et marque le fichier comme importé
        /// </summary>
        protected void Envoyer(ProgressTraitment Source, Instructions Document)
        {
            Instructions instructions = new Instructions();
            // Stock instructions go first, then the document, and the file mark last, after the
            // data it records.
            _Stock.Instructions(instructions);
            instructions.AddRange(Document);
            instructions.Add(AddControlFile());
            _IExtracteur.SendToReplicateur(Source, instructions);
        }

        /// <summary>
        /// Écrit chaque document (ses instructions, son message au journal), puis envoie le tout suivi de Suite
        /// </summary>
        protected void Enregistrer<T>(ProgressTraitment Source, ICollection<T> Documents, Action<T, Instructions> Ecrire, Func<T, string> Message, Instructions Suite)
        {
            // Replaces the steps with a single write step sized to Documents.Count; CurrentNbMade
            // advances once per document.
            EtapeEcriture(Source, Documents.Count);
            Instructions instructions = new Instructions();
            foreach (T document in Documents)
            {
                Ecrire(document, instructions);
                IExtracteur.Message(Message(document));
                Source.Stats.CurrentNbMade++;
            }
            // Suite goes after all documents, and null adds nothing. An empty collection still
            // sends the stock instructions and the file mark.
            if (Suite != null)
                instructions.AddRange(Suite);
            Envoyer(Source, instructions);
        }

        /// <summary>
        /// Étape d'écriture dans la base
        /// </summary>
        protected void EtapeEcriture(ProgressTraitment Source, int Nombre)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Ecriture dans la base"), true));
            Source.Stats.ChangeToStep(0, Nombre);
            Source.Stats.Invalidate();
        }
    }
}
