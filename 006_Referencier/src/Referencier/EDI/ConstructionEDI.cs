/*
 * Turns the analysis of an EDI file, produced by NextGenEDI, into a tree of rows for the left-hand
 * list. Each row keeps its source block, segment, sub-segment or element in a last, hidden cell.
 * Names, tooltips and the right-hand grid of export positions are all derived from those stored
 * objects. Construction must run first, because it stores the analysis that CalculListCSV needs;
 * until then CalculListCSV returns without doing anything. The action methods change export or
 * new-line settings in NextGenEDI, rebuild the right-hand list, and then update every left-hand
 * row whose key matches the edited object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Listes;
using logger;
using LoadResources;
using mellaNia.NextGenEDI;
using mellaNia.NextGenEDI.Structure;
using RepCommon;
using TemplateObjet;
using TemplateRecord;
using VegaControl;
using static mellaNia.NextGenEDI.NextGenEDI;
using static mellaNia.NextGenEDI.NextGenEDI.TagOptions;

namespace Referencier.EDI
{
    /// <summary>
    /// Construction EDI constitue le la liste à gauche contenant tous les informations d'un fichier EDI
    /// 
    /// Voir BListView_MetierEDI
    /// </summary>
    class ConstructionEDI
    {
        #region Privées
        /// <summary>
        /// Set by Construction and polled by ConstructionSegment before each block row is added; a
        /// null value skips the cancellation check.
        /// </summary>
        ProgressTraitment _ProgressTraitment;
        NextGenEDI _NextGenEDI;

        /// <summary>
        /// Number of cells per left-hand row. The constructor stores the given width plus one, so
        /// the extra last cell (index _TailleLigne - 1) holds the source EDI object. For example, a
        /// width of 3 gives 4 cells, with the object in cell 3.
        /// </summary>
        int _TailleLigne;
        /// <summary>
        /// Column indexes within a left-hand row: the main column holds "code - name", the value
        /// column holds the value or an icon style, and the info column holds extra text.
        /// </summary>
        int _IndexPrincipal;
        int _IndexValue;
        int _IndexInfo;
        /// <summary>
        /// Appearance ids handed in by the caller. They are only stored and copied into cell
        /// Apparence fields, and compared again in CommentOnExporte.
        /// </summary>
        int _StyleImportant;
        int _StyleFacultatif;
        int _StyleErreur;
        /// <summary>
        /// The empty-icon style marks rows that cannot be toggled. CommentOnExporte ignores any row
        /// whose value cell still has this style.
        /// </summary>
        int _StyleIconeVide;
        int _StyleIconeNonSelect;
        int _StyleIconeSelect;
        /// <summary>
        /// The three new-line styles match the IsNewLigne results 0, 1 and 2. CommentOnExporte
        /// cycles through them in the order OFF, On, RetourOn and back to OFF.
        /// </summary>
        int _StyleNewLigneOFF;
        int _StyleNewLigneOn;
        int _StyleNewLigneRetourOn;

        /// <summary>
        /// Result of the last analysis. It stays null until Construction has run, and CalculListCSV
        /// checks for that before using it.
        /// </summary>
        List<BloqueSegment> _Analyse;
        /// <summary>
        /// Column widths of the right-hand list, kept by position across rebuilds. The list only
        /// grows, up to the largest column count seen, so a width survives even when the number of
        /// export columns drops and rises again.
        /// </summary>
        List<int> _Taillec = new List<int>();
        #endregion

        #region Constructeur
        public ConstructionEDI(NextGenEDI NextGenEDI, int TailleLigne, int IndexPrincipal, int IndexValue, int IndexInfo, int StyleImportant, int StyleFacultatif, int StyleErreur, int StyleIconeVide, int StyleIconeNonSelect, int StyleIconeSelect, int StyleNewLigneOFF, int StyleNewLigneOn, int StyleNewLigneRetourOn)
        {
            _NextGenEDI = NextGenEDI;
            // The extra cell reserved here is where AddBranche stores the EDI object and where
            // every lookup reads it back.
            _TailleLigne = TailleLigne + 1;
            _IndexPrincipal = IndexPrincipal;
            _IndexValue = IndexValue;
            _IndexInfo = IndexInfo;

            _StyleImportant = StyleImportant;
            _StyleFacultatif = StyleFacultatif;
            _StyleErreur = StyleErreur;
            _StyleIconeVide = StyleIconeVide;
            _StyleIconeNonSelect = StyleIconeNonSelect;
            _StyleIconeSelect = StyleIconeSelect;
            _StyleNewLigneOFF = StyleNewLigneOFF;
            _StyleNewLigneOn = StyleNewLigneOn;
            _StyleNewLigneRetourOn = StyleNewLigneRetourOn;
        }
        #endregion

        #region Construction de la liste à gauche
        /// <summary>
        /// Charge depuis le fichier EDI toutes les informations
        /// </summary>
        /// <param name="ProgressTraitment"></param>
        /// <param name="FileName"></param>
        /// <param name="SansSeg"></param>
        /// <param name="SansSousSeg"></param>
        /// <returns></returns>
        public BListViewItemCollection Construction(ProgressTraitment ProgressTraitment, string FileName, bool SansSeg, bool SansSousSeg)
        {
            _ProgressTraitment = ProgressTraitment;
            BListViewItemCollection BListViewItemCollection = new BListViewItemCollection();

            // Replaces any previous analysis. Each top-level block then becomes a root row, which
            // is why the parent passed is null.
            _Analyse = _NextGenEDI.Analyse(ProgressTraitment, FileName, SansSeg, SansSousSeg, true);

            foreach (BloqueSegment BS in _Analyse)
            {
                ConstructionSegment(BS, null, BListViewItemCollection);
            }

            return BListViewItemCollection;
        }
        /// <summary>
        /// Charge depuis le fichier EDI toutes les informations d'un segment
        /// </summary>
        /// <param name="BloqueSegment"></param>
        /// <param name="ParentItem"></param>
        /// <param name="BListViewItemCollection"></param>
        private void ConstructionSegment(BloqueSegment BloqueSegment, BListViewItem ParentItem, BListViewItemCollection BListViewItemCollection)
        {
            // Polled once for every block or segment node, so a long file can be interrupted
            // between nodes but not while a node's sub-items are being added.
            if (_ProgressTraitment != null)
            {
                _ProgressTraitment.CancelCheck();
            }

            // The row must be created before GetNom is called, because GetNom reads the object
            // back from the row's last cell.
            BListViewItem BListViewItem = AddBranche(BloqueSegment, ParentItem, BListViewItemCollection);
            BListViewItem.data[_IndexPrincipal].donnee = BloqueSegment.Code + " - " + GetNom(BListViewItem);

            // A Segment is itself a BloqueSegment, so this test has to be made before the generic
            // block handling. A segment row is shown as an error, as important when it exists in
            // the file, or otherwise as optional. Error and missing segments start collapsed.
            if (BloqueSegment is Segment)
            {
                Segment Seg = (Segment)BloqueSegment;
                if (Seg.Erreur)
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleErreur;
                    BListViewItem.CloseTree();
                }
                else if (Seg.FileExist)
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleImportant;
                }
                else
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleFacultatif;
                    BListViewItem.CloseTree();
                }
                // The info cell shows the segment's position in the EDI order.
                BListViewItem.data[_IndexInfo].donnee = LoadPack.StringFormat("Numéro de segment : {0}", Seg.OrdreEDI);

                // Sub-segments and elements are added before the child blocks handled at the end
                // of this method, so they appear first under the segment.
                foreach (CodeUtilise CU in Seg.SousSegments)
                {
                    ConstructionCodeUtilise(CU, BListViewItem, BListViewItemCollection);
                }
            }
            else
            {
                // Plain blocks switch their value cell from the empty icon to new-line OFF. That
                // makes the row count as toggleable in CommentOnExporte, even when the block is in
                // error or absent.
                BListViewItem.data[_IndexValue].Apparence = _StyleNewLigneOFF;

                if (BloqueSegment.Erreur)
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleErreur;
                    BListViewItem.CloseTree();
                }
                else if (BloqueSegment.Cpt == 0)
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleFacultatif;
                    BListViewItem.CloseTree();
                }
                else
                {
                    BListViewItem.data[_IndexPrincipal].Apparence = _StyleImportant;

                    string Champ = "";
                    // IsNewLigne returns the mode and outputs the field name through Champ. Any
                    // mode other than 0, 1 or 2 leaves the OFF style set above. The field name is
                    // written to the value cell whatever the mode.
                    switch (_NextGenEDI.IsNewLigne(BloqueSegment, out Champ))
                    {
                        case 0:
                            BListViewItem.data[_IndexValue].Apparence = _StyleNewLigneOFF;
                            break;
                        case 1:
                            BListViewItem.data[_IndexValue].Apparence = _StyleNewLigneOn;
                            break;
                        case 2:
                            BListViewItem.data[_IndexValue].Apparence = _StyleNewLigneRetourOn;
                            break;
                    }

                    BListViewItem.data[_IndexValue].donnee = Champ;
                }
            }

            // Recursion into child blocks. It happens for every kind of node, including segments
            // in error, which are collapsed but still filled.
            foreach (BloqueSegment BS in BloqueSegment.Segments)
            {
                ConstructionSegment(BS, BListViewItem, BListViewItemCollection);
            }
        }
        /// <summary>
        /// Charge depuis le fichier EDI toutes les informations
        /// </summary>
        /// <param name="CodeUtilise"></param>
        /// <param name="ParentItem"></param>
        /// <param name="BListViewItemCollection"></param>
        private void ConstructionCodeUtilise(CodeUtilise CodeUtilise, BListViewItem ParentItem, BListViewItemCollection BListViewItemCollection)
        {
            // Only sub-segments and elements produce rows. Any other kind of CodeUtilise is
            // skipped silently.
            if (CodeUtilise is SousSegment)
                ConstructionSousSegment((SousSegment)CodeUtilise, ParentItem, BListViewItemCollection);
            else if (CodeUtilise is Element)
                ConstructionElement((Element)CodeUtilise, ParentItem, BListViewItemCollection);
        }
        /// <summary>
        /// Charge depuis le fichier EDI toutes les informations
        /// </summary>
        /// <param name="SousSegment"></param>
        /// <param name="ParentItem"></param>
        /// <param name="BListViewItemCollection"></param>
        private void ConstructionSousSegment(SousSegment SousSegment, BListViewItem ParentItem, BListViewItemCollection BListViewItemCollection)
        {
            BListViewItem BListViewItem = AddBranche(SousSegment, ParentItem, BListViewItemCollection);
            // For a sub-segment, GetNom returns the help description rather than a name, so that
            // is the text that follows the code here.
            BListViewItem.data[_IndexPrincipal].donnee = SousSegment.Code + " - " + GetNom(BListViewItem);

            foreach (Element e in SousSegment.Elements)
            {
                ConstructionElement(e, BListViewItem, BListViewItemCollection);
            }
        }
        /// <summary>
        /// Charge depuis le fichier EDI toutes les informations
        /// </summary>
        /// <param name="Element"></param>
        /// <param name="ParentItem"></param>
        /// <param name="BListViewItemCollection"></param>
        private void ConstructionElement(Element Element, BListViewItem ParentItem, BListViewItemCollection BListViewItemCollection)
        {
            BListViewItem BListViewItem = AddBranche(Element, ParentItem, BListViewItemCollection);
            BListViewItem.data[_IndexPrincipal].donnee = Element.Code + " - " + GetNom(BListViewItem);
            // The raw value read from the file is shown as-is in the value cell.
            BListViewItem.data[_IndexValue].donnee = Element.Valeur;

            // Only elements flagged as data get a selectable icon and an info text. Other elements
            // keep the empty icon, so they cannot be toggled for export.
            if (Element.Donnee)
            {
                if (_NextGenEDI.IsExport(Element))
                    BListViewItem.data[_IndexValue].Apparence = _StyleIconeSelect;
                else
                    BListViewItem.data[_IndexValue].Apparence = _StyleIconeNonSelect;

                // The info cell receives the column name currently assigned to this element for
                // export.
                string NewChamp = _NextGenEDI.IsChampNewTypeColonne(Element);
                BListViewItem.data[_IndexInfo].donnee = NewChamp;
            }
        }
        /// <summary>
        /// Crée un nouvelle celulle dans la liste
        /// </summary>
        /// <param name="SSSE"></param>
        /// <param name="ParentItem"></param>
        /// <param name="BListViewItemCollection"></param>
        /// <returns></returns>
        private BListViewItem AddBranche(object SSSE, BListViewItem ParentItem, BListViewItemCollection BListViewItemCollection)
        {
            // Every row in the left-hand list comes from here. It gets _TailleLigne cells, is
            // attached under ParentItem (null means a root), starts with the empty icon and stores
            // its source object in the last cell.
            BListViewItem BListViewItem = new BListViewItem(_TailleLigne);
            BListViewItemCollection.AddTree(BListViewItem, ParentItem);
            BListViewItem.data[_IndexValue].Apparence = _StyleIconeVide;
            BListViewItem.data[_TailleLigne - 1].donnee = SSSE;

            return BListViewItem;
        }
        #endregion

        #region Information
        /// <summary>
        /// Recherche les informations nécessaire pour le tooltip
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        public string ToolTip(BListViewItem Item, out string Titre, int Colonne)
        {
            // Cleared first, so every path that returns early, or finds an unknown object, leaves
            // an empty title.
            Titre = "";
            object SSSE = Item.data[_TailleLigne - 1].donnee;
            // Segment is tested before BloqueSegment because a segment would also pass the block
            // test and would then get the shorter block tooltip.
            if (SSSE is Segment)
            {
                Segment Info = (Segment)SSSE;
                AideSegment AS = _NextGenEDI.RetourInfo(Info);
                if (AS == null)
                    return LoadPack.Translate("Segment inconnu");

                StringBuilder Tip = new StringBuilder();
                Titre = LoadPack.StringFormat("Segment {0} | {1} - {2} - {3}/{4}", Info.Code, Info.OrdreEDI, Info.Type, Info.Cpt, Info.CptMax);
                // An error message takes priority. Otherwise a missing mandatory segment is
                // flagged red, but only when RechecheParentObligatoire confirms that its enclosing
                // blocks actually require it.
                if (Info.Erreur)
                {
                    Tip.Append(VTooltip.CoulorRed);
                    Tip.Append(Info.MessageErreur);
                    Tip.Append("\n");
                }
                else if (Info.Type == Obligatoire && Info.Cpt == 0 && RechecheParentObligatoire(Item))
                {
                    Tip.Append(VTooltip.CoulorRed);
                    Tip.Append(LoadPack.Translate("Ce segment est obligatoire. L'importion ne fonctionnera pas sans"));
                    Tip.Append("\n");
                }

                // This check is independent of the branch above, so a tooltip can show both a red
                // line and this blue, informational line.
                if (Info.Cpt > Info.CptMax)
                {
                    Tip.Append(VTooltip.CoulorBlue);
                    Tip.Append(LoadPack.Translate("Il existe trop de segment de ce type dans le fichier mais ce n'est pas un problème pour le programme"));
                    Tip.Append("\n");
                }

                // The help name and italic description always close a segment tooltip.
                Tip.Append(AS.Nom);
                Tip.Append("\n");
                Tip.Append(VTooltip.Italique);
                Tip.Append(AS.Description);
                return Tip.ToString();
            }
            else if (SSSE is BloqueSegment)
            {
                BloqueSegment Info = (BloqueSegment)SSSE;
                AideBloqueSegment ABS = _NextGenEDI.RetourInfo((BloqueSegment)SSSE);
                if (ABS == null)
                    return LoadPack.Translate("Bloque Segment inconnu");

                StringBuilder Tip = new StringBuilder();
                // The title uses the help code, not the code of the analysed block.
                Titre = LoadPack.StringFormat("Bloque Segment {0} | {1} - {2}/{3}", ABS.Code, Info.Type, Info.Cpt, Info.CptMax);
                Tip.Append(ABS.Nom);
                return Tip.ToString();
            }
            else if (SSSE is SousSegment)
            {
                SousSegment Info = (SousSegment)SSSE;
                AideSousSegment ASS = _NextGenEDI.RetourInfo(Info);
                if (ASS == null)
                    return LoadPack.Translate("Sous-Segment inconnu");

                StringBuilder Tip = new StringBuilder();
                Titre = LoadPack.StringFormat("Sous-Segment {0} | {1}", ASS.Code, Info.Type);
                Tip.Append(VTooltip.Italique);
                Tip.Append(ASS.Description);
                return Tip.ToString();
            }
            else if (SSSE is Element)
            {
                Element Info = (Element)SSSE;
                // When no element help exists, the code list (Options) supplies the name and
                // description. When help does exist, the code list is still looked up, to list the
                // possible values.
                AideElement AE = _NextGenEDI.RetourInfo(Info);
                if (AE == null)
                {
                    Options Option = _NextGenEDI.RetourInfoOptions(Info);
                    if (Option == null)
                        return LoadPack.Translate("Elément inconnu");

                    StringBuilder Tip = new StringBuilder();
                    Titre = LoadPack.StringFormat("Elément {0} | {1} - {2}", Option.Code, Info.Type, Info.Format);
                    Tip.Append(Option.Nom);
                    Tip.Append("\n");
                    Tip.Append(VTooltip.Italique);
                    Tip.Append(Option.Description);
                    Informations(Tip, Info, Option);
                    return Tip.ToString();
                }
                else
                {
                    StringBuilder Tip = new StringBuilder();
                    Titre = LoadPack.StringFormat("Elément {0} | {1} - {2}", AE.Code, Info.Type, Info.Format);
                    Tip.Append(VTooltip.Italique);
                    Tip.Append(AE.Description);
                    Options Option = _NextGenEDI.RetourInfoOptions(Info);
                    if (Option != null)
                    {
                        Informations(Tip, Info, Option);
                    }
                    return Tip.ToString();
                }
            }

            // Objects of any other type, or a null cell, produce an empty tooltip and title.
            return "";
        }
        /// <summary>
        /// Vérifie si tous les parents sont correcte
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        private bool RechecheParentObligatoire(BListViewItem Item)
        {
            // Walks up the parents, and the first ancestor that settles the case decides. A parent
            // block with a count of 0 returns false, because the segment cannot be missing inside
            // a block that is absent. A present, mandatory parent returns true. A present,
            // optional parent sends the walk one level higher. For example: optional block present
            // twice, inside a present mandatory block, gives true.
            while (Item.Node != null)
            {
                Item = Item.Node;
                object SSSE = Item.data[_TailleLigne - 1].donnee;
                if (SSSE is BloqueSegment)
                {
                    BloqueSegment BS = (BloqueSegment)SSSE;

                    if (BS.Cpt == 0)
                        return false;
                    else if (BS.Cpt > 0 && BS.Type == Obligatoire)
                        return true;
                }
                else
                    return false;
            }
            // Reaching a root without a decision counts as required.
            return true;
        }
        /// <summary>
        /// Met les informations indiquant si la valeur est correct
        /// </summary>
        /// <param name="Tip"></param>
        /// <param name="Element"></param>
        /// <param name="Options"></param>
        private void Informations(StringBuilder Tip, Element Element, Options Options)
        {
            // Compte only serves to write the "possible values" header before the first key.
            // Trouver records whether the current value appeared in the list.
            int Compte = 0;
            bool Trouver = false;
            // Each available code goes on its own line. A code that matches the element's value is
            // coloured blue, and a code missing from the option dictionary is labelled unknown.
            foreach (string Key in Element.OptionDisponible())
            {
                Tip.Append("\n");
                if (Compte == 0)
                {
                    Tip.Append(VTooltip.Gras);
                    Tip.Append(LoadPack.Translate("Valeurs possibles :\n"));
                }
                if (Options.DicElements.ContainsKey(Key))
                {
                    // Trouver is set only when the value is both available and present in the
                    // dictionary.
                    if (Key == Element.Valeur)
                    {
                        Tip.Append(VTooltip.CoulorBlue);
                        Trouver = true;
                    }
                    string Text = string.Format("{0} - ", Key);
                    Tip.AppendFormat(Text);
                    Tip.Append(Options.DicElements[Key].Nom);
                    if (Options.DicElements[Key].Description != "")
                    {
                        Tip.Append("\n");
                        if (Key == Element.Valeur)
                            Tip.Append(VTooltip.CoulorBlue);
                        Tip.Append(VTooltip.Italique);
                        // The description line is indented by five spaces under its code.
                        Tip.Append(" ".PadLeft(5));
                        Tip.Append(Options.DicElements[Key].Description);
                    }
                }
                else
                {
                    Tip.AppendFormat("{0} - {1}", Key, LoadPack.Translate("Code inconnu"));
                }
                Compte++;
            }

            // A non-blank value that was not shown in the list above is appended in red. It is
            // given its dictionary name when the dictionary knows it, and labelled unknown
            // otherwise.
            if (!Trouver && Element.Valeur.Trim() != "")
            {
                Tip.Append("\n");
                if (Options.DicElements.ContainsKey(Element.Valeur))
                {
                    Tip.Append(VTooltip.CoulorRed);
                    string Text = string.Format("{0} - ", Element.Valeur);
                    Tip.AppendFormat(Text);
                    Tip.Append(Options.DicElements[Element.Valeur].Nom);
                    if (Options.DicElements[Element.Valeur].Description != "")
                    {
                        Tip.Append("\n");
                        Tip.Append(VTooltip.CoulorRed);
                        Tip.Append(VTooltip.Italique);
                        Tip.Append(" ".PadLeft(5));
                        Tip.Append(Options.DicElements[Element.Valeur].Description);
                    }
                }
                else
                {
                    Tip.Append(VTooltip.CoulorRed);
                    Tip.AppendFormat("{0} - {1}", Element.Valeur, LoadPack.Translate("Code inconnu"));
                }

            }
        }
        /// <summary>
        /// recherche le nom d'un item
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        public string GetNom(BListViewItem Item)
        {
            // Uses the same type order as ToolTip, with Segment tested before BloqueSegment.
            // Segments and blocks return their help Nom, while sub-segments and elements with help
            // return their Description.
            object SSSE = Item.data[_TailleLigne - 1].donnee;
            if (SSSE is Segment)
            {
                Segment Info = (Segment)SSSE;
                AideSegment AS = _NextGenEDI.RetourInfo(Info);
                if (AS == null)
                    return LoadPack.Translate("Segment inconnu");

                return AS.Nom;
            }
            else if (SSSE is BloqueSegment)
            {
                BloqueSegment Info = (BloqueSegment)SSSE;
                AideBloqueSegment ABS = _NextGenEDI.RetourInfo((BloqueSegment)SSSE);
                if (ABS == null)
                    return LoadPack.Translate("Bloque Segment inconnu");

                return ABS.Nom;
            }
            else if (SSSE is SousSegment)
            {
                SousSegment Info = (SousSegment)SSSE;
                AideSousSegment ASS = _NextGenEDI.RetourInfo(Info);
                if (ASS == null)
                    return LoadPack.Translate("Sous-Segment inconnu");

                return ASS.Description;
            }
            else if (SSSE is Element)
            {
                Element Info = (Element)SSSE;
                AideElement AE = _NextGenEDI.RetourInfo(Info);
                if (AE == null)
                {
                    // An element without help falls back to the name of its code list. It is
                    // labelled unknown only when both lookups fail.
                    Options Option = _NextGenEDI.RetourInfoOptions(Info);
                    if (Option == null)
                        return LoadPack.Translate("Elément inconnu");

                    return Option.Nom;
                }
                else
                {
                    return AE.Description;
                }
            }

            return "";
        }
        #endregion

        #region Construction de la liste à droite
        /// <summary>
        /// Construction de la liste à droite
        /// </summary>
        /// <param name="ListView"></param>
        /// <param name="BrowseOrdre"></param>
        /// <param name="ReCalculOrdre"></param>
        public void CalculListCSV(BListView ListView, BrowseOrdre BrowseOrdre, bool ReCalculOrdre)
        {
            // Nothing can be built before Construction has stored an analysis.
            if (_Analyse == null) return; // L'analyse n'a pas été faite
            try
            {
                // CSV rows are computed first. When there are none, the list is cleared and the
                // method stops, without saving widths or updating BrowseOrdre.
                List<string[]> TableauCSV = CalculCSV(_Analyse);
                if (TableauCSV.Count == 0)
                {
                    ListView.BeginUpdate();
                    try
                    {
                        ListView.Columns.Clear();
                        ListView.Items.Clear();
                    }
                    finally { ListView.EndUpdate(); }
                    return;
                }
                ListView.BeginUpdate();
                try
                {
                    // Current widths are saved before the columns are cleared, so widths set by
                    // the user survive the rebuild.
                    for (int Compte = 0; Compte < ListView.Columns.Count; Compte++)
                    {
                        if (_Taillec.Count <= Compte)
                            _Taillec.Add(0);
                        _Taillec[Compte] = ListView.Columns[Compte].Width;
                    }
                    ListView.Columns.Clear();
                    ListView.Items.Clear();

                    // One column per export position, titled from 1 ("Position : 1"). The default
                    // width of 90 is replaced by any remembered width for that position.
                    for (int Compte = 0; Compte < _NextGenEDI.GetCountExport(); Compte++)
                    {
                        BColumnHeader Column = new BColumnHeader();
                        Column.Tag = null;
                        Column.Width = 90;
                        Column.Text = LoadPack.StringFormat("Position : {0}", Compte + 1);
                        Column.FormatChamp = ColumnCasing.maj;
                        ListView.Columns.Add(Column);
                        
                        if (_Taillec.Count > Compte)
                            ListView.Columns[Compte].Width = _Taillec[Compte];
                    }

                    List<string[]> TableauCalculSmall = new List<string[]>();
                    // Builds the [label, tag key] pairs that BrowseOrdre offers for reordering,
                    // following the original tag order. Tags without options are skipped.
                    foreach (string s in _NextGenEDI.GetEnumerableOrdreOriginal())
                    {
                        TagOptions Opt = _NextGenEDI.GetTagOptions(s);
                        if (Opt != null)
                        {
                            string NomCode = "";
                            string Nom = "";

                            // The data tag is formatted in code/description form (ForceDesc true),
                            // while the info tags show their value and the option name.
                            if (Opt.Donnee.Code != "")
                                _FormatNomElement(Opt.Donnee, ref NomCode, ref Nom, true);

                            foreach (Infos Inf in Opt.InfoTags)
                                _FormatNomElement(Inf, ref NomCode, ref Nom, false);

                            // Each part added by _FormatNomElement starts with " - ". Cutting two
                            // characters leaves a leading space, which the later Trim removes. For
                            // example, " - 3035 - BY" becomes " 3035 - BY". The length check also
                            // protects strings that are still empty.
                            if (NomCode.Length > 2)
                                NomCode = NomCode.Substring(2);
                            if (Nom.Length > 2)
                                Nom = Nom.Substring(2);

                            string[] t = new string[2];
                            t[0] = string.Format("{0} : {1}", NomCode, Nom).Trim();
                            t[1] = s;
                            TableauCalculSmall.Add(t);
                        }
                    }
                    BrowseOrdre.Liste = TableauCalculSmall;
                    // The BrowseOrdre list is regenerated only on request. SerOrdre passes false,
                    // because there the order has just come from BrowseOrdre itself.
                    if (ReCalculOrdre)
                        BrowseOrdre.GeneListeNonThread();

                    // One header row per group of tags. Each tag's label goes into the column at
                    // its SousOrdre, which the code expects to be below GetCountExport.
                    foreach (List<string> SousSegments in _NextGenEDI.GetEnumerableOrdre())
                    {
                        BListViewItem LVI = new BListViewItem(_NextGenEDI.GetCountExport());
                        ListView.Items.Add(LVI);


                        foreach (string s in SousSegments)
                        {
                            TagOptions Opt = _NextGenEDI.GetTagOptions(s);
                            if (Opt != null)
                            {
                                string NomCode = "";
                                string Nom = "";

                                if (Opt.Donnee.Code != "")
                                    _FormatNomElement(Opt.Donnee, ref NomCode, ref Nom, true);

                                foreach (Infos Inf in Opt.InfoTags)
                                    _FormatNomElement(Inf, ref NomCode, ref Nom, false);

                                if (NomCode.Length > 2)
                                    NomCode = NomCode.Substring(2);
                                if (Nom.Length > 2)
                                    Nom = Nom.Substring(2);

                                LVI.data[Opt.SousOrdre].donnee = string.Format("{0} : {1}", NomCode, Nom).Trim();
                                LVI.data[Opt.SousOrdre].Apparence = 1;
                            }
                        }
                        // If no tag filled column 0, the header row is given the line-tag label.
                        if (LVI.data.Length > 0 && LVI.data[0].donnee == null)
                        {
                            LVI.data[0].donnee = LoadPack.Translate("Tag de lignes");
                            LVI.data[0].Apparence = 1;
                        }
                    }

                    // Data rows follow the header rows. Each CSV row fills its cells from column 0
                    // and needs no more entries than GetCountExport.
                    foreach (string[] ss in TableauCSV)
                    {
                        BListViewItem LVI = new BListViewItem(_NextGenEDI.GetCountExport());
                        ListView.Items.Add(LVI);
                        for (int Compte = 0; Compte < ss.Length; Compte++)
                        {
                            LVI.data[Compte].donnee = ss[Compte];
                        }
                    }
                }
                finally { ListView.EndUpdate(); }
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown. EndUpdate has already run in the finally
                // block, and the list may be left partly filled.
                ULog.AppLog.Error(ex);
            }
        }
        private void _FormatNomElement(Infos Infos, ref string TextCode, ref string TextDesc, bool ForceDesc)
        {
            // The separator is added before each part, and the caller strips the first one.
            TextCode = TextCode + " - ";
            TextDesc = TextDesc + " - ";

            Options Option = _NextGenEDI.RetourInfoOptions(Infos.Code);
            // With no code list, or when forced, the code part is the element code and the text
            // part is the element's help description. Otherwise the code part is the tag's value
            // and the text part is the option's name for that value, or an unknown-field message
            // naming the value, the code and the list.
            if (Option == null || ForceDesc)
            {
                TextCode = TextCode + Infos.Code;
                AideElement Element = _NextGenEDI.RetourInfoElement(Infos.Code);
                if (Element == null)
                {
                    TextDesc = TextDesc + LoadPack.StringFormat("Elément {0} inconnu", Infos.Code);
                }
                else
                {
                    TextDesc = TextDesc + Element.Description;
                }
            }
            else
            {
                if (!Option.DicElements.ContainsKey(Infos.Valeur))
                {
                    TextCode = TextCode + Infos.Valeur;
                    TextDesc = TextDesc + LoadPack.StringFormat("Le champs {1} de l'élement {0} {2} est inconnu", Infos.Code, Infos.Valeur, Option.Nom);
                }
                else
                {
                    TextCode = TextCode + Infos.Valeur;
                    TextDesc = TextDesc + Option.DicElements[Infos.Valeur].Nom;
                }
            }
        }

        /// <summary>
        /// Recomputed on every call, with nothing cached here. CalculListCSV calls it on each
        /// rebuild.
        /// </summary>
        public List<string[]> CalculCSV(List<BloqueSegment> ListeAnalyse)
        {
            return _NextGenEDI.CalculCSV(ListeAnalyse);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Converti la donnée en export ou non
        /// </summary>
        /// <param name="Item"></param>
        public void AddRemove(BListViewItem Item)
        {
            // Elements toggle their export state. Segments are matched first and ignored, so only
            // plain blocks reach the new-line toggle, which uses the field name shown in the value
            // cell.
            object o = Item.data[_TailleLigne - 1].donnee;
            if (o is Element)
            {
                Element e = (Element)Item.data[_TailleLigne - 1].donnee;
                _NextGenEDI.AddRemoveDonnee(e);
            }
            else if (o is Segment) { /* Impossible de faire l'action */ }
            else if (o is BloqueSegment)
            {
                BloqueSegment Segment = (BloqueSegment)Item.data[_TailleLigne - 1].donnee;
                _NextGenEDI.AddRemoveNewLigne(Segment, (string)Item.data[_IndexValue].donnee);
            }
        }
        /// <summary>
        /// Changer le nom de la colonne
        /// </summary>
        /// <param name="Item"></param>
        /// <param name="Champ"></param>
        /// <param name="ListViewDonnee"></param>
        public void SetChampNewLigne(BListViewItem Item, string Champ, BListView ListViewDonnee, BListView ListView, BrowseOrdre BrowseOrdre)
        {
            // A null field name is treated as empty, so the comparisons and ToUpper below always
            // have a string to work on.
            if (Champ == null) Champ = "";

            object o = Item.data[_TailleLigne - 1].donnee;
            if (o is Element)
            {
                Element e = (Element)Item.data[_TailleLigne - 1].donnee;
                // The returned flag decides the error style of the info cell. The right-hand list
                // and the BrowseOrdre list are rebuilt right after the change.
                bool Haserror = _NextGenEDI.SetChampNewTypeColonne(e, Champ);
                CalculListCSV(ListView, BrowseOrdre, true);

                // Every left-hand row for the same element, matched by short key, gets the
                // upper-cased name, the current export icon and either the error style or style 0.
                string CleTest = e.GetKeyShort();
                foreach (BListViewItem b in ListViewDonnee.Items)
                {
                    object obj = b.data[_TailleLigne - 1].donnee;
                    if (obj is IBloque)
                    {
                        if ((obj as IBloque).GetKeyShort() == CleTest)
                        {
                            b.data[_IndexInfo].donnee = Champ.ToUpper();
                            b.data[_IndexValue].Apparence = _NextGenEDI.IsExport(e) ? _StyleIconeSelect : _StyleIconeNonSelect;
                            if (Haserror)
                                b.data[_IndexInfo].Apparence = _StyleErreur;
                            else
                                b.data[_IndexInfo].Apparence = 0;
                        }
                    }
                }
            }
            else if (o is Segment) 
            {
                // On a segment, only the BGM segment does anything: it sets the default new-line
                // field.
                if ((o as Segment).Code == NextGenEDI.SegmentBGM)
                {
                    _NextGenEDI.SetChampNewLigneDefaut(Champ);
                    CalculListCSV(ListView, BrowseOrdre, true);
                    ListView.Invalidate();
                }
            }
            else if (o is BloqueSegment)
            {
                BloqueSegment Segment = (BloqueSegment)Item.data[_TailleLigne - 1].donnee;
                // After the change, the value cell of every row of the same block, matched by
                // short key, is updated to show the new field name.
                _NextGenEDI.SetChampNewLigne(Segment, Champ);
                CalculListCSV(ListView, BrowseOrdre, true);

                string CleTest = Segment.GetKeyShort();
                foreach (BListViewItem b in ListViewDonnee.Items)
                {
                    object obj = b.data[_TailleLigne - 1].donnee;
                    if (obj is IBloque)
                    {
                        if ((obj as IBloque).GetKeyShort() == CleTest)
                            b.data[_IndexValue].donnee = Champ;
                    }
                }
                ListView.Invalidate();
            }
        }
        /// <summary>
        /// Changer l'état d'exportation
        /// </summary>
        /// <param name="ListViewDonnee"></param>
        /// <param name="ListView"></param>
        /// <param name="PosIndex"></param>
        public void CommentOnExporte(BListView ListViewDonnee, BListView ListView, BrowseOrdre BrowseOrdre, int PosIndex)
        {
            // Acts only when the previously selected column is the one given, so clicks elsewhere
            // in the row are ignored. Any edit in progress is cancelled first.
            if (ListViewDonnee.PreColSelect == PosIndex)
            {
                ListViewDonnee.AnnuleSaisie();

                BListViewItem Item = ListViewDonnee.Items[ListViewDonnee.PreSelect];

                // Rows still showing the empty icon cannot be toggled.
                if (Item.data[_IndexValue].Apparence != _StyleIconeVide)
                {
                    IBloque i = Item.data[_TailleLigne - 1].donnee as IBloque;

                    string Cle = i.GetKeyLong();
                    int Style = Item.data[_IndexValue].Apparence;
                    // An export icon toggles between selected and not selected. Any other style
                    // moves along the new-line cycle OFF, On, RetourOn, OFF. For example, On
                    // becomes RetourOn.
                    if (Style == _StyleIconeNonSelect || Style == _StyleIconeSelect)
                        Style = Style == _StyleIconeNonSelect ? _StyleIconeSelect : _StyleIconeNonSelect;
                    else
                        Style = Style == _StyleNewLigneOFF ? _StyleNewLigneOn : (Style == _StyleNewLigneOn ? _StyleNewLigneRetourOn : _StyleNewLigneOFF);
                    // The new style is written before AddRemove runs. For blocks, AddRemove then
                    // reads the field name from the value cell.
                    Item.data[_IndexValue].Apparence = Style;

                    AddRemove(Item);
                    // The key is read again after AddRemove, so the rows updated below are matched
                    // against the key as it stands after the change.
                    Cle = i.GetKeyLong();

                    CalculListCSV(ListView, BrowseOrdre, true);

                    // Every row that shares the long key gets the same style, so repeated
                    // occurrences of one element or block stay consistent.
                    foreach (BListViewItem b in ListViewDonnee.Items)
                    {
                        object o = b.data[_TailleLigne - 1].donnee;
                        if (o is IBloque && (o as IBloque).GetKeyLong() == Cle)
                            b.data[_IndexValue].Apparence = Style;
                    }

                    ListViewDonnee.Invalidate();
                }
            }
        }
        /// <summary>
        /// SerOrdre pour BrowseOrdre
        /// </summary>
        /// <param name="ListView"></param>
        /// <param name="BrowseOrdre"></param>
        /// <param name="Cle"></param>
        /// <param name="Index"></param>
        public void SerOrdre(BListView ListView, BrowseOrdre BrowseOrdre, string Cle, int Index)
        {
            // The new order is stored in NextGenEDI. The rebuild below passes false, so the
            // BrowseOrdre list that requested the change is not regenerated.
            _NextGenEDI.SerOrdre(Cle, Index);
            CalculListCSV(ListView, BrowseOrdre, false);
        }
        #endregion
    }
}
