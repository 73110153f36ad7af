/*
 * Holds the value of one option of one import type in a form the XML serializer can write. Donnee
 * is typed object, so the XmlInclude list names the enum and class types it may hold. The
 * two-argument constructor fills Donnee with TagTParam's default for the option.
 */
using System;
using System.Xml.Serialization;
using RepCommon;
using TemplateObjet.ParamsControl.TypeParametre;

namespace mellaNia.Common
{
    /// <summary>
    /// Valeur d'une option d'un type d'importation ; Donnee est du type donné par TagTParam.Return(OptionImportion)
    /// </summary>
    [XmlInclude(typeof(TBool)), XmlInclude(typeof(TSeparateur)), XmlInclude(typeof(TEncoding)), XmlInclude(typeof(TDate)),
     XmlInclude(typeof(NormeEDI)), XmlInclude(typeof(TType_Bon)), XmlInclude(typeof(TBonMvt)), XmlInclude(typeof(TypeMedia)),
     XmlInclude(typeof(Arrondi))]
    public class InfoParam
    {
        public OptionImportion OptionImportion;
        public TImp Imp;
        public object Donnee;

        public InfoParam() { }

        public InfoParam(TImp Imp, OptionImportion OptionImportion)
        {
            this.Imp = Imp;
            this.OptionImportion = OptionImportion;
            Donnee = TagTParam.Defaut(OptionImportion);
        }

        /// <summary>
        /// XmlIgnore keeps these read-only helpers out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public TBool TBool
        {
            // Any Donnee that is not a TBool, null included, reads as False.
            get { return Donnee is TBool ? (TBool)Donnee : TBool.False; }
        }

        [XmlIgnore]
        public string String
        {
            // Null reads as an empty string; any other value goes through Convert.ToString.
            get { return Donnee == null ? "" : Convert.ToString(Donnee); }
        }
    }
}
