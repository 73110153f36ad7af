/*
 * Values a mapping window passes to its browse as context: referencier number, table, code, id and
 * search table.
 */
using System;
using AvTextBox;

namespace Referencier.TableRef
{
    public class DataRef
    {
        public String   No_Referencier      = "";
        public string   Table               = "";
        public AvRechFile.table TableRecherche   = AvRechFile.table.invalide;
        public String   Code                = "";
        public String   IdTable             = "";
    }
}
