using System;
using System.Collections.Generic;
using System.Linq;
using LoadResources;
using mellaNia.Common;
using ralrifen_GestionStock.Metier;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace mellaNia.Utilitaire
{
    public abstract partial class Extracteur
    {
        #region Correspondances des codes du fournisseur
        // Requêtes des correspondances ({0} : code du fournisseur, {1} : référencier) : le numéro local du code
        protected string _RSousFamille = "SELECT no_sous_famille FROM ref_sous_famille WHERE lower(code_sous_famille) = lower('{0}') AND no_param_referencier = {1} AND no_sous_famille IS NOT NULL LIMIT 1";
        protected string _RSousFamilleNormal = "SELECT no_classification FROM classification WHERE lower(t_coderef) = lower('{0}') LIMIT 1";
        protected string _RefSousFamille = "SELECT no_ref_sous_famille FROM ref_sous_famille WHERE lower(code_sous_famille) = lower('{0}') AND no_param_referencier = {1} LIMIT 1";
        protected string _RMarque = _Requete("marque");
        protected string _RCollection = _Requete("collection");
        protected string _RSaison = _Requete("saison");
        protected string _RMagasin = _Requete("magasin");
        protected string _RCat1 = _Requete("categorie1");
        protected string _RCat2 = _Requete("categorie2");
        protected string _RCat3 = _Requete("categorie3");
        protected string _RCat4 = _Requete("categorie4");
        // … et le libellé Polaris des niveaux et des tailles
        protected string _RNiv1 = _RequeteNiveau(1);
        protected string _RNiv2 = _RequeteNiveau(2);
        protected string _RNiv3 = _RequeteNiveau(3);
        protected string _RNiv4 = _RequeteNiveau(4);
        protected string _RTaille = "SELECT NULLIF(libtaille, '') FROM ref_taille WHERE lower(code_taille) = lower('{0}') AND no_param_referencier = {1} LIMIT 1";

        // Codes sans correspondance déjà signalés, et écrans de correspondance à ouvrir après la lecture du fichier
        protected Dictionary<string, string> _ErrNoSous_Famille = new Dictionary<string, string>(), _ErrNoMarque = new Dictionary<string, string>(),
            _ErrNoCollection = new Dictionary<string, string>(), _ErrNoSaison = new Dictionary<string, string>(), _ErrNoMagasin = new Dictionary<string, string>(),
            _ErrNoCategorie1 = new Dictionary<string, string>(), _ErrNoCategorie2 = new Dictionary<string, string>(), _ErrNoCategorie3 = new Dictionary<string, string>(),
            _ErrNoCategorie4 = new Dictionary<string, string>(), _ErrNiveau1 = new Dictionary<string, string>(), _ErrNiveau2 = new Dictionary<string, string>(),
            _ErrNiveau3 = new Dictionary<string, string>(), _ErrNiveau4 = new Dictionary<string, string>(), _ErrTaille = new Dictionary<string, string>();
        protected bool _OpenSous_Famille, _OpenMarque, _OpenCollection, _OpenSaison, _OpenMagasin, _OpenCategorie1, _OpenCategorie2, _OpenCategorie3,
            _OpenCategorie4, _OpenNiveau1, _OpenNiveau2, _OpenNiveau3, _OpenNiveau4, _OpenTaille;

        private static string _Requete(string Table)
        {
            return string.Format("SELECT no_{0} FROM ref_{0} WHERE lower(code_{0}) = lower('{{0}}') AND no_param_referencier = {{1}} AND no_{0} IS NOT NULL LIMIT 1", Table);
        }

        private static string _RequeteNiveau(int Numero)
        {
            return string.Format("SELECT COALESCE(NULLIF(r.libelle, ''), n.libelle) FROM ref_niveau{0} AS r LEFT JOIN niveau{0} AS n ON(n.no_niveau{0} = r.no_niveau{0}) " +
                "WHERE lower(r.code_niveau{0}) = lower('{{0}}') AND r.no_param_referencier = {{1}} AND (r.no_niveau{0} IS NOT NULL OR r.libelle <> '') LIMIT 1", Numero);
        }

        /// <summary>
        /// Numéro local du code du fournisseur par la requête Sql ; Libelle reçoit le code, Cle (si elle est donnée) le
        /// code à sa suite. Un code sans correspondance est signalé une fois, sa correspondance est créée vide (à remplir
        /// dans l'écran de Table que Ouvrir demande d'ouvrir) et son instruction gardée dans Instructions : null.
        /// </summary>
        protected long? _CalculNo(ContexteMetier Contexte, string Code, Dictionary<string, string> Erreurs, string Sql, ref bool Ouvrir, ref string Libelle,
            string Table, string Champ, string Message, ref string Cle, Dictionary<string, InstInsertToUpdateMagic> Instructions)
        {
            Code = (Code ?? "").Trim();
            Libelle = Code;
            if (Cle != null)
                Cle += "-" + Code.ToLower();
            object no = Contexte.SQLReader(string.Format(Sql, StringSQL.AddSlash(Code), _No_Param_Referencier));
            if (no != null)
                return Convert.ToInt64(no);
            _SansCorrespondance(Code, Erreurs, ref Ouvrir, Table, Champ, Message, Instructions);
            return null;
        }

        /// <summary>
        /// Libellé Polaris du code du fournisseur par la requête Sql (Libelle le reçoit aussi) ; sans correspondance : ""
        /// (signalé et créé comme pour _CalculNo)
        /// </summary>
        protected string _CalculLibelle(ContexteMetier Contexte, string Code, Dictionary<string, string> Erreurs, string Sql, ref bool Ouvrir, ref string Libelle,
            string Table, string Champ, string Message, ref string Cle, Dictionary<string, InstInsertToUpdateMagic> Instructions)
        {
            Code = (Code ?? "").Trim();
            Libelle = Convert.ToString(Contexte.SQLReader(string.Format(Sql, StringSQL.AddSlash(Code), _No_Param_Referencier))) ?? "";
            if (Libelle == "")
                _SansCorrespondance(Code, Erreurs, ref Ouvrir, Table, Champ, Message, Instructions);
            if (Cle != null)
                Cle += "-" + Libelle.ToLower();
            return Libelle;
        }

        private void _SansCorrespondance(string Code, Dictionary<string, string> Erreurs, ref bool Ouvrir, string Table, string Champ, string Message, Dictionary<string, InstInsertToUpdateMagic> Instructions)
        {
            if (Code == "" || Erreurs.ContainsKey(Code.ToLower()))
                return;
            Erreurs.Add(Code.ToLower(), Code);
            Ouvrir = true;
            _IExtracteur.Warning(string.Format(Message, Code));
            InstInsertToUpdateMagic instruction = new InstInsertToUpdateMagic(Table, new[] { Champ, "no_param_referencier" },
                new Field(Champ, Code), new Field("no_param_referencier", _No_Param_Referencier));
            _Instructions.Add(instruction);
            if (Instructions != null)
                Instructions[Code] = instruction;
        }

        /// <summary>
        /// Vrai pour un numéro donné (ni absent ni la ligne « aucun »)
        /// </summary>
        protected bool _AModifier(long? No)
        {
            return No.HasValue && No.Value != MetierModele.Aucun;
        }
        #endregion

        #region Champs de la ligne
        /// <summary>
        /// Gencod de la ligne (CalculCle : un code de 12 chiffres reçoit sa clé EAN)
        /// </summary>
        protected string Gencod(string Ligne, bool CalculCle)
        {
            InfoChamp champ = _InfoImportation[ChampDImportation.Gencod];
            string code = champ.Actif ? champ.Champ.Trim() : "";
            if (CalculCle && code.Length == 12 && code.All(char.IsDigit))
                code += MetierGencod.CleEan(code);
            return code;
        }

        /// <summary>
        /// Second code de la ligne (champ Ean)
        /// </summary>
        protected string GencodBis(string Ligne)
        {
            InfoChamp champ = _InfoImportation[ChampDImportation.Ean];
            return champ.Actif ? champ.Champ.Trim() : "";
        }

        /// <summary>
        /// Code de sous-famille de la ligne : ses champs de regroupement (critères 1 à 3, groupe) joints par « - » et
        /// coupés à Taille ; Nombre reçoit le nombre de ces champs lus
        /// </summary>
        protected string GroupeRFS(ref int Nombre, int Taille)
        {
            List<string> valeurs = new List<string>();
            Nombre = 0;
            foreach (ChampDImportation c in new[] { ChampDImportation.Critere1, ChampDImportation.Critere2, ChampDImportation.Critere3, ChampDImportation.Groupe3 })
            {
                InfoChamp champ = _InfoImportation[c];
                if (!champ.Actif)
                    continue;
                Nombre++;
                if (champ.Champ.Trim() != "")
                    valeurs.Add(champ.Champ.Trim());
            }
            string code = string.Join("-", valeurs);
            return Taille > 0 && code.Length > Taille ? code.Substring(0, Taille) : code;
        }

        /// <summary>
        /// Numéro du magasin de ce code Polaris (signalé et null s'il n'existe pas)
        /// </summary>
        protected long? NoMagasin(ContexteMetier Contexte, string Code)
        {
            object no = Contexte.SQLReader(string.Format("SELECT no_magasin FROM magasin WHERE code_magasin::text = '{0}' LIMIT 1", StringSQL.AddSlash((Code ?? "").Trim())));
            if (no == null)
                MessageErr(LoadPack.StringFormat("Le magasin ({0}) n'existe pas", Code));
            return no == null ? (long?)null : Convert.ToInt64(no);
        }

        /// <summary>
        /// _CalculNo dans le contexte du traitement : le numéro en texte, "" sans correspondance
        /// </summary>
        protected string _CalculNo(ProgressTraitment Source, string Code, Dictionary<string, string> Erreurs, string Sql, ref bool Ouvrir, ref string Libelle,
            string Table, string Champ, string Message, ref string Cle, Dictionary<string, InstInsertToUpdateMagic> Instructions = null)
        {
            return Convert.ToString(_CalculNo(_IExtracteur.CreateContexteMetier(Source), Code, Erreurs, Sql, ref Ouvrir, ref Libelle, Table, Champ, Message, ref Cle, Instructions));
        }

        /// <summary>
        /// NoMagasin dans le contexte du traitement : le numéro en texte, "" s'il n'existe pas
        /// </summary>
        protected string NoMagasin(ProgressTraitment Source, string Code)
        {
            return Convert.ToString(NoMagasin(_IExtracteur.CreateContexteMetier(Source), Code));
        }

        /// <summary>
        /// Vrai pour un numéro en texte donné (ni vide, ni "%nil%", ni la ligne « aucun »)
        /// </summary>
        protected bool _AModifier(string No)
        {
            long no;
            return long.TryParse(No, out no) && _AModifier(no);
        }
        #endregion

        #region Prix et monnaies
        protected MetierMonnaiesParites _MetierMonnaiesParites
        {
            get
            {
                if (_MonnaiesParites == null)
                    _MonnaiesParites = MetierMonnaiesParites.LoadFromMonnaies(_IExtracteur.CreateContexteMetier(), Convert.ToInt64(_No_Monnaies));
                return _MonnaiesParites;
            }
        }
        private MetierMonnaiesParites _MonnaiesParites;

        /// <summary>
        /// Monnaie du magasin
        /// </summary>
        protected MetierMonnaiesParites RetourMonnaiesMagasin(ContexteMetier Contexte, long No_Magasin)
        {
            object no = Contexte.SQLReader(string.Format("SELECT no_monnaies FROM magasin WHERE no_magasin = {0}", No_Magasin));
            return no == null ? new MetierMonnaiesParites() : MetierMonnaiesParites.LoadFromMonnaies(Contexte, Convert.ToInt64(no));
        }

        /// <summary>
        /// Arrondi des prix de vente du profil (option PrixHT_PrixVTTC)
        /// </summary>
        protected Arrondi GetArrondi()
        {
            return _InfoImportation[OptionImportion.PrixHT_PrixVTTC].Donnee as Arrondi ?? OptionImp.DefDefautArrondi();
        }

        protected decimal GetPV(decimal Pv, Arrondi Arrondi)
        {
            return Arrondi.Round(Pv);
        }
        #endregion
    }
}
