/*
 * Edits one supplier mapping row of a ref_<x> table, described by the DataRef taken from the
 * browse context: the referencier, the supplier code and the matching local item. CreationMetier
 * builds the MetierRef and configures the search controls. ModificationMetier first does the same,
 * then loads the row by its id. DataLoaded copies the business fields into the controls, and
 * PrepareData copies them back. CheckData then validates them before MetierRef.Sauvegarde issues
 * an INSERT or an UPDATE.
 */
using System;
using System.Data.Common;
using System.Drawing;
using AvTextBox;
using LienSGBDM;
using LoadResources;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using TemplateRecord;
using VegaControl;

namespace Referencier.TableRef
{
    /// <summary>
    /// Fiche d'un mappage (ligne ref_&lt;x&gt; décrite par le DataRef reçu de RefMappage) : le code du fournisseur et
    /// l'élément local (no_&lt;x&gt;) auquel il correspond, pour le référencier de la liste (à choisir quand la liste
    /// n'est pas filtrée sur un référencier)
    /// </summary>
    public class SaisieRef : RecordMetier
    {
        private VLabel vLabelReferencier = new VLabel { Text = "Référencier", Location = new Point(8, 11), AutoSize = true };
        /// <summary>
        /// Referencier picker, locked by CreationMetier when the browse context already fixes a
        /// referencier.
        /// </summary>
        private AvRechFile avReferencier = new AvRechFile { Location = new Point(140, 8), Size = new Size(200, 20), TableToUse = AvRechFile.table.ParamReferencier };
        private VLabel vLabelCode = new VLabel { Text = "Code du fournisseur", Location = new Point(8, 41), AutoSize = true };
        private VTextBox vCode = new VTextBox { Location = new Point(140, 38), Size = new Size(200, 20) };
        private VLabel vLabelRef = new VLabel { Text = "Correspondance", Location = new Point(8, 71), AutoSize = true };
        /// <summary>
        /// Local-item picker: its search table comes from DataRef.TableRecherche, set in
        /// CreationMetier, so it differs per mapped table.
        /// </summary>
        private AvRechFile avRef = new AvRechFile { Location = new Point(140, 68), Size = new Size(200, 20) };
        private MetierRef _Metier;

        public SaisieRef()
        {
            Size = new Size(360, 102);
            Controls.AddRange(new System.Windows.Forms.Control[] { vLabelReferencier, avReferencier, vLabelCode, vCode, vLabelRef, avRef });
        }

        private DataRef DataRef { get { return (DataRef)BrowseContext; } }

        /// <summary>
        /// Both creation and modification go through here, so the pickers and _Metier are set up
        /// before anything is loaded. A No_Referencier of "12" parses to 12, is preset on the
        /// business object, and leaves the picker disabled. An empty value leaves NoReferencier
        /// null and the picker enabled for the user's choice. A non-empty value that does not parse
        /// also leaves NoReferencier null, but the picker stays disabled.
        /// </summary>
        protected override CMetier CreationMetier()
        {
            avRef.TableToUse = DataRef.TableRecherche;
            avReferencier.Enabled = DataRef.No_Referencier == "";
            _Metier = new MetierRef(DataRef);
            long no;
            if (long.TryParse(DataRef.No_Referencier, out no))
                _Metier.NoReferencier = no;
            return _Metier;
        }

        /// <summary>
        /// Rebuilds a fresh MetierRef through CreationMetier, then fills it from the row whose id
        /// is _Reference. Loading also sets _No, which makes the later save an UPDATE.
        /// </summary>
        protected override CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {
            CreationMetier();
            _Metier.Charger(Convert.ToInt64(_Reference));
            return _Metier;
        }

        protected override void DataLoaded(object LoadedData)
        {
            avReferencier.NextGenChoix = _Metier.NoReferencier;
            vCode.Text = _Metier.Code;
            avRef.NextGenChoix = _Metier.NoLocal;
        }

        /// <summary>
        /// The code is trimmed, so a field holding only spaces becomes "" and is rejected by
        /// CheckData.
        /// </summary>
        protected override void PrepareData()
        {
            _Metier.NoReferencier = avReferencier.NextGenChoix;
            _Metier.Code = vCode.Text.Trim();
            _Metier.NoLocal = avRef.NextGenChoix;
        }

        /// <summary>
        /// Every field is tested without stopping at the first failure, so all missing entries are
        /// flagged at once; the result is false if any one is missing.
        /// </summary>
        protected override bool CheckData()
        {
            bool ok = true;
            if (_Metier.NoReferencier == null)
            {
                avReferencier.CheckMustExist(true);
                ok = false;
            }
            if (_Metier.Code == "")
            {
                new AvForm.VCtrlHotSpot(vCode, 150994945);
                ok = false;
            }
            if (_Metier.NoLocal == null)
            {
                avRef.CheckMustExist(true);
                ok = false;
            }
            return ok;
        }

        protected override string GetTitleOnCreate()
        {
            return LoadPack.Translate("Création d'un mappage");
        }

        protected override string GetTitleOnUpdate()
        {
            return LoadPack.Translate("Modification d'un mappage");
        }

        /// <summary>
        /// Ligne ref_&lt;x&gt; : insérée ou mise à jour
        /// </summary>
        private class MetierRef : CMetier
        {
            private readonly DataRef _DataRef;
            private long? _No;
            public long? NoReferencier;
            public string Code = "";
            public long? NoLocal;

            public MetierRef(DataRef DataRef)
            {
                _DataRef = DataRef;
            }

            /// <summary>Colonne de l'élément local : no_ suivi du nom de la table sans son préfixe ref_</summary>
            private string ColonneLocale { get { return "no_" + _DataRef.Table.Substring(4); } }

            /// <summary>
            /// Reads column 0 as the supplier code, column 1 as the local item number and column 2
            /// as no_param_referencier. Null numbers become null; the code column is read without a
            /// null test. If no row matches, the callback never runs and every field keeps its
            /// previous value, including a null _No.
            /// </summary>
            public void Charger(long No)
            {
                using (DbConnection c = SGBDM.ListeConnexions.GetConnection(null))
                    new ContexteMetier(c, new ProgressTraitment()).SqlForEach(string.Format("SELECT {0}, {1}, no_param_referencier FROM {2} WHERE {3} = {{0}}", _DataRef.Code, ColonneLocale, _DataRef.Table, _DataRef.IdTable), l =>
                    {
                        _No = No;
                        NoReferencier = l.IsDBNull(2) ? (long?)null : l.GetInt64(2);
                        Code = l.GetString(0);
                        NoLocal = l.IsDBNull(1) ? (long?)null : l.GetInt64(1);
                    }, No);
            }

            /// <summary>
            /// The presence of _No picks between UPDATE and INSERT. The same four values are always
            /// passed, bound in order to {0}–{3}; INSERT uses only the first three.
            /// </summary>
            public override void Sauvegarde(ProgressTraitment Traitement)
            {
                string sql = _No == null
                    ? string.Format("INSERT INTO {0} (no_param_referencier, {1}, {2}) VALUES ({{0}}, {{1}}, {{2}})", _DataRef.Table, _DataRef.Code, ColonneLocale)
                    : string.Format("UPDATE {0} SET no_param_referencier = {{0}}, {1} = {{1}}, {2} = {{2}} WHERE {3} = {{3}}", _DataRef.Table, _DataRef.Code, ColonneLocale, _DataRef.IdTable);
                using (DbConnection c = SGBDM.ListeConnexions.GetConnection(Traitement))
                    new ContexteMetier(c, Traitement).SqlGet<object>(sql, NoReferencier, Code, NoLocal, _No);
            }
        }
    }
}
