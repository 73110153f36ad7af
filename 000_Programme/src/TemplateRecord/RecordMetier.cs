using System.Windows.Forms;
using LienSGBDM.UIs;
using RepGestionSQL;
using RepMetier;
using VegaControl;

namespace TemplateRecord
{
    /// <summary>
    /// Fiche d'un objet métier ouverte depuis une liste (dans sa fenêtre, Browse.FenetreRecord) : création
    /// (CreationMetier) ou modification de la ligne _Reference (ModificationMetier), affichage (DataLoaded), puis à
    /// l'enregistrement PrepareData, CheckData et la sauvegarde de l'objet métier
    /// </summary>
    public class RecordMetier : UserControl
    {
        /// <summary>
        /// Clé de la ligne modifiée (null : création)
        /// </summary>
        protected object _Reference;

        protected VTooltip vToolTip = new VTooltip();

        /// <summary>
        /// Contexte donné par la liste (événements EventCreation / EventModification)
        /// </summary>
        public object BrowseContext { get; set; }

        public bool ParentResizable { get; set; }

        private FileSchema _TableSchema;

        /// <summary>
        /// Table de la fiche (GetSQLTableName) pour ses contrôles de saisie
        /// </summary>
        public FileSchema TableSchema
        {
            get { return _TableSchema ?? (_TableSchema = new FileSchema { Table = GetSQLTableName() }); }
        }

        private CMetier _Metier;

        /// <summary>
        /// Ouvre la fiche sur la ligne Reference (null : création)
        /// </summary>
        public void Ouvrir(string Reference, object Contexte)
        {
            _Reference = Reference;
            BrowseContext = Contexte;
            string titre;
            if (Reference == null)
            {
                _Metier = CreationMetier();
                titre = GetTitleOnCreate();
            }
            else
            {
                _Metier = ModificationMetier(new SQLDirectReader());
                titre = GetTitleOnUpdate();
            }
            if (ParentForm != null)
                ParentForm.Text = titre;
            DataLoaded(_Metier);
        }

        /// <summary>
        /// Prépare et vérifie les données puis sauvegarde l'objet métier ; faux si la vérification échoue
        /// </summary>
        public bool Enregistrer()
        {
            PrepareData();
            if (!CheckData())
                return false;
            _Metier.Sauvegarde(new SQLDirectReader());
            return true;
        }

        #region À redéfinir

        protected virtual string GetSQLTableName()
        {
            return "";
        }

        protected virtual CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {
            return null;
        }

        protected virtual CMetier CreationMetier()
        {
            return null;
        }

        /// <summary>
        /// Reporte la saisie dans l'objet métier
        /// </summary>
        protected virtual void PrepareData()
        {
        }

        /// <summary>
        /// Vrai si les données peuvent être enregistrées
        /// </summary>
        protected virtual bool CheckData()
        {
            return true;
        }

        /// <summary>
        /// Affiche l'objet métier chargé ou créé
        /// </summary>
        protected virtual void DataLoaded(object LoadedData)
        {
        }

        protected virtual string GetTitleOnCreate()
        {
            return "";
        }

        protected virtual string GetTitleOnUpdate()
        {
            return "";
        }

        #endregion
    }
}
