/*
 * Holds settings with a SynchroTotal date that defaults to DateTime.MaxValue and a Magasins list
 * that starts empty.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using IOLicence;

namespace lansaVex
{
    public class CronArgs10Mag : SerializableXml<CronArgs10Mag>
    {
        public DateTime SynchroTotal = DateTime.MaxValue;
        public List<String> Magasins = new List<string>();
    }
}
