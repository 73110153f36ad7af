/*
 * Base window for mapping rows: each subclass supplies SetHandledCategorySpecifics, which UpdateIU
 * runs after base setup. Filtre limits the browse to one referencier and stores its number, which
 * browse_EventCreation copies into the shared DataRef before create, modify or delete.
 */
using System;
using System.Windows.Forms;
using Templates;
using Parametre;
using LoadResources;
using Browse;
using Listes;
using Referencier;
using IOLicence;
using AvTextBox;

namespace Referencier.TableRef
{
    public partial class RefMappage : ManagingWindow
    {
        String _No_Param_Referencier = "";

        protected DataRef _DataRef = new DataRef();

        public RefMappage()
        {
            InitializeComponent();
        }

        protected virtual void SetHandledCategorySpecifics()
        {

        }

        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            // In design mode neither base setup nor the subclass specifics run.
            if (Params.DesignMode)
                return;
            base.UpdateIU(UserConfort);
            this.SetHandledCategorySpecifics();
        }

        private void browse_EventCreation(object sender, BrowseEventDataArgs e)
        {
            this._DataRef.No_Referencier = this._No_Param_Referencier;
            e.BrowseContext = this._DataRef;
        }
        
        public override void Filtre(Object Filtre)
        {
            if (Filtre != null)
            {
                // Quotes are doubled so a value like a'b stays one SQL literal; a null filter
                // leaves the previous WHERE and number unchanged.
                browse.SqlAddWhere                  = "r.no_param_referencier = '" + ((string)Filtre).Replace("'", "''") + "'";
                _DataRef.No_Referencier = (string)Filtre;
                _No_Param_Referencier = this._DataRef.No_Referencier;
            }
        }
    }
}
