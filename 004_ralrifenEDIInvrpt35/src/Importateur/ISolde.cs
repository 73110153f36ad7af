/*
 * Imports sale (solde) or promotion prices per store and article and writes them as sale plans
 * through MetierSolde. Init creates _DicLignes, which must exist before Import runs. For each
 * line, Import resolves the store list and queries articles either through the RModele model
 * condition or by barcode. Each returned article gets a structureTaille inside a LigneSolde,
 * grouped by store, critmod, flags and promo code. Dates, flags and the code come from the line
 * when their field is active, and otherwise from the constructor. Enregistrement folds the groups
 * into one header per flag-and-code combination, assigns stores and article prices, saves, and
 * replicates once at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using RepGestionBase;
using LoadResources;
using RepGestionSQL;
using System.Data.SqlClient;
using RepCommon;
using System.IO;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;
using RepGestionBase.Replication;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepMetier;
using ralrifen_GestionStock.Metier;
using ralrifen_GestionStock.Metier.BaseSetup;
using ralrifen_GestionStock.Metier.Mouvement;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;

namespace mellaNia.Importateur
{
    public class ISolde : global::mellaNia.Utilitaire.Extracteur
    {
        /// <summary>
        /// Prices of one article. PVS may later be converted to the store currency, while PVSfile
        /// keeps the scaled file value; P and Pfile are the file value divided by 100.
        /// </summary>
        private class structureTaille
        {
            public decimal PVS;
            public decimal PVSfile;
            public decimal P;
            public decimal Pfile;
            public string No_Article = "";
            public string No_LibTaille = "";
            public string Gencod = "";
        }

        /// <summary>
        /// One group of articles sharing store, critmod, Promo, TypeInternet, TypeMagasin and
        /// Code_Promo. Tailles maps an article number to its prices, so an article is priced once
        /// per group.
        /// </summary>
        private class LigneSolde
        {
            public bool Promo = false;
            public bool TypeInternet = false;
            public string No_CritMod = "";
            public string No_Magasin = "";
            public System.DateTime DateDebut = DateTime.Now;
            public System.DateTime DateFin = System.DateTime.Now;
            public bool TypeMagasin = true;
            public string Code_Promo = "";
            public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();

            /// <summary>
            /// Store code text that Enregistrement reads when No_Magasin must be resolved again;
            /// CopieLigne carries it over.
            /// </summary>
            public string Magasin = "";
        }

        /// <summary>
        /// Created by Init, keyed by the cle string built in Import, and read by Enregistrement.
        /// </summary>
        private Dictionary<string, LigneSolde> _DicLignes;
        private DateTime _DateDebut;
        private DateTime _DateFin;
        /// <summary>
        /// Store numbers to process for each line. It comes from the constructor, but is replaced
        /// by a one-store list on every line when the Magasin field is active.
        /// </summary>
        private List<string> _ListMagasin;
        private RModele _RModele;

        private string _No_Marque = "";

        public bool _Promo;
        public bool _TypeMagasin = true;
        public bool _TypeInternet;
        public string _Code_Promo = "";
        /// <summary>
        /// Dates, flags and promo code given here are the defaults used when the matching column is
        /// inactive; ForcerMonnaies and No_Monnaies are passed to the base class.
        /// </summary>
        public ISolde(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Marque, List<string> ListMagasin, System.DateTime DateDebut, System.DateTime DateFin, bool ForcerMonnaies, string No_Monnaies, bool Promo, bool TypeMagasin, bool TypeInternet, string Code_Promo)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", ForcerMonnaies, No_Monnaies)
        {
            _ListMagasin = ListMagasin;
            _No_Marque = No_Marque;
            _DateDebut = DateDebut;
            _DateFin = DateFin;
            _RModele = new RModele(this, No_Marque);
            _Promo = Promo;
            _TypeInternet = TypeInternet;
            _TypeMagasin = TypeMagasin;
            _Code_Promo = Code_Promo;
        }


        public override TImp TypeImport
        {
            get { return TImp.Solde; }
        }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {            
            IExtracteur.CreateContexteMetier(Source);
            string cle = "";
            // Barcode of the line; in model-search mode RetourWhere can change it through its ref
            // parameter.
            string gencod = Gencod(Ligne, true);

            InfoTable Table_magasin = _IExtracteur.InfoTables.ReturnObject("ref_magasin");
            InfoTable Table_collection = _IExtracteur.InfoTables.ReturnObject("ref_collection");

            global::RepCommon.DescriptionChamp ChampA = Table_magasin.Champs.ReturnObject("code_magasin");
            global::RepCommon.DescriptionChamp ChampB = Table_collection.Champs.ReturnObject("code_collection");
            InfoChamp infoMagasin = this._InfoImportation[ChampDImportation.Magasin];
            if(infoMagasin.Actif)
            {
                this._ListMagasin = new List<string>();
                string NoMagasin = "";                
                string Code = infoMagasin.Champ;            
                // The store is resolved in one of two ways: without MagasinPolaris the code goes
                // through _CalculNo, and with it NoMagasin looks the code up directly.
                if (this._InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
                {                    
                    NoMagasin = _CalculNo(Source, ALaBonneTaille(infoMagasin.Champ, ChampA), this._ErrNoMagasin, this._RMagasin, ref this._OpenMagasin, ref Code, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref cle, null);                    
                    // An unresolved store ("" or "%nil%") ends this line. Pending _Instructions
                    // are first sent to the replicator and cleared, and the store list stays empty
                    // until the next line.
                    if (NoMagasin == "" || NoMagasin == "%nil%")
                    {
                        _IExtracteur.SendToReplicateur(Source, _Instructions);
                        _Instructions.Clear();
                        return;
                    }
                    this._ListMagasin.Add(NoMagasin);
                }
                else
                {
                    NoMagasin = this.NoMagasin(Source, ALaBonneTaille(infoMagasin.Champ, ChampA));
                    // Here an unknown store skips the line without any message from this method.
                    if (NoMagasin == "")
                    {
                        return;
                    }
                    this._ListMagasin.Add(NoMagasin);
                }
            }

            
            // Each store gets its own query and its own LigneSolde, so one line can feed several
            // groups.
            foreach (string _No_Magasin in _ListMagasin)
            {
                LigneSolde NewLigneSolde = new LigneSolde();
                NewLigneSolde.No_Magasin = _No_Magasin;

                string SqlCde = "";

                // In model search, the query selects the store's articles matching the RModele
                // condition. Otherwise the barcode is matched in the code table and article is
                // left-joined for this store, so a code with no article there still returns a row
                // with a null no_article.
                if (_InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
                {                    
                    SqlCde = String.Format("SELECT a.no_critmod, a.no_libtaille, a.no_article, cm.pm " +
                        "FROM article AS a " +
                        "LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) " +
                        "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
                        "LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) " +
                        "LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1) " +
                        "LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) " +
                        "LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) " +
                        "LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) " +
                        "WHERE a.no_magasin = '{0}' AND {1}", NewLigneSolde.No_Magasin, _RModele.RetourWhere(Source, Cpt, Ligne, ref gencod, false));
                }
                else
                {
                    SqlCde = String.Format("SELECT cc.no_critmod, cc.no_libtaille, a.no_article, cm.pm " +
                        "FROM code AS c " +
                        "LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) " +
                        "LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = '{0}') " +
                        "LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) " +
                        "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
                        "WHERE c.code = '{1}' AND {2}", NewLigneSolde.No_Magasin, gencod.Replace("'", "''"), RepCommon.ConditionCode.RetourWhereArticle("c"));
                }

                InfoChamp DebutDate = this._InfoImportation[ChampDImportation.DateDebutSolde];

                // A malformed date is reported, but the line goes on with the LigneSolde default,
                // which is the current time, not the constructor date.
                if (DebutDate.Actif)
                {
                    try
                    {
                        NewLigneSolde.DateDebut = this.DeFormatDate(DebutDate.Champ, OptionImportion.TypeDate);
                    }
                    catch
                    {
                        this.MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", DebutDate.Champ));
                    }
                }
                else
                {
                    NewLigneSolde.DateDebut = this._DateDebut;
                }

                InfoChamp FinDate = this._InfoImportation[ChampDImportation.DateFinSolde];
                if (FinDate.Actif)
                {
                    try
                    {
                        NewLigneSolde.DateFin = this.DeFormatDate(FinDate.Champ, OptionImportion.TypeDate);
                    }
                    catch
                    {
                        this.MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", FinDate.Champ));
                    }
                }
                else
                {
                    NewLigneSolde.DateFin = this._DateFin;
                }

                // The boolean fields follow the same rule: on a read failure the LigneSolde
                // default stays (Promo false, TypeMagasin true, TypeInternet false).
                InfoChamp Promo = this._InfoImportation[ChampDImportation.Promo];
                if (Promo.Actif)
                {
                    try
                    {
                        NewLigneSolde.Promo = Promo.ChampBool;
                    }
                    catch
                    {
                        this.MessageErr(LoadPack.StringFormat("Erreur de format de boolean ({0})", Promo.Champ));
                    }
                }
                else
                {
                    NewLigneSolde.Promo = this._Promo;
                }

                InfoChamp TypeMagasin = this._InfoImportation[ChampDImportation.SoldeEnMagasin];
                if (TypeMagasin.Actif)
                {
                    try
                    {
                        NewLigneSolde.TypeMagasin = TypeMagasin.ChampBool;
                    }
                    catch
                    {
                        this.MessageErr(LoadPack.StringFormat("Erreur de format de boolean ({0})", TypeMagasin.Champ));
                    }
                }
                else
                {
                    NewLigneSolde.TypeMagasin = this._TypeMagasin;
                }

                InfoChamp TypeInternet = this._InfoImportation[ChampDImportation.SoldeInternet];
                if (TypeInternet.Actif)
                {
                    try
                    {
                        NewLigneSolde.TypeInternet = TypeInternet.ChampBool;
                    }
                    catch
                    {
                        this.MessageErr(LoadPack.StringFormat("Erreur de format de boolean ({0})", TypeInternet.Champ));
                    }
                }
                else
                {
                    NewLigneSolde.TypeInternet = this._TypeInternet;
                }

                InfoChamp Code_Promo = this._InfoImportation[ChampDImportation.CodePromo];
                if (Code_Promo.Actif)
                {
                    NewLigneSolde.Code_Promo = Code_Promo.Champ;
                }
                else
                {
                    NewLigneSolde.Code_Promo = this._Code_Promo;
                }  

                // Rows are processed in the DatasTraitment handler while Execute runs.
                SQLDirectReader rSQLMouvement = new SQLDirectReader(_IExtracteur.SqlConnection, SqlCde);
                rSQLMouvement.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {                     
                    // Reset before reading, so a non-null ContextReturnData after Execute means at
                    // least one row was read.
                    Reader.ContextReturnData = null;
                    while (SqlDataResult.DataReader.Read())
                    {                     
                        Reader.CancelCheck();
                        
                        string _No_CritMod = SqlDataResult.DataReader.GetString(0);
                        string _No_LibTaille = SqlDataResult.DataReader.GetString(1);
                        bool PM = SqlDataResult.DataReader.GetBoolean(3);

                        string _No_Article = "";
                        if (!SqlDataResult.DataReader.IsDBNull(2)) 
                        {
                            _No_Article = SqlDataResult.DataReader.GetString(2);
                        }

                        NewLigneSolde.No_CritMod = _No_CritMod;
                        // Grouping key, and dates are not part of it, so lines that differ only by
                        // dates share the group made by the first one. Example: store 12, critmod
                        // 345, promo off, internet off, store sale on, code P1 gives
                        // '12-345-False-False-True-P1.
                        cle = String.Format("'{0}-{1}-{2}-{3}-{4}-{5}", NewLigneSolde.No_Magasin, NewLigneSolde.No_CritMod, NewLigneSolde.Promo, NewLigneSolde.TypeInternet, NewLigneSolde.TypeMagasin, NewLigneSolde.Code_Promo);

                        LigneSolde LigneCritMod;
                        if (!_DicLignes.ContainsKey(cle))
                        {
                            // A copy is stored because NewLigneSolde is reused and its No_CritMod
                            // is overwritten for each row; the copy starts with an empty Tailles.
                            LigneCritMod = CopieLigne(NewLigneSolde);
                            _DicLignes.Add(cle, LigneCritMod);
                        }
                        else
                        {
                            LigneCritMod = _DicLignes[cle];
                        }

                        // The reader itself is passed as the progress source.
                        AddTaille(Reader, LigneCritMod, gencod, _No_Article, _No_LibTaille);

                        Reader.ContextReturnData = new object[] { _No_CritMod, _No_LibTaille, _No_Article };
                    }
                });
                rSQLMouvement.Execute(Source);

                // No row at all means the code or model is unknown. The message shows gencod up to
                // its first hyphen, and the remaining stores of this line are skipped.
                if (rSQLMouvement.ContextReturnData == null)
                {
                    MessageErr(LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", gencod.Split('-')[0]));
                    return;
                }
            }            
        }

        /// <summary>
        /// Copies every scalar field but not Tailles, which stays a new empty dictionary in the
        /// copy.
        /// </summary>
        private static LigneSolde CopieLigne(LigneSolde Modele)
        {
            LigneSolde Copie = new LigneSolde();
            Copie.Promo = Modele.Promo;
            Copie.TypeInternet = Modele.TypeInternet;
            Copie.No_CritMod = Modele.No_CritMod;
            Copie.No_Magasin = Modele.No_Magasin;
            Copie.DateDebut = Modele.DateDebut;
            Copie.DateFin = Modele.DateFin;
            Copie.TypeMagasin = Modele.TypeMagasin;
            Copie.Code_Promo = Modele.Code_Promo;
            Copie.Magasin = Modele.Magasin;
            return Copie;
        }

        /// <summary>
        /// Adds one article's prices to a group, once per article number. An empty No_Article (code
        /// known but no article in that store) adds nothing. PVS wins over P when both are active;
        /// with neither active the article is reported and left out. Example: P of 2000 gives 20.
        /// </summary>
        private void AddTaille(ProgressTraitment Source, LigneSolde lignesolde, string gencod, string No_Article, string No_LibTaille)
        {
            ContexteMetier context = IExtracteur.CreateContexteMetier(Source);
            if (No_Article == "")
            {
                return;
            }

            if (!lignesolde.Tailles.ContainsKey(No_Article))
            {
                structureTaille tmpTaille = new structureTaille();
                tmpTaille.No_Article = No_Article;
                tmpTaille.No_LibTaille = No_LibTaille;
                InfoChamp PVS = this._InfoImportation[ChampDImportation.PVS];
                InfoChamp P = this._InfoImportation[ChampDImportation.P];
                if (PVS.Actif)
                {
                    tmpTaille.PVS = PVS.ChampNumeric;
                    tmpTaille.PVSfile = PVS.ChampNumeric;
                }
                else if (P.Actif)
                {
                    tmpTaille.P = P.ChampNumeric / 100;
                    tmpTaille.Pfile = P.ChampNumeric / 100;
                }
                else
                {
                    MessageErr(LoadPack.StringFormat("Il n'a pas de prix de vente soldé dans le magasin {0} pour le gencod({1})", lignesolde.No_Magasin, gencod));
                    return;
                }

                // TypeDePrix scales only PVS, since P was already divided above. Example: PVS of
                // 1999 becomes 19.99.
                if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True && PVS.Actif)
                {
                    tmpTaille.PVS = (tmpTaille.PVS / 100);
                    tmpTaille.PVSfile = (tmpTaille.PVSfile / 100);
                }

                // With ForcerMonnaies, PVS is converted through the store's MetierMonnaiesParites
                // and _MetierMonnaiesParites and rounded to the configured decimals, while PVSfile
                // is left as read.
                if (_ForcerMonnaies)
                {
                    MetierMonnaiesParites tmpCurency = RetourMonnaiesMagasin(context, Convert.ToInt64(lignesolde.No_Magasin));
                    if (PVS.Actif)
                    {
                        TypeParametre.Arrondi context_Arrondi = GetArrondi();
                        tmpTaille.PVS = context_Arrondi.Round(tmpCurency.ToConvert(tmpTaille.PVS, _MetierMonnaiesParites, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
                    }
                }

                lignesolde.Tailles.Add(No_Article, tmpTaille); 
            }
            else
            {
                // A repeat of the same article within a group keeps the first price; it is
                // reported only when CrontroleTaille is false.
                if (this._InfoImportation[OptionImportion.CrontroleTaille].TBool == TBool.False)
                {
                    MessageErr(LoadPack.StringFormat("Seconde entrée pour le gencod ({0})", gencod));
                }
            }
        }

        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des plans de solde ou de promotion"), LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();
            IExtracteur.Message(LoadPack.Translate("Traitement des plans de solde ou de promotion"));
            // A fresh dictionary for each run, so groups from an earlier import do not carry over.
            _DicLignes = new Dictionary<string, LigneSolde>();   
        }

        protected override void Fin(ProgressTraitment Source)
        {
            // Any counted error cancels the whole write.
            if (CptError != 0)
            {
                _ToBeContinue = false;
                return;
            }

            if (_IExtracteur.Graphique)
            {
                Enregistrement(Source);
            }
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des soldes"), LoadPack.Translate("Ecriture dans la base"), true));
            // The progress total is the number of groups, including empty ones that are skipped
            // below.
            Source.Stats.ChangeToStep(0, _DicLignes.Values.Count);
            Source.Stats.Invalidate();

            InfoChamp Magasin = this._InfoImportation[ChampDImportation.Magasin];

            // One MetierSolde header per Promo/TypeInternet/TypeMagasin/Code_Promo combination,
            // shared by every group with those values whatever its store or critmod.
            Dictionary<string, MetierSolde> _DicSoldeEntete = new Dictionary<string, MetierSolde>();

            InfoTable InfoTableSoldeEntete = _IExtracteur.InfoTables.ReturnObject("soldeentete");
            global::RepCommon.DescriptionChamp ChampLibelle = InfoTableSoldeEntete.Champs.ReturnObject("libelle");
            global::RepCommon.DescriptionChamp ChampCode = InfoTableSoldeEntete.Champs.ReturnObject("code");

            ContexteMetier context = IExtracteur.CreateContexteMetier(Source);
            try
            {
                foreach (LigneSolde LigneSolde in _DicLignes.Values)
                {
                    Source.Stats.CurrentNbMade++;
                    // A group with no priced article writes nothing.
                    if (LigneSolde.Tailles.Count != 0)
                    {
                        // When the stored number fails _AModifier and the Magasin field is active,
                        // the store is looked up again from the Magasin text. If that fails too,
                        // the whole write stops, leaving later groups and the replication undone.
                        if (!_AModifier(LigneSolde.No_Magasin) && Magasin.Actif)
                        {
                            LigneSolde.No_Magasin = NoMagasin(Source, LigneSolde.Magasin.Replace("'", "''"));
                            if (!_AModifier(LigneSolde.No_Magasin))
                            {
                                MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini, le fichier est ignoré", LigneSolde.Magasin.ToUpper()));
                                return;
                            }
                        }

                        // Example: Promo true, internet off, store sale on, code P1 gives
                        // 'True-False-True-P1; the dates are taken from the first group with this
                        // key.
                        string key = String.Format("'{0}-{1}-{2}-{3}", LigneSolde.Promo, LigneSolde.TypeInternet, LigneSolde.TypeMagasin, LigneSolde.Code_Promo);
                        MetierSolde SoldeCaisse = null;
                        if (!_DicSoldeEntete.ContainsKey(key))
                        {
                            // An existing header matching the dates, flags and code is reused, and
                            // otherwise a new one is created; either way its fields are then set
                            // from this group.
                            SoldeCaisse = MetierSolde.LoadFromSoldeEntete(context, LigneSolde.DateDebut, LigneSolde.DateFin, LigneSolde.Promo, LigneSolde.TypeMagasin, LigneSolde.TypeInternet, ALaBonneTaille(LigneSolde.Code_Promo, ChampCode));                            
                            if (SoldeCaisse.IsCreation())
                            {
                                SoldeCaisse = MetierSolde.CreateSolde(context);
                            }
                            SoldeCaisse.SetEnteteSoldeDateDebut(LigneSolde.DateDebut);
                            SoldeCaisse.SetEnteteSoldeDateFin(LigneSolde.DateFin);
                            SoldeCaisse.SetSoldeEnteteNDemarque(1);
                            SoldeCaisse.SetSoldeEntetePromotion(LigneSolde.Promo);
                            SoldeCaisse.SetSoldeEnteteInternet(LigneSolde.TypeInternet);
                            SoldeCaisse.SetSoldeEnteteMagasin(LigneSolde.TypeMagasin);
                            SoldeCaisse.SetSoldeEnteteCode(ALaBonneTaille(LigneSolde.Code_Promo, ChampCode));
                            SoldeCaisse.SetSoldeEnteteLibelle(ALaBonneTaille(LoadPack.StringFormat("Importation du fichier {0}", new FileInfo(_FileName).Name), ChampLibelle));
                            IExtracteur.Message(LoadPack.StringFormat("Création du plan de solde : {0} ", SoldeCaisse.GetSoldeEnteteLibelle()));

                            TypeParametre.Arrondi ArrondiVente = GetArrondi();
                            SoldeCaisse.SetSoldeEnteteTypeArrondi(ArrondiVente);
                            // Store assignments are cleared only once, when the header is first
                            // met in this run, so the stores added afterwards come from this file.
                            SoldeCaisse.RemouveAllMagaisin();
                            _DicSoldeEntete.Add(key, SoldeCaisse);
                        }
                        else
                        {
                            SoldeCaisse = _DicSoldeEntete[key];
                        }

                        // A store number that cannot be converted to Int64 or added skips this
                        // group with an error.
                        try
                        {
                            SoldeCaisse.AddMagasin(System.Convert.ToInt64(LigneSolde.No_Magasin));
                            SoldeCaisse.SetMagasinCheck(System.Convert.ToInt64(LigneSolde.No_Magasin), true);
                        }
                        catch
                        {
                            IExtracteur.Erreur(LoadPack.StringFormat("Erreur sur un magasin"));
                            continue;
                        }

                        SoldeCaisse.LoadCritMod(context, LigneSolde.No_CritMod);
                        InfoChamp PVS = this._InfoImportation[ChampDImportation.PVS];
                        InfoChamp P = this._InfoImportation[ChampDImportation.P];

                        // Prices are written in the same mode used while reading: PVS for sale
                        // prices, otherwise P. An article whose price cannot be set is skipped,
                        // and the others continue.
                        if (PVS.Actif)
                        {
                            foreach (structureTaille Vente in LigneSolde.Tailles.Values)
                            {
                                try
                                {
                                    SoldeCaisse.SetSoldePrixPVSX(System.Convert.ToInt64(Vente.No_Article), 1, Vente.PVS, false);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (P.Actif)
                        {
                            foreach (structureTaille Vente in LigneSolde.Tailles.Values)
                            {
                                try
                                {
                                    SoldeCaisse.SetSoldePrixPX(System.Convert.ToInt64(Vente.No_Article), 1, Vente.P, false);
                                }
                                catch
                                {
                                }
                            }
                        }


                        // Saved after each group, so a header shared by several groups is saved
                        // several times, each time with more stores and articles.
                        SoldeCaisse.Sauvegarde(context, true);                        
                    }
                }

                // Replication is sent once, after all groups, with high express priority.
                context.SendToReplicateur(AddControlFile(), RepCommon.Constantes.RepPriorities.HighExpress, RepCommon.Constantes.JobTypes.CustomMethod, null, false);
            }
            catch (Exception ex)
            {
                // Any failure surfaces as an exception with the message RollBack, with the
                // original exception kept as its inner exception.
                throw new Exception("RollBack", ex);
            }          
        }
    }
}
