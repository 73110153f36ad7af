using System;
using System.Collections.Generic;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Un modèle (table modele), ses déclinaisons (critmod), leurs articles par magasin et taille, et leurs codes
    /// </summary>
    public partial class MetierModele
    {
        /// <summary>
        /// Numéro de la ligne « aucun » des tables de référence
        /// </summary>
        public const long Aucun = 16384L;

        private TClassTable _Modele = new TClassTable("modele", "no_modele") { Nouveau = true };
        private readonly Dictionary<long, CritMod> _CritMods = new Dictionary<long, CritMod>();
        private readonly List<MetierGencod> _Gencods = new List<MetierGencod>();
        private long _CleTemporaire;
        private bool _NonModification;

        #region Chargement

        /// <summary>
        /// Le modèle seul (AvecCritMods : avec toutes ses déclinaisons)
        /// </summary>
        public static MetierModele LoadFromModeleOnly(ContexteMetier Contexte, long No_Modele, bool AvecCritMods, ProgressTraitment Source)
        {
            MetierModele modele = new MetierModele();
            modele._Modele = TClassTable.Lire(Contexte, "modele", "no_modele", No_Modele);
            if (modele._Modele == null)
                throw new InvalidOperationException(string.Format("Le modèle {0} n'existe pas", No_Modele));
            if (AvecCritMods)
                foreach (long no in Contexte.SqlList<long>("SELECT no_critmod FROM critmod WHERE no_modele = {0}", No_Modele))
                    modele._AjouteCritMod(TClassTable.Lire(Contexte, "critmod", "no_critmod", no));
            return modele;
        }

        /// <summary>
        /// Le modèle d'une déclinaison, avec cette seule déclinaison
        /// </summary>
        public static MetierModele LoadFromCritMod(ContexteMetier Contexte, long No_CritMod, ProgressTraitment Source)
        {
            TClassTable critmod = TClassTable.Lire(Contexte, "critmod", "no_critmod", No_CritMod);
            if (critmod == null)
                throw new InvalidOperationException(string.Format("La déclinaison {0} n'existe pas", No_CritMod));
            MetierModele modele = LoadFromModeleOnly(Contexte, Convert.ToInt64(critmod["no_modele"]), false, Source);
            modele._AjouteCritMod(critmod);
            return modele;
        }

        private void _AjouteCritMod(TClassTable Ligne)
        {
            _CritMods.Add(Ligne.No.Value, new CritMod(this, Ligne));
        }

        #endregion

        #region Déclinaisons, tailles et codes

        /// <summary>
        /// Ajoute une déclinaison nouvelle ; rend sa clé pour GetCritMod (son numéro est tiré à la sauvegarde)
        /// </summary>
        public long AddCritMod()
        {
            long cle = --_CleTemporaire;
            _CritMods.Add(cle, new CritMod(this, new TClassTable("critmod", "no_critmod") { Nouveau = true }));
            return cle;
        }

        public CritMod GetCritMod(long No_CritMod)
        {
            return _CritMods[No_CritMod];
        }

        /// <summary>
        /// La taille No_LibTaille de la grille du modèle
        /// </summary>
        public long GetTaille(long No_LibTaille)
        {
            return No_LibTaille;
        }

        /// <summary>
        /// Codes à rattacher aux articles du modèle, du type donné (ControleEan : clé EAN vérifiée pour les EAN ;
        /// DeplacerCode : un code déjà rattaché ailleurs est déplacé au lieu d'être refusé), écrits à la sauvegarde
        /// </summary>
        public MetierGencod AddGencod(ContexteMetier Contexte, bool ControleEan, bool DeplacerCode, TTypeDeCode TypeDeCode)
        {
            MetierGencod gencod = new MetierGencod(Contexte, ControleEan, DeplacerCode, TypeDeCode);
            _Gencods.Add(gencod);
            return gencod;
        }

        #endregion

        #region Champs du modèle

        public void SetModeleGrilleTaille(long? No) { _Modele["no_grille_taille"] = No; }
        public void SetModeleSous_Famille(long? No) { _Modele["no_sous_famille"] = No; }
        public void SetModeleCategorie(int Numero, long? No, string Libelle) { _Modele["no_categorie" + Numero] = No ?? Aucun; }
        public void SetModeleMarque(long? No) { _Modele["no_marque"] = No; }
        public void SetModeleLibelle(string Libelle) { _Modele["libelle"] = Libelle ?? ""; }
        public void SetModeleCode_Modele(string Code) { _Modele["code_modele"] = Code ?? ""; }
        public void SetModeleGroupeTaxe(long? No) { _Modele["no_groupe_taxe"] = No; }
        public void SetModeleEtiquette(long? No) { _Modele["no_etiquette"] = No; }
        public void SetModeleEcoTaxe(decimal EcoTaxe) { _Modele["ecotaxeht"] = EcoTaxe; }
        public void SetModeleCodeRef(int? CodeRef) { if (CodeRef.HasValue) _Modele["coderef"] = CodeRef; }
        public string GetModeleZonage() { return Convert.ToString(_Modele["zonage"]) ?? ""; }
        public void SetModeleZonage(string Zonage) { _Modele["zonage"] = Zonage ?? ""; }
        public void SetModeleCodeDouane(string Code) { _Modele["codedouane"] = Code ?? ""; }
        public void SetModelePays(long? No) { _Modele["no_pays"] = No; }
        public void SetModeleEncombrement(int Encombrement) { _Modele["encombrement"] = Encombrement; }
        public void SetModelePoids(int Poids, UnitePoid Unite) { _Modele["poids"] = Poids * (int)Unite; }
        public void SetModeleLongueur(int Longueur, UniteMettre Unite) { _Volume(0, Longueur * (int)Unite); }
        public void SetModeleLargeur(int Largeur, UniteMettre Unite) { _Volume(1, Largeur * (int)Unite); }
        public void SetModeleHauteur(int Hauteur, UniteMettre Unite) { _Volume(2, Hauteur * (int)Unite); }
        public void SetModelePropriete(byte Numero, string Valeur) { _Modele["propriete" + Numero] = Valeur; }
        public long? GetModeleNoModele() { return _Modele.No; }

        /// <summary>
        /// volume : longueur, largeur, hauteur en centimètres
        /// </summary>
        private void _Volume(int Index, int Valeur)
        {
            int[] volume = (int[])((_Modele["volume"] as int[])?.Clone() ?? new int[3]);
            volume[Index] = Valeur;
            _Modele["volume"] = volume;
        }

        /// <summary>
        /// Le modèle et ses déclinaisons existantes ne sont pas modifiés à la sauvegarde (articles et codes ajoutés)
        /// </summary>
        public void ForceNonModification()
        {
            _NonModification = true;
        }

        /// <summary>
        /// Le champ (numéro) de la ligne principale, pour lier une autre table au modèle sauvegardé
        /// </summary>
        public Field GetPrincipalMagicField(string Champ)
        {
            return _Modele[Champ] == null ? null : new Field(Champ, _Modele[Champ]);
        }

        #endregion

        /// <summary>
        /// Écrit le modèle, ses déclinaisons, leurs articles et les codes (dans la transaction du contexte s'il y en a une)
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Replication)
        {
            Instructions instructions = new Instructions();
            bool nouveau = _Modele.Nouveau;
            if (_Modele.No == null)
                _Modele["no_modele"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('modele', 'no_modele'))");
            _Ajoute(instructions, _Modele, nouveau);
            foreach (CritMod critmod in _CritMods.Values)
                critmod.Instructions(Contexte, instructions, _Modele.No.Value, _NonModification);
            foreach (MetierGencod gencod in _Gencods)
                gencod.Instructions(instructions);
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
        }

        private void _Ajoute(Instructions Instructions, TClassTable Ligne, bool Nouveau)
        {
            if (_NonModification && !Nouveau)
                Ligne.Instruction();
            else
            {
                Instruction i = Ligne.Instruction();
                if (i != null)
                    Instructions.Add(i);
            }
        }
    }
}
