/*
 * Holds three switches, off by default, a SynchroTotal date starting at DateTime.MaxValue and an
 * initially empty Magasins list, with no logic of its own.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using IOLicence;

namespace lansaVex
{
    public class CronArgsControle: SerializableXml<CronArgsControle>
    {
        public bool Email = false;
        public bool TelNom = false;
        public bool TelInvalide = false;
        public DateTime SynchroTotal = DateTime.MaxValue;
        public List<String> Magasins = new List<string>();
    }
}
