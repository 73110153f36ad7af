/*
 * Collects the numbers of non-cancelled commands whose tag matches, then sets acquittement on each
 * of them to a single flag and executes all the updates at once on the context's connection.
 */
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Acquittement des commandes (entcde.acquittement) désignées par leur tag
    /// </summary>
    public class ActionCde
    {
        private readonly List<string> _No_EntCdes = new List<string>();
        private bool _Action;

        /// <summary>
        /// Les commandes non annulées dont le tag est dans la liste
        /// </summary>
        public void LoadTag(ContexteMetier Contexte, List<string> Tags)
        {
            // Repeated calls append to the same list, so a command can appear twice. When nothing
            // matches, Sauvegarde adds no update.
            Contexte.SQLReader(string.Format("SELECT no_entcde FROM entcde WHERE NOT annulation AND lower(tag) IN ({0})", StringSQL.GenerationIN(Tags)),
                d => _No_EntCdes.Add(d.DataReader.GetString(0)));
        }

        public void SetAction(bool Action)
        {
            _Action = Action;
        }

        public void Sauvegarde(ContexteMetier Contexte, bool Attente)
        {
            Instructions instructions = new Instructions();
            foreach (string no in _No_EntCdes)
                instructions.Add(new InstructionUpdate("entcde", new[] { new Field("acquittement", _Action) }, no));
            instructions.Executer(Contexte.SqlConnection);
        }
    }
}
