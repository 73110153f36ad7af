/*
 * Exports the current stock rather than the stock at the task date. It keeps the parent's message
 * building and its From filter, but replaces the query with the plain stock column and keeps only
 * articles whose stock is above zero.
 */
using System;
using System.Text;

namespace mellaNia.ExportationEDI
{
    /// <summary> Standard D96A État des stocks (INVRPT 35) </summary>
    /// <remarks> Stock actuel des articles en stock </remarks>
    class ExportateurInvrpt35_stock : ExportateurInvrpt35
    {
        public ExportateurInvrpt35_stock(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
        }

        protected override string Query()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT MAX(co.code), m.code_modele, a.stock, a.no_magasin, m.no_marque ");
            sb.Append(From());
            // From() ends on its WHERE clause, so this AND extends that filter.
            sb.Append("AND a.stock > 0 ");
            sb.Append("GROUP BY m.code_modele, a.stock, a.no_article, m.no_marque ");
            sb.Append("HAVING MAX(co.code) is not null ");
            sb.Append("ORDER BY a.no_magasin, m.no_marque ");
            return sb.ToString();
        }
    }
}
