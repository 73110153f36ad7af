/*
 * Builds an HTML body as a list of lines in Body. Each method appends one opening tag, closing tag
 * or raw text, in call order. Nothing checks nesting, so callers pair Table/TableFin, Tr/TrFin,
 * Th/ThFin and Td/TdFin themselves.
 */
using System.Collections.Generic;

namespace TemplateObjet.API
{
    /// <summary>
    /// Petit écrivain de corps HTML : une balise ou un texte par ligne de Body
    /// </summary>
    public class MiniHtmlWriter
    {
        public readonly List<string> Body = new List<string>();

        public void AddBody(string Texte) { Body.Add(Texte); }

        public void Table() { Body.Add("<table>"); }
        public void TableFin() { Body.Add("</table>"); }
        public void Tr() { Body.Add("<tr>"); }
        public void TrFin() { Body.Add("</tr>"); }

        public void Th(string Id) { Body.Add(Balise("th", "id", Id)); }
        public void ThClass(string Classe) { Body.Add(Balise("th", "class", Classe)); }
        public void ThFin() { Body.Add("</th>"); }

        public void Td() { Body.Add("<td>"); }
        public void Td(string Id) { Body.Add(Balise("td", "id", Id)); }
        public void TdClass(string Classe) { Body.Add(Balise("td", "class", Classe)); }
        public void TdFin() { Body.Add("</td>"); }

        /// <summary>
        /// Builds an opening tag with one attribute, inserting the value as given: Balise("td",
        /// "class", "total") gives &lt;td class="total"&gt;.
        /// </summary>
        private static string Balise(string Nom, string Attribut, string Valeur)
        {
            return string.Format(@"<{0} {1}=""{2}"">", Nom, Attribut, Valeur);
        }

        /// <summary>
        /// Lignes du corps écrit
        /// </summary>
        public List<string> GenerationBody()
        {
            // Returns a copy, so later writes to Body don't change lines already taken.
            return new List<string>(Body);
        }
    }
}
