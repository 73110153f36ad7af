/*
 * Builds a manual import of models: the entries of the importer's model dictionary are listed as a
 * tree of code, criterion and size rows, the user selects some, edits their shared attributes and
 * prices, and then runs the importer on them. Each selection change refills _ListeModele, and
 * _AffichageSaisie merges that selection into one view, blanking every field on which the selected
 * models disagree. Edit handlers write each change back into every selected model, and
 * _ActiveModif mutes them while the view is being filled. The import button copies the visible
 * fields once more, then a Traitment calls RechercheExistant for each model under the lock on
 * _ListeModele, drops the entries flagged DejaImporter and rebuilds the tree.
 */
using AvForm;
using AvTextBox;
using DesignProgress;
using LienSGBDM;
using LienSGBDM.UIs;
using Listes;
using LoadResources;
using Parametrage;
using mellaNia.Common;
using mellaNia.Importateur;
using RepCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;
using TemplateObjet.API;
using VegaControl;
using VegaControl.Templates;
using static mellaNia.Importateur.IModeleNew;

namespace Referencier.Importateur
{
	/// <summary>
	/// The parameterless constructor only builds the controls and leaves _IModele null, so the
	/// import paths need the two-argument constructor.
	/// </summary>
	public class ImportManuel : VForm
	{
		/// <summary>
		/// Import options, read only in the constructor to fetch the rounding rule.
		/// </summary>
		private OptionImp _OptionImp;

		/// <summary>
		/// Rounding rule applied when a multiplier edit turns a purchase price into a sale price.
		/// </summary>
		private TemplateObjet.ParamsControl.TypeParametre.Arrondi _Arrondi;

		/// <summary>
		/// Importer whose DicListeModele feeds the tree and whose IExtracteur carries the
		/// connection used during the import.
		/// </summary>
		private IModeleNew _IModele;

		/// <summary>
		/// Set to false while _AffichageSaisie fills the controls, so change events raised by that
		/// filling do not write back into the models.
		/// </summary>
		private bool _ActiveModif = true;

		/// <summary>
		/// Models behind the current tree selection; cleared and refilled on each selection change,
		/// and locked both there and for the whole import loop.
		/// </summary>
		private List<StuctureModele> _ListeModele = new List<StuctureModele>();

		private IContainer components;

		private VButtonTemplate vClose;

		private VSplitContainer vSplitContainer1;

		private ListeAvecBouton listeImport;

		private VSplitContainer vSplitContainer2;

		private VPanel vPanelModele;

		private VPanel vPanelLibMod;

		private VPanel vPanelRFS;

		private VPanel vPanelCat1;

		private VPanel vPanelCat2;

		private VPanel vPanelCat3;

		private VPanel vPanelCat4;

		private VPanel vPanelLibCrit;

		private VPanel vPanelSaison;

		private VPanel vPanelCol;

		private VPanel vPanelN1;

		private VPanel vPanelN2;

		private VPanel vPanelN3;

		private VPanel vPanelN4;

		private VLabel vLabel2;

		private SchemaTextBox vLibelleModele;

		private VLabel vLabel1;

		private SchemaTextBox vLibelleCritere;

		private AvRechFile avSousFamille;

		private VLabel vLabel3;

		private VLabel vLabCat1;

		private AvRechFile avCat1;

		private SchemaTextBox schemaTextBox3;

		private VLabel vLabCat2;

		private AvRechFile avCat2;

		private VLabel vLabCat3;

		private AvRechFile avCat3;

		private VLabel vLabCat4;

		private AvRechFile avCat4;

		private VLabel vLabel8;

		private AvRechFile avSaison;

		private VLabel vLabel9;

		private AvRechFile avCollection;

		private VLabel vLabN1;

		private AvRechFile avNiveau1;

		private VLabel vLabN2;

		private AvRechFile avNiveau2;

		private VLabel vLabN3;

		private AvRechFile avNiveau3;

		private VLabel vLabN4;

		private AvRechFile avNiveau4;

		private FileSchema fileModele;

		private FileSchema fileCritmod;

		private BColumnHeader bTreeModele;

		private VButton vImportation;

		private ListeAvecBouton listePrix;

		private BColumnHeader bTaille;

		private BColumnHeader bPa;

		private BColumnHeader bMulti;

		private BColumnHeader bPV;

		private VPanel vPanelMarque;

		private AvRechFile avMarque;

		private VLabel vLabel5;

		public ImportManuel()
		{
			InitializeComponent();
		}

		public ImportManuel(IModeleNew IModele, OptionImp OptionImp)
			: this()
		{
			_IModele = IModele;
			_OptionImp = OptionImp;
			// The parameter stored under Modele / PrixHT_PrixVTTC is expected to hold an Arrondi;
			// any other type makes this cast throw.
			InfoParam infoParam = _OptionImp[TImp.Modele][OptionImportion.PrixHT_PrixVTTC];
			_Arrondi = (TemplateObjet.ParamsControl.TypeParametre.Arrondi)infoParam.Donnee;
			if (!Parametre.Params.DesignMode)
			{
				// In design mode the importer's data is not read and the tree stays empty.
				_ConstructionListe(_IModele.DicListeModele);
			}
			// Registers a numeric entry control on listePrix, used when its editable price cells
			// are typed into.
			AvRControlNumerique saisieNumerique = new AvRControlNumerique();
			listePrix.ControlSaisies.Add(saisieNumerique);
		}

		/// <summary>
		/// Numéro choisi dans une recherche ("" : aucun)
		/// </summary>
		private static long? _No(string Choix)
		{
			// Null or "" gives null and anything else goes through Convert.ToInt64, so "42" gives
			// 42 and non-numeric text throws a FormatException.
			return string.IsNullOrEmpty(Choix) ? (long?)null : Convert.ToInt64(Choix);
		}

		private void vClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Rebuilds the editing area from _ListeModele: several models are merged into one view, a
		/// single model is shown as is, and an empty selection hides everything.
		/// </summary>
		private void _AffichageSaisie()
		{
			if (!Parametre.Params.DesignMode)
			{
				listePrix.AnnuleSaisie();
				vLabCat1.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Categorie1);
				vLabCat2.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Categorie2);
				vLabCat3.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Categorie3);
				vLabCat4.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Categorie4);
				vLabN1.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Niveau1);
				vLabN2.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Niveau2);
				vLabN3.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Niveau3);
				vLabN4.Text = FormatString.Style(Parametre.CurrentUser.Params.LocalComportement.Niveau4);
				// Each optional panel is first shown or hidden from the user's settings; the
				// branches below then hide the per-criterion panels when several models are
				// selected.
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.USous_Famille, vPanelRFS);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UCategorie1, vPanelCat1);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UCategorie2, vPanelCat2);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UCategorie3, vPanelCat3);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UCategorie4, vPanelCat4);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UCollection, vPanelCol);
				_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.USaison, vPanelSaison);
				vPanelMarque.Visible = true;
				StuctureModele modeleCommun = null;
				// Several models: the criterion label and the four levels are hidden because they
				// belong to each model, and only the fields all models share keep a value.
				if (_ListeModele.Count > 1)
				{
					listePrix.SaisieBox = true;
					vPanelLibCrit.Visible = false;
					vPanelN1.Visible = false;
					vPanelN2.Visible = false;
					vPanelN3.Visible = false;
					vPanelN4.Visible = false;
					List<StuctureModele> listeModele = _ListeModele;
					bool memeCodeModele = true;
					bool pmDivergents = false;
					Dictionary<string, structureTaille> taillesParNom = null;
					// The first model seeds modeleCommun through Copie(); every later model is
					// compared against it field by field.
					foreach (StuctureModele modele in listeModele)
					{
						if (modeleCommun != null)
						{
							// Built once, on the second model, from the first model's sizes keyed
							// in lower case; when two sizes differ only by case, the first one
							// kept wins.
							if (taillesParNom == null)
							{
								taillesParNom = new Dictionary<string, structureTaille>();
								foreach (structureTaille taille in modeleCommun._Tailles.Values)
								{
									if (!taillesParNom.ContainsKey(taille.Taille.ToLower()))
									{
										taillesParNom.Add(taille.Taille.ToLower(), taille);
									}
								}
							}
							// A reference on which two selected models disagree becomes null, so
							// its lookup shows empty; for example two brands 3 and 5 leave
							// avMarque blank.
							if (modeleCommun.Marque.No != modele.Marque.No)
							{
								modeleCommun.Marque.No = null;
							}
							if (modeleCommun.Classification.No != modele.Classification.No)
							{
								modeleCommun.Classification.No = null;
							}
							if (modeleCommun.Collection.No != modele.Collection.No)
							{
								modeleCommun.Collection.No = null;
							}
							if (modeleCommun.Saison.No != modele.Saison.No)
							{
								modeleCommun.Saison.No = null;
							}
							if (modeleCommun.Categorie1.No != modele.Categorie1.No)
							{
								modeleCommun.Categorie1.No = null;
							}
							if (modeleCommun.Categorie2.No != modele.Categorie2.No)
							{
								modeleCommun.Categorie2.No = null;
							}
							if (modeleCommun.Categorie3.No != modele.Categorie3.No)
							{
								modeleCommun.Categorie3.No = null;
							}
							if (modeleCommun.Categorie4.No != modele.Categorie4.No)
							{
								modeleCommun.Categorie4.No = null;
							}
							if (modeleCommun.LibelleModele != modele.LibelleModele)
							{
								modeleCommun.LibelleModele = "";
							}
							// The model label panel is offered only if every selected model has
							// the same Code_Modele.
							if (modeleCommun.Code_Modele != modele.Code_Modele)
							{
								memeCodeModele = false;
							}
							if (!pmDivergents)
							{
								// Once two models disagree on Pm, the merged size list is emptied
								// and sizes are no longer compared for the rest of the loop.
								if (modeleCommun.Pm != modele.Pm)
								{
									modeleCommun._Tailles.Clear();
									pmDivergents = true;
								}
								else
								{
									// Sizes are matched by lower-cased name; a new name is added
									// to taillesParNom, and a price that differs between two
									// models is set to 0 on the entry held there.
									foreach (structureTaille taille in modele._Tailles.Values)
									{
										if (!taillesParNom.ContainsKey(taille.Taille.ToLower()))
										{
											taillesParNom.Add(taille.Taille.ToLower(), taille);
											continue;
										}
										// Example: size M at PCF 10 in one model and 12 in another
										// gives PCF and PA_Reel 0, while equal PV values are kept.
										if (taillesParNom[taille.Taille.ToLower()].PCF != taille.PCF)
										{
											taillesParNom[taille.Taille.ToLower()].PCF = 0m;
											taillesParNom[taille.Taille.ToLower()].PA_Reel = 0m;
										}
										if (taillesParNom[taille.Taille.ToLower()].Pv != taille.Pv)
										{
											taillesParNom[taille.Taille.ToLower()].Pv = 0m;
										}
									}
								}
							}
						}
						else
						{
							modeleCommun = modele.Copie();
						}
					}
					// Same code across the selection: the model label follows the user setting
					// like any other panel; otherwise it is hidden.
					if (memeCodeModele)
					{
						_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.ULibModeles, vPanelLibMod);
					}
					else
					{
						vPanelLibMod.Visible = false;
					}
				}
				else if (_ListeModele.Count == 1)
				{
					// With one model nothing is merged, and the levels, criterion label and model
					// label follow the user settings.
					listePrix.SaisieBox = true;
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UNiveau1, vPanelN1);
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UNiveau2, vPanelN2);
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UNiveau3, vPanelN3);
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.UNiveau4, vPanelN4);
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.ULibCritere, vPanelLibCrit);
					_AffichageSaisie(Parametre.CurrentUser.Params.LocalComportement.ULibModeles, vPanelLibMod);
					// modeleCommun is the list entry itself here, so the price normalization below
					// writes straight into that model.
					modeleCommun = _ListeModele[0];
				}
				else if (_ListeModele.Count == 0)
				{
					// Empty selection, for instance a single size row: every panel is hidden and
					// the price list is not refilled.
					listePrix.SaisieBox = false;
					foreach (Control control in vPanelModele.Controls)
					{
						control.Visible = false;
					}
					return;
				}
				// Mutes the change handlers while the controls receive the merged values.
				_ActiveModif = false;
				vLibelleModele.Text = modeleCommun.LibelleModele;
				vLibelleCritere.Text = modeleCommun.LibelleCritere;
				// Convert.ToString of a null reference gives "", so a blanked field shows an empty
				// lookup, which _No turns back into null.
				avSousFamille.Choix = Convert.ToString(modeleCommun.Classification.No);
				avSaison.Choix = Convert.ToString(modeleCommun.Saison.No);
				avCollection.Choix = Convert.ToString(modeleCommun.Collection.No);
				avCat1.Choix = Convert.ToString(modeleCommun.Categorie1.No);
				avCat2.Choix = Convert.ToString(modeleCommun.Categorie2.No);
				avCat3.Choix = Convert.ToString(modeleCommun.Categorie3.No);
				avCat4.Choix = Convert.ToString(modeleCommun.Categorie4.No);
				avMarque.Choix = Convert.ToString(modeleCommun.Marque.No);
				avNiveau1.Text = FormatString.Style(modeleCommun.Niveau1.LibellePolaris);
				avNiveau2.Text = FormatString.Style(modeleCommun.Niveau2.LibellePolaris);
				avNiveau3.Text = FormatString.Style(modeleCommun.Niveau3.LibellePolaris);
				avNiveau4.Text = FormatString.Style(modeleCommun.Niveau4.LibellePolaris);
				listePrix.BeginUpdate();
				try
				{
					listePrix.Items.Clear();
					// -1 marks "no size seen yet"; a 0 price counts as unknown and never conflicts
					// with another value.
					decimal prixAchatUnique = -1m;
					decimal prixVenteUnique = -1m;
					bool prixDifferents = false;
					foreach (structureTaille taille in modeleCommun._Tailles.Values)
					{
						// Example with PCF 10, 0, 12: 10 is kept, 0 is skipped without conflict,
						// then 12 against 10 sets prixDifferents and stops the scan.
						if (!(prixAchatUnique == -1m) && ((prixAchatUnique != taille.PCF && prixAchatUnique != decimal.Zero && taille.PCF != decimal.Zero) || (prixVenteUnique != taille.Pv && prixVenteUnique != decimal.Zero && taille.Pv != decimal.Zero)))
						{
							prixDifferents = true;
							break;
						}
						// A zero price does not replace a known one, so sizes priced 0 and 10 end
						// up with 10.
						if (prixAchatUnique == -1m || taille.PCF.GetValueOrDefault() != decimal.Zero)
						{
							prixAchatUnique = taille.PCF.GetValueOrDefault();
						}
						if (prixVenteUnique == -1m || taille.Pv.GetValueOrDefault() != decimal.Zero)
						{
							prixVenteUnique = taille.Pv.GetValueOrDefault();
						}
					}
					// A model already flagged Pm stays per size even if all its prices agree.
					modeleCommun.Pm = (prixDifferents || modeleCommun.Pm);
					if (!modeleCommun.Pm)
					{
						// Single price: every size receives the common prices, and one row without
						// a size label is shown with the size column hidden.
						foreach (structureTaille taille in modeleCommun._Tailles.Values)
						{
							taille.PCF = prixAchatUnique;
							taille.PA_Reel = prixAchatUnique;
							taille.Pv = prixVenteUnique;
						}
						BListViewItem lignePrix = new BListViewItem(4);
						lignePrix.data[0].donnee = "";
						lignePrix.data[1].donnee = prixAchatUnique;
						lignePrix.data[3].donnee = prixVenteUnique;
						// The multiplier is PV divided by PA, for example 25 / 10 gives 2.5; a
						// zero PA shows 0 instead of dividing by zero.
						if (prixAchatUnique != decimal.Zero)
						{
							lignePrix.data[2].donnee = prixVenteUnique / prixAchatUnique;
						}
						else
						{
							lignePrix.data[2].donnee = decimal.Zero;
						}
						listePrix.Items.Add(lignePrix);
						bTaille.Cacher();
					}
					else
					{
						// Per-size prices: one row per size, labelled with the size name so that
						// edits can be matched back to it.
						foreach (structureTaille taille in modeleCommun._Tailles.Values)
						{
							BListViewItem lignePrix = new BListViewItem(4);
							lignePrix.data[0].donnee = taille.Taille;
							lignePrix.data[1].donnee = taille.PCF;
							lignePrix.data[3].donnee = taille.Pv;
							if (taille.PCF != decimal.Zero)
							{
								lignePrix.data[2].donnee = taille.Pv / taille.PCF;
							}
							else
							{
								lignePrix.data[2].donnee = decimal.Zero;
							}
							listePrix.Items.Add(lignePrix);
						}
						bTaille.Montrer();
					}
					listePrix.ControlMono();
				}
				finally
				{
					listePrix.EndUpdate();
				}
				_ActiveModif = true;
			}
		}

		/// <summary>
		/// Index -1 hides the panel and any other value shows it.
		/// </summary>
		private void _AffichageSaisie(int Index, Control Control)
		{
			if (Index == -1)
			{
				Control.Visible = false;
			}
			else
			{
				Control.Visible = true;
			}
		}

		/// <summary>
		/// Shows the panel exactly when the option is true.
		/// </summary>
		private void _AffichageSaisie(bool Option, Control Control)
		{
			Control.Visible = Option;
		}

		private void listeImport_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listeImport.SelectValide())
			{
				// Takes the same lock as traitment_TraitmentProc, so the selection is not rebuilt
				// while the import loop walks it.
				lock (_ListeModele)
				{
					_ListeModele.Clear();
					List<BListViewItem> multiSelect = listeImport.GetMultiSelect();
					// A code row carries the list of its models in data[1], a criterion row
					// carries one model, and a size row carries a size, which adds nothing.
					if (multiSelect.Count == 1)
					{
						object donnee = listeImport.Items[listeImport.Selected].data[1].donnee;
						if (donnee is List<StuctureModele>)
						{
							_ListeModele.AddRange(donnee as List<StuctureModele>);
						}
						else if (donnee is StuctureModele)
						{
							_ListeModele.Add(donnee as StuctureModele);
						}
					}
					else
					{
						// With several rows selected, a model reached both through its code row
						// and through its criterion row is kept only once, by using it as a
						// dictionary key.
						Dictionary<StuctureModele, StuctureModele> modelesChoisis = new Dictionary<StuctureModele, StuctureModele>();
						foreach (BListViewItem ligne in multiSelect)
						{
							object donneeLigne = ligne.data[1].donnee;
							if (donneeLigne is List<StuctureModele>)
							{
								foreach (StuctureModele modele in donneeLigne as List<StuctureModele>)
								{
									if (!modelesChoisis.ContainsKey(modele))
									{
										modelesChoisis.Add(modele, modele);
									}
								}
							}
							else
							{
								if (!(donneeLigne is StuctureModele))
								{
									continue;
								}
								StuctureModele modele = donneeLigne as StuctureModele;
								if (!modelesChoisis.ContainsKey(modele))
								{
									modelesChoisis.Add(modele, modele);
								}
							}
						}
						_ListeModele.AddRange(modelesChoisis.Values);
					}
					_AffichageSaisie();
					return;
				}
			}
			// Nothing usable is selected: the editing area and the price list are cleared.
			listePrix.SaisieBox = false;
			foreach (Control control in vPanelModele.Controls)
			{
				control.Visible = false;
			}
			listePrix.Items.Clear();
			listePrix.Invalidate();
		}

		private void avNiveau3_DataChanged(object sender, EventArgs e)
		{
			// Levels are edited only for a single model, matching the panels that are hidden for a
			// multiple selection; the text is stored lower-cased as both supplier and internal
			// label.
			if (_ActiveModif && _ListeModele.Count == 1)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Niveau3 = new GroupRef { LibelleFourn = avNiveau3.Text.ToLower(), LibellePolaris = avNiveau3.Text.ToLower() };
				}
			}
		}

		private void avNiveau2_DataChanged(object sender, EventArgs e)
		{
			if (_ActiveModif && _ListeModele.Count == 1)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Niveau2 = new GroupRef { LibelleFourn = avNiveau2.Text.ToLower(), LibellePolaris = avNiveau2.Text.ToLower() };
				}
			}
		}

		private void avNiveau1_DataChanged(object sender, EventArgs e)
		{
			if (_ActiveModif && _ListeModele.Count == 1)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Niveau1 = new GroupRef { LibelleFourn = avNiveau1.Text.ToLower(), LibellePolaris = avNiveau1.Text.ToLower() };
				}
			}
		}

		/// <summary>
		/// The criterion label is stored lower-cased, unlike the model label below, which keeps its
		/// case.
		/// </summary>
		private void vLibelleCritere_DataChanged(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.LibelleCritere = vLibelleCritere.Text.ToLower();
				}
			}
		}

		private void vLibelleModele_DataChanged(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.LibelleModele = vLibelleModele.Text;
				}
			}
		}

		/// <summary>
		/// Handles a validated price cell; columns 0 to 3 are size, PA, multiplier and PV, and a
		/// size-only edit in column 0 is ignored.
		/// </summary>
		private void listePrix_ValideChampSaisie(object sender, EventArgsEdit e)
		{
			bool actualiserLigne = true;
			int col = e.Colonne;
			if (col != 1)
			{
				if (col != 2)
				{
					if (col != 3)
					{
						return;
					}
					{
						foreach (StuctureModele modele in _ListeModele)
						{
							foreach (structureTaille taille in modele._Tailles.Values)
							{
								// A model without Pm has one shared row, so every size takes the
								// value; otherwise only sizes named like the edited row, ignoring
								// case, do.
								if (!modele.Pm || Convert.ToString(listePrix.Items[e.Ligne].data[0].donnee).ToLower() == taille.Taille.ToLower())
								{
									taille.Pv = Convert.ToDecimal(e.ControlSaisie.Donnee);
								}
							}
						}
						return;
					}
				}
				{
					foreach (StuctureModele modele in _ListeModele)
					{
						foreach (structureTaille taille in modele._Tailles.Values)
						{
							// Each size's PV is its own PCF times the typed multiplier, rounded to
							// TailleDecimal places; for example PCF 10 × 2.5 gives 25.
							if (!modele.Pm || Convert.ToString(listePrix.Items[e.Ligne].data[0].donnee).ToLower() == taille.Taille.ToLower())
							{
								taille.Pv = _Arrondi.Round(taille.PCF.GetValueOrDefault() * Convert.ToDecimal(e.ControlSaisie.Donnee), Parametre.CurrentUser.Params.LocalComportement.TailleDecimal);
								// Only the first matching size refreshes the row's PV cell, so
								// sizes with different PAs can get PVs that differ from the one
								// shown.
								if (actualiserLigne)
								{
									listePrix.Items[e.Ligne].data[3].donnee = taille.Pv;
									listePrix.Invalidate();
									actualiserLigne = false;
								}
							}
						}
					}
					return;
				}
			}
			// Purchase price edit: PCF and PA_Reel both take the typed value.
			foreach (StuctureModele modele in _ListeModele)
			{
				{
					foreach (structureTaille taille in modele._Tailles.Values)
					{
						if (!modele.Pm || Convert.ToString(listePrix.Items[e.Ligne].data[0].donnee).ToLower() == taille.Taille.ToLower())
						{
							taille.PCF = Convert.ToDecimal(e.ControlSaisie.Donnee);
							taille.PA_Reel = Convert.ToDecimal(e.ControlSaisie.Donnee);
							// The row's multiplier is recomputed from the first matching size as
							// PV / PA, or 0 when PA is 0.
							if (actualiserLigne)
							{
								if (taille.PCF != decimal.Zero)
								{
									listePrix.Items[e.Ligne].data[2].donnee = taille.Pv / taille.PCF;
								}
								else
								{
									listePrix.Items[e.Ligne].data[2].donnee = decimal.Zero;
								}
								listePrix.Invalidate();
								actualiserLigne = false;
							}
						}
					}
					continue;
				}
			}
		}

		/// <summary>
		/// Copies the values of the visible panels into every selected model and starts the import;
		/// hidden fields keep each model's own value.
		/// </summary>
		private void vImportation_Click(object sender, EventArgs e)
		{
			foreach (StuctureModele modele in _ListeModele)
			{
				// A lookup left blank because the selected models disagreed is written back as
				// null to all of them.
				if (vPanelRFS.Visible)
				{
					modele.Classification.No = _No(avSousFamille.Choix);
				}
				if (vPanelN1.Visible)
				{
					modele.Niveau1 = new GroupRef { LibelleFourn = avNiveau1.Text.ToLower(), LibellePolaris = avNiveau1.Text.ToLower() };
				}
				if (vPanelN2.Visible)
				{
					modele.Niveau2 = new GroupRef { LibelleFourn = avNiveau2.Text.ToLower(), LibellePolaris = avNiveau2.Text.ToLower() };
				}
				if (vPanelN3.Visible)
				{
					modele.Niveau3 = new GroupRef { LibelleFourn = avNiveau3.Text.ToLower(), LibellePolaris = avNiveau3.Text.ToLower() };
				}
				if (vPanelN4.Visible)
				{
					modele.Niveau4 = new GroupRef { LibelleFourn = avNiveau4.Text.ToLower(), LibellePolaris = avNiveau4.Text.ToLower() };
				}
				if (vPanelCat1.Visible)
				{
					modele.Categorie1.No = _No(avCat1.Choix);
				}
				if (vPanelCat2.Visible)
				{
					modele.Categorie2.No = _No(avCat2.Choix);
				}
				if (vPanelCat3.Visible)
				{
					modele.Categorie3.No = _No(avCat3.Choix);
				}
				if (vPanelCat4.Visible)
				{
					modele.Categorie4.No = _No(avCat4.Choix);
				}
				if (vPanelCol.Visible)
				{
					modele.Collection.No = _No(avCollection.Choix);
				}
				if (vPanelSaison.Visible)
				{
					modele.Saison.No = _No(avSaison.Choix);
				}
				if (vPanelMarque.Visible)
				{
					modele.Marque.No = _No(avMarque.Choix);
				}
				if (vPanelLibMod.Visible)
				{
					modele.LibelleModele = vLibelleModele.Text;
				}
				if (vPanelLibCrit.Visible)
				{
					modele.LibelleCritere = vLibelleCritere.Text.ToLower();
				}
			}
			// The import runs through Traitment; traitment_TraitmentProc does the work, and
			// traitment_TraitmentComplete refreshes the tree afterwards.
			Traitment traitment = new Traitment();
			traitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(traitment_TraitmentComplete);
			traitment.TraitmentProc += new Traitment.TraitmentEventHandler(traitment_TraitmentProc);
			traitment.BeginExecute(this);
		}

		/// <summary>
		/// Takes a connection for this Traitment, hands it to the extracteur for the duration of
		/// the loop, and always releases and clears it in finally.
		/// </summary>
		private void traitment_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			lock (_ListeModele)
			{
				_IModele.IExtracteur.SqlConnection = SGBDM.ListeConnexions.GetConnection(Source);
				try
				{
					foreach (StuctureModele modele in _ListeModele)
					{
						// An exception on one model is swallowed so the remaining models are still
						// processed; each call gets a new business context from Source.
						try
						{
							_IModele.RechercheExistant(_IModele.IExtracteur.CreateContexteMetier(Source), modele, true);
						}
						catch
						{
						}
					}
					_IModele.IExtracteur.Message(LoadPack.Translate("Importation manuelle terminée"));
				}
				finally
				{
					// The connection is released only if one was set, and the field is reset so
					// later uses of the extracteur do not see it.
					if (_IModele.IExtracteur.SqlConnection != null)
					{
						SGBDM.ListeConnexions.Delock(_IModele.IExtracteur.SqlConnection);
					}
					_IModele.IExtracteur.SqlConnection = null;
				}
			}
		}

		private void traitment_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			// After a failed run the tree is left as it is.
			if (Error != null)
			{
				return;
			}
			// Keys of imported entries are collected first and removed afterwards, because
			// removing from a Dictionary while enumerating it throws.
			List<string> clesImportees = new List<string>();
			foreach (KeyValuePair<string, StuctureModele> paire in _IModele.DicListeModele)
			{
				if (paire.Value.DejaImporter)
				{
					clesImportees.Add(paire.Key);
				}
			}
			foreach (string cle in clesImportees)
			{
				_IModele.DicListeModele.Remove(cle);
			}
			// The rebuild selects row 0 when entries remain; if the dictionary is empty, the
			// editing area is cleared by hand.
			_ConstructionListe(_IModele.DicListeModele);
			if (_IModele.DicListeModele.Count == 0)
			{
				listePrix.SaisieBox = false;
				foreach (Control control in vPanelModele.Controls)
				{
					control.Visible = false;
				}
				listePrix.Items.Clear();
				listePrix.Invalidate();
			}
		}

		/// <summary>
		/// Rebuilds the tree: one parent row per run of consecutive models sharing a code, a
		/// criterion row per model under it, and a row per size under that criterion row.
		/// </summary>
		private void _ConstructionListe(Dictionary<string, StuctureModele> InfoImport)
		{
			string codeModelePrecedent = "";
			List<string> cles = new List<string>();
			foreach (string cle in InfoImport.Keys)
			{
				cles.Add(cle);
			}
			// Keys are sorted, and grouping only merges consecutive models, so models of one code
			// share a parent row only if their sorted keys are adjacent.
			cles.Sort();
			listeImport.BeginUpdate();
			try
			{
				listeImport.Items.Clear();
				BListViewItemCollection items = listeImport.Items;
				BListViewItem ligneModele = null;
				List<StuctureModele> modelesDuCode = null;
				foreach (string cle in cles)
				{
					StuctureModele modele = InfoImport[cle];
					// Codes are compared in lower case, so "AB12" and "ab12" fall under one parent
					// row.
					if (codeModelePrecedent != modele.Code_Modele.ToLower())
					{
						modelesDuCode = new List<StuctureModele>();
						// The parent row shows the code in upper case, the model label and the
						// supplier category labels, and keeps the list of its models in data[1].
						ligneModele = new BListViewItem(string.Format("{0} {1} {2}", modele.Code_Modele.ToUpper(), FormatString.Style(modele.LibelleModele), FormatString.SansChaineVide(new string[4]
						{
							FormatString.Style(modele.Categorie1.LibelleFourn),
							FormatString.Style(modele.Categorie2.LibelleFourn),
							FormatString.Style(modele.Categorie3.LibelleFourn),
							FormatString.Style(modele.Categorie4.LibelleFourn)
						})), modelesDuCode);
						items.AddTree(ligneModele);
						codeModelePrecedent = modele.Code_Modele.ToLower();
					}
					else
					{
						// Same code as the previous model: its list is taken back from the current
						// parent row.
						modelesDuCode = (ligneModele.data[1].donnee as List<StuctureModele>);
					}
					// The model is added to the list held by the parent row, so selecting that row
					// later returns every model of the code.
					modelesDuCode.Add(modele);
					BListViewItem ligneCritere = new BListViewItem(string.Format("{0} {1}", FormatString.SansChaineVide(new string[4]
					{
						FormatString.Style(modele.Niveau1.LibellePolaris),
						FormatString.Style(modele.Niveau2.LibellePolaris),
						FormatString.Style(modele.Niveau3.LibellePolaris),
						FormatString.Style(modele.Niveau4.LibellePolaris)
					}), FormatString.Style(modele.LibelleCritere)), modele);
					items.AddTree(ligneCritere, ligneModele, false);
					// Each size row shows the name, Gencod, PA and PV, and carries the size object
					// itself.
					foreach (structureTaille taille in modele._Tailles.Values)
					{
						BListViewItem ligneTaille = new BListViewItem(string.Format("{0} [{1}] PA = {2:n} PV = {3:n}", taille.Taille.ToUpper(), taille.Gencod, taille.PCF, taille.Pv), taille);
						items.AddTree(ligneTaille, ligneCritere, false);
					}
				}
			}
			finally
			{
				listeImport.EndUpdate();
			}
			listeImport.ControlMono();
			// Selecting row 0 shows the first entry, so after a rebuild the editing area is filled
			// from that row.
			if (listeImport.Items.Count > 0)
			{
				listeImport.Selected = 0;
			}
		}

		/// <summary>
		/// The lookup handlers below write the chosen number, or null when blank, into every
		/// selected model; they listen to DataValidated, while the level fields listen to
		/// DataChanged.
		/// </summary>
		private void avMarque_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Marque.No = _No(avMarque.Choix);
				}
			}
		}

		private void avCat1_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Categorie1.No = _No(avCat1.Choix);
				}
			}
		}

		private void avCat2_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Categorie2.No = _No(avCat2.Choix);
				}
			}
		}

		private void avCat3_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Categorie3.No = _No(avCat3.Choix);
				}
			}
		}

		private void avCat4_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Categorie4.No = _No(avCat4.Choix);
				}
			}
		}

		private void avCollection_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Collection.No = _No(avCollection.Choix);
				}
			}
		}

		private void avSaison_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Saison.No = _No(avSaison.Choix);
				}
			}
		}

		private void avSousFamille_DataValidated(object sender, EventArgs e)
		{
			if (_ActiveModif)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Classification.No = _No(avSousFamille.Choix);
				}
			}
		}

		/// <summary>
		/// Like the other levels, written only when exactly one model is selected.
		/// </summary>
		private void avNiveau4_DataChanged(object sender, EventArgs e)
		{
			if (_ActiveModif && _ListeModele.Count == 1)
			{
				foreach (StuctureModele modele in _ListeModele)
				{
					modele.Niveau4 = new GroupRef { LibelleFourn = avNiveau4.Text.ToLower(), LibellePolaris = avNiveau4.Text.ToLower() };
				}
			}
		}

		/// <summary>
		/// Disposes the container that holds the two FileSchema components before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: panels docked at the top in reverse order of addition, so the model
		/// label appears first, and listePrix columns in the order size, PA, multiplier, PV,
		/// matching data indices 0 to 3.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			bTreeModele = new BColumnHeader();
			listeImport = new ListeAvecBouton();
			vClose = new VButtonTemplate();
			vSplitContainer1 = new VSplitContainer();
			vSplitContainer2 = new VSplitContainer();
			vPanelModele = new VPanel();
			vPanelN4 = new VPanel();
			vLabN4 = new VLabel();
			avNiveau4 = new AvRechFile();
			vPanelN3 = new VPanel();
			vLabN3 = new VLabel();
			avNiveau3 = new AvRechFile();
			vPanelN2 = new VPanel();
			vLabN2 = new VLabel();
			avNiveau2 = new AvRechFile();
			vPanelN1 = new VPanel();
			vLabN1 = new VLabel();
			avNiveau1 = new AvRechFile();
			vPanelLibCrit = new VPanel();
			vLabel1 = new VLabel();
			vLibelleCritere = new SchemaTextBox();
			fileCritmod = new FileSchema(components);
			vPanelSaison = new VPanel();
			vLabel8 = new VLabel();
			avSaison = new AvRechFile();
			vPanelCol = new VPanel();
			vLabel9 = new VLabel();
			avCollection = new AvRechFile();
			vPanelCat4 = new VPanel();
			vLabCat4 = new VLabel();
			avCat4 = new AvRechFile();
			vPanelCat3 = new VPanel();
			vLabCat3 = new VLabel();
			avCat3 = new AvRechFile();
			vPanelCat2 = new VPanel();
			vLabCat2 = new VLabel();
			avCat2 = new AvRechFile();
			vPanelCat1 = new VPanel();
			vLabCat1 = new VLabel();
			avCat1 = new AvRechFile();
			schemaTextBox3 = new SchemaTextBox();
			vPanelMarque = new VPanel();
			avMarque = new AvRechFile();
			vLabel5 = new VLabel();
			vPanelRFS = new VPanel();
			avSousFamille = new AvRechFile();
			vLabel3 = new VLabel();
			vPanelLibMod = new VPanel();
			vLabel2 = new VLabel();
			vLibelleModele = new SchemaTextBox();
			fileModele = new FileSchema(components);
			listePrix = new ListeAvecBouton();
			bTaille = new BColumnHeader();
			bPa = new BColumnHeader();
			bMulti = new BColumnHeader();
			bPV = new BColumnHeader();
			vImportation = new VButton();
			vSplitContainer1.Panel1.SuspendLayout();
			vSplitContainer1.Panel2.SuspendLayout();
			vSplitContainer1.SuspendLayout();
			vSplitContainer2.Panel1.SuspendLayout();
			vSplitContainer2.Panel2.SuspendLayout();
			vSplitContainer2.SuspendLayout();
			vPanelModele.SuspendLayout();
			vPanelN4.SuspendLayout();
			vPanelN3.SuspendLayout();
			vPanelN2.SuspendLayout();
			vPanelN1.SuspendLayout();
			vPanelLibCrit.SuspendLayout();
			vPanelSaison.SuspendLayout();
			vPanelCol.SuspendLayout();
			vPanelCat4.SuspendLayout();
			vPanelCat3.SuspendLayout();
			vPanelCat2.SuspendLayout();
			vPanelCat1.SuspendLayout();
			vPanelMarque.SuspendLayout();
			vPanelRFS.SuspendLayout();
			vPanelLibMod.SuspendLayout();
			SuspendLayout();
			// 
			// bTreeModele
			// 
			bTreeModele.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTreeModele.ColForeColor = Color.Black;
			bTreeModele.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTreeModele.ForeColor = SystemColors.ControlText;
			bTreeModele.FormatChamp = ColumnCasing.Normal;
			bTreeModele.IconPackImg = null;
			bTreeModele.ListView = listeImport;
			bTreeModele.MargeColumn = new Rectangle(0, 0, 0, 0);
			bTreeModele.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTreeModele.Text = "Listes des modèles à importer";
			bTreeModele.Width = 590;
			// 
			// listeImport
			// 
			listeImport.ActiveLecture = false;
			listeImport.AllowDrop = true;
			listeImport.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
			listeImport.BackColor_ligne2 = SystemColors.Window;
			listeImport.BCreer = null;
			listeImport.BModifier = null;
			listeImport.BSelect = null;
			listeImport.BSupprimer = null;
			listeImport.ColorDisable = SystemColors.GrayText;
			listeImport.ColorFondTotal = SystemColors.Window;
			listeImport.ColorGrille = Color.LightGray;
			listeImport.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
			listeImport.ColorSelectContour = SystemColors.Highlight;
			listeImport.ColorSelectFond = Color.FromArgb(189, 219, 248);
			listeImport.ColorTotal = SystemColors.WindowText;
			listeImport.Columns.AddRange(new BColumnHeader[] { bTreeModele });
			listeImport.Dock = DockStyle.Fill;
			listeImport.ForeColor_ligne1 = SystemColors.WindowText;
			listeImport.ForeColor_ligne2 = SystemColors.WindowText;
			listeImport.Location = new Point(0, 0);
			listeImport.MonoLecture = true;
			listeImport.MultiSelect = true;
			listeImport.Name = "listeImport";
			listeImport.Quarantaine = false;
			listeImport.SelectNiveauTree = 0;
			listeImport.Size = new Size(620, 120);
			listeImport.TabIndex = 0;
			listeImport.TailleHeader = 20;
			listeImport.Tailleligne = 18;
			listeImport.TailleSupHeader = 20;
			listeImport.Text = "listeImport1";
			vToolTip.SetToolTip(listeImport, "");
			listeImport.TreeColumn = bTreeModele;
			listeImport.TypeFormSaisie = "";
			listeImport.SelectedIndexChanged += new BListView.PSelectedIndexChanged(listeImport_SelectedIndexChanged);
			// 
			// vClose
			// 
			vClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			vClose.ButtonTemplate = VButtonTemplateType.Fermer;
			vClose.DialogResult = DialogResult.Cancel;
			vClose.IconSize = 32;
			vClose.Image = null;
			vClose.ImageAlign = ContentAlignment.MiddleLeft;
			vClose.ImageFromIconPack = "Fermer";
			vClose.Location = new Point(557, 560);
			vClose.MultiLineLabel = true;
			vClose.Name = "vClose";
			vClose.Size = new Size(75, 23);
			vClose.TabIndex = 2;
			vClose.Text = "&Fermer";
			vToolTip.SetToolTip(vClose, "Ferme la fenêtre");
			vClose.UseVisualStyleBackColor = true;
			vClose.Click += new EventHandler(vClose_Click);
			// 
			// vSplitContainer1
			// 
			vSplitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			vSplitContainer1.BackColor = SystemColors.Control;
			vSplitContainer1.Location = new Point(12, 12);
			vSplitContainer1.Name = "vSplitContainer1";
			vSplitContainer1.Orientation = Orientation.Horizontal;
			vSplitContainer1.Panel1.BackColor = SystemColors.Control;
			vSplitContainer1.Panel1.Controls.Add(listeImport);
			vToolTip.SetToolTip(vSplitContainer1.Panel1, "");
			vSplitContainer1.Panel2.BackColor = SystemColors.Control;
			vSplitContainer1.Panel2.Controls.Add(vSplitContainer2);
			vToolTip.SetToolTip(vSplitContainer1.Panel2, "");
			vSplitContainer1.Size = new Size(620, 542);
			vSplitContainer1.SplitterDistance = 120;
			vSplitContainer1.TabIndex = 0;
			vSplitContainer1.TabStop = false;
			vToolTip.SetToolTip(vSplitContainer1, "");
			// 
			// vSplitContainer2
			// 
			vSplitContainer2.Action = false;
			vSplitContainer2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			vSplitContainer2.BackColor = SystemColors.Control;
			vSplitContainer2.Location = new Point(0, 3);
			vSplitContainer2.Name = "vSplitContainer2";
			vSplitContainer2.Panel1.BackColor = SystemColors.Control;
			vSplitContainer2.Panel1.Controls.Add(vPanelModele);
			vToolTip.SetToolTip(vSplitContainer2.Panel1, "");
			vSplitContainer2.Panel2.BackColor = SystemColors.Control;
			vSplitContainer2.Panel2.Controls.Add(listePrix);
			vToolTip.SetToolTip(vSplitContainer2.Panel2, "");
			vSplitContainer2.SavOrientation = false;
			vSplitContainer2.Size = new Size(620, 415);
			vSplitContainer2.SplitterDistance = 308;
			vSplitContainer2.TabIndex = 1;
			vSplitContainer2.TabStop = false;
			vToolTip.SetToolTip(vSplitContainer2, "");
			// 
			// vPanelModele
			// 
			vPanelModele.AutoScroll = true;
			vPanelModele.BackColor = SystemColors.Control;
			vPanelModele.Controls.Add(vPanelN4);
			vPanelModele.Controls.Add(vPanelN3);
			vPanelModele.Controls.Add(vPanelN2);
			vPanelModele.Controls.Add(vPanelN1);
			vPanelModele.Controls.Add(vPanelLibCrit);
			vPanelModele.Controls.Add(vPanelSaison);
			vPanelModele.Controls.Add(vPanelCol);
			vPanelModele.Controls.Add(vPanelCat4);
			vPanelModele.Controls.Add(vPanelCat3);
			vPanelModele.Controls.Add(vPanelCat2);
			vPanelModele.Controls.Add(vPanelCat1);
			vPanelModele.Controls.Add(vPanelMarque);
			vPanelModele.Controls.Add(vPanelRFS);
			vPanelModele.Controls.Add(vPanelLibMod);
			vPanelModele.Dock = DockStyle.Fill;
			vPanelModele.Location = new Point(0, 0);
			vPanelModele.Name = "vPanelModele";
			vPanelModele.Size = new Size(308, 415);
			vPanelModele.TabIndex = 0;
			vToolTip.SetToolTip(vPanelModele, "");
			// 
			// vPanelN4
			// 
			vPanelN4.BackColor = SystemColors.Control;
			vPanelN4.Controls.Add(vLabN4);
			vPanelN4.Controls.Add(avNiveau4);
			vPanelN4.Dock = DockStyle.Top;
			vPanelN4.Location = new Point(0, 338);
			vPanelN4.Name = "vPanelN4";
			vPanelN4.Size = new Size(308, 26);
			vPanelN4.TabIndex = 13;
			vToolTip.SetToolTip(vPanelN4, "");
			// 
			// vLabN4
			// 
			vLabN4.BackColor = SystemColors.Control;
			vLabN4.ForeColor = SystemColors.WindowText;
			vLabN4.Location = new Point(3, 1);
			vLabN4.Name = "vLabN4";
			vLabN4.Size = new Size(74, 20);
			vLabN4.TabIndex = 0;
			vLabN4.Text = "Niveau 4";
			vLabN4.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabN4, "");
			// 
			// avNiveau4
			// 
			avNiveau4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avNiveau4.BackColor = SystemColors.Control;
			avNiveau4.FormSize = new Size(0, 0);
			avNiveau4.IgnoreRef = "";
			avNiveau4.Location = new Point(95, 1);
			avNiveau4.Name = "avNiveau4";
			avNiveau4.Size = new Size(209, 21);
			avNiveau4.TabIndex = 1;
			avNiveau4.TableToUse = AvRechFile.table.niveau4;
			vToolTip.SetToolTip(avNiveau4, "");
			avNiveau4.DataChanged += new EventHandler(avNiveau4_DataChanged);
			// 
			// vPanelN3
			// 
			vPanelN3.BackColor = SystemColors.Control;
			vPanelN3.Controls.Add(vLabN3);
			vPanelN3.Controls.Add(avNiveau3);
			vPanelN3.Dock = DockStyle.Top;
			vPanelN3.Location = new Point(0, 312);
			vPanelN3.Name = "vPanelN3";
			vPanelN3.Size = new Size(308, 26);
			vPanelN3.TabIndex = 12;
			vToolTip.SetToolTip(vPanelN3, "");
			// 
			// vLabN3
			// 
			vLabN3.BackColor = SystemColors.Control;
			vLabN3.ForeColor = SystemColors.WindowText;
			vLabN3.Location = new Point(3, 1);
			vLabN3.Name = "vLabN3";
			vLabN3.Size = new Size(74, 20);
			vLabN3.TabIndex = 0;
			vLabN3.Text = "Niveau 3";
			vLabN3.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabN3, "");
			// 
			// avNiveau3
			// 
			avNiveau3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avNiveau3.BackColor = SystemColors.Control;
			avNiveau3.FormSize = new Size(0, 0);
			avNiveau3.IgnoreRef = "";
			avNiveau3.Location = new Point(95, 1);
			avNiveau3.Name = "avNiveau3";
			avNiveau3.Size = new Size(209, 21);
			avNiveau3.TabIndex = 1;
			avNiveau3.TableToUse = AvRechFile.table.niveau3;
			vToolTip.SetToolTip(avNiveau3, "");
			avNiveau3.DataChanged += new EventHandler(avNiveau3_DataChanged);
			// 
			// vPanelN2
			// 
			vPanelN2.BackColor = SystemColors.Control;
			vPanelN2.Controls.Add(vLabN2);
			vPanelN2.Controls.Add(avNiveau2);
			vPanelN2.Dock = DockStyle.Top;
			vPanelN2.Location = new Point(0, 286);
			vPanelN2.Name = "vPanelN2";
			vPanelN2.Size = new Size(308, 26);
			vPanelN2.TabIndex = 11;
			vToolTip.SetToolTip(vPanelN2, "");
			// 
			// vLabN2
			// 
			vLabN2.BackColor = SystemColors.Control;
			vLabN2.ForeColor = SystemColors.WindowText;
			vLabN2.Location = new Point(3, 1);
			vLabN2.Name = "vLabN2";
			vLabN2.Size = new Size(74, 20);
			vLabN2.TabIndex = 0;
			vLabN2.Text = "Niveau 2";
			vLabN2.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabN2, "");
			// 
			// avNiveau2
			// 
			avNiveau2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avNiveau2.BackColor = SystemColors.Control;
			avNiveau2.FormSize = new Size(0, 0);
			avNiveau2.IgnoreRef = "";
			avNiveau2.Location = new Point(95, 1);
			avNiveau2.Name = "avNiveau2";
			avNiveau2.Size = new Size(209, 21);
			avNiveau2.TabIndex = 1;
			avNiveau2.TableToUse = AvRechFile.table.niveau2;
			vToolTip.SetToolTip(avNiveau2, "");
			avNiveau2.DataChanged += new EventHandler(avNiveau2_DataChanged);
			// 
			// vPanelN1
			// 
			vPanelN1.BackColor = SystemColors.Control;
			vPanelN1.Controls.Add(vLabN1);
			vPanelN1.Controls.Add(avNiveau1);
			vPanelN1.Dock = DockStyle.Top;
			vPanelN1.Location = new Point(0, 260);
			vPanelN1.Name = "vPanelN1";
			vPanelN1.Size = new Size(308, 26);
			vPanelN1.TabIndex = 10;
			vToolTip.SetToolTip(vPanelN1, "");
			// 
			// vLabN1
			// 
			vLabN1.BackColor = SystemColors.Control;
			vLabN1.ForeColor = SystemColors.WindowText;
			vLabN1.Location = new Point(3, 1);
			vLabN1.Name = "vLabN1";
			vLabN1.Size = new Size(74, 20);
			vLabN1.TabIndex = 0;
			vLabN1.Text = "Niveau 1";
			vLabN1.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabN1, "");
			// 
			// avNiveau1
			// 
			avNiveau1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avNiveau1.BackColor = SystemColors.Control;
			avNiveau1.FormSize = new Size(0, 0);
			avNiveau1.IgnoreRef = "";
			avNiveau1.Location = new Point(95, 1);
			avNiveau1.Name = "avNiveau1";
			avNiveau1.Size = new Size(209, 21);
			avNiveau1.TabIndex = 1;
			avNiveau1.TableToUse = AvRechFile.table.niveau1;
			vToolTip.SetToolTip(avNiveau1, "");
			avNiveau1.DataChanged += new EventHandler(avNiveau1_DataChanged);
			// 
			// vPanelLibCrit
			// 
			vPanelLibCrit.BackColor = SystemColors.Control;
			vPanelLibCrit.Controls.Add(vLabel1);
			vPanelLibCrit.Controls.Add(vLibelleCritere);
			vPanelLibCrit.Dock = DockStyle.Top;
			vPanelLibCrit.Location = new Point(0, 234);
			vPanelLibCrit.Name = "vPanelLibCrit";
			vPanelLibCrit.Size = new Size(308, 26);
			vPanelLibCrit.TabIndex = 9;
			vToolTip.SetToolTip(vPanelLibCrit, "");
			// 
			// vLabel1
			// 
			vLabel1.AutoSize = true;
			vLabel1.BackColor = SystemColors.Control;
			vLabel1.ForeColor = SystemColors.WindowText;
			vLabel1.Location = new Point(3, 3);
			vLabel1.Name = "vLabel1";
			vLabel1.Size = new Size(69, 13);
			vLabel1.TabIndex = 0;
			vLabel1.Text = "Libellé critère";
			vToolTip.SetToolTip(vLabel1, "");
			// 
			// vLibelleCritere
			// 
			vLibelleCritere.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			vLibelleCritere.FileSchema = fileCritmod;
			vLibelleCritere.ForceColor = false;
			vLibelleCritere.Location = new Point(95, 0);
			vLibelleCritere.Name = "vLibelleCritere";
			vLibelleCritere.Size = new Size(209, 20);
			vLibelleCritere.TabIndex = 1;
			vToolTip.SetToolTip(vLibelleCritere, "");
			vLibelleCritere.DataChanged += new EventHandler(vLibelleCritere_DataChanged);
			// 
			// fileCritmod
			// 
			fileCritmod.Table = "critmod";
			// 
			// vPanelSaison
			// 
			vPanelSaison.BackColor = SystemColors.Control;
			vPanelSaison.Controls.Add(vLabel8);
			vPanelSaison.Controls.Add(avSaison);
			vPanelSaison.Dock = DockStyle.Top;
			vPanelSaison.Location = new Point(0, 208);
			vPanelSaison.Name = "vPanelSaison";
			vPanelSaison.Size = new Size(308, 26);
			vPanelSaison.TabIndex = 8;
			vToolTip.SetToolTip(vPanelSaison, "");
			// 
			// vLabel8
			// 
			vLabel8.BackColor = SystemColors.Control;
			vLabel8.ForeColor = SystemColors.WindowText;
			vLabel8.Location = new Point(3, 1);
			vLabel8.Name = "vLabel8";
			vLabel8.Size = new Size(74, 20);
			vLabel8.TabIndex = 0;
			vLabel8.Text = "Saison";
			vLabel8.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabel8, "");
			// 
			// avSaison
			// 
			avSaison.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avSaison.BackColor = SystemColors.Control;
			avSaison.FormSize = new Size(0, 0);
			avSaison.IgnoreRef = "";
			avSaison.Location = new Point(95, 1);
			avSaison.Name = "avSaison";
			avSaison.Size = new Size(209, 21);
			avSaison.TabIndex = 1;
			avSaison.TableToUse = AvRechFile.table.saison;
			vToolTip.SetToolTip(avSaison, "");
			avSaison.DataValidated += new EventHandler(avSaison_DataValidated);
			// 
			// vPanelCol
			// 
			vPanelCol.BackColor = SystemColors.Control;
			vPanelCol.Controls.Add(vLabel9);
			vPanelCol.Controls.Add(avCollection);
			vPanelCol.Dock = DockStyle.Top;
			vPanelCol.Location = new Point(0, 182);
			vPanelCol.Name = "vPanelCol";
			vPanelCol.Size = new Size(308, 26);
			vPanelCol.TabIndex = 7;
			vToolTip.SetToolTip(vPanelCol, "");
			// 
			// vLabel9
			// 
			vLabel9.BackColor = SystemColors.Control;
			vLabel9.ForeColor = SystemColors.WindowText;
			vLabel9.Location = new Point(3, 1);
			vLabel9.Name = "vLabel9";
			vLabel9.Size = new Size(74, 20);
			vLabel9.TabIndex = 0;
			vLabel9.Text = "Collection";
			vLabel9.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabel9, "");
			// 
			// avCollection
			// 
			avCollection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avCollection.BackColor = SystemColors.Control;
			avCollection.FormSize = new Size(0, 0);
			avCollection.IgnoreRef = "";
			avCollection.Location = new Point(95, 1);
			avCollection.Name = "avCollection";
			avCollection.Size = new Size(209, 21);
			avCollection.TabIndex = 1;
			avCollection.TableToUse = AvRechFile.table.collection;
			vToolTip.SetToolTip(avCollection, "");
			avCollection.DataValidated += new EventHandler(avCollection_DataValidated);
			// 
			// vPanelCat4
			// 
			vPanelCat4.BackColor = SystemColors.Control;
			vPanelCat4.Controls.Add(vLabCat4);
			vPanelCat4.Controls.Add(avCat4);
			vPanelCat4.Dock = DockStyle.Top;
			vPanelCat4.Location = new Point(0, 156);
			vPanelCat4.Name = "vPanelCat4";
			vPanelCat4.Size = new Size(308, 26);
			vPanelCat4.TabIndex = 6;
			vToolTip.SetToolTip(vPanelCat4, "");
			// 
			// vLabCat4
			// 
			vLabCat4.BackColor = SystemColors.Control;
			vLabCat4.ForeColor = SystemColors.WindowText;
			vLabCat4.Location = new Point(3, 1);
			vLabCat4.Name = "vLabCat4";
			vLabCat4.Size = new Size(74, 20);
			vLabCat4.TabIndex = 0;
			vLabCat4.Text = "Catégorie 4 ";
			vLabCat4.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabCat4, "");
			// 
			// avCat4
			// 
			avCat4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avCat4.BackColor = SystemColors.Control;
			avCat4.FormSize = new Size(0, 0);
			avCat4.IgnoreRef = "";
			avCat4.Location = new Point(95, 1);
			avCat4.Name = "avCat4";
			avCat4.Size = new Size(209, 21);
			avCat4.TabIndex = 1;
			avCat4.TableToUse = AvRechFile.table.categorie4;
			vToolTip.SetToolTip(avCat4, "");
			avCat4.DataValidated += new EventHandler(avCat4_DataValidated);
			// 
			// vPanelCat3
			// 
			vPanelCat3.BackColor = SystemColors.Control;
			vPanelCat3.Controls.Add(vLabCat3);
			vPanelCat3.Controls.Add(avCat3);
			vPanelCat3.Dock = DockStyle.Top;
			vPanelCat3.Location = new Point(0, 130);
			vPanelCat3.Name = "vPanelCat3";
			vPanelCat3.Size = new Size(308, 26);
			vPanelCat3.TabIndex = 5;
			vToolTip.SetToolTip(vPanelCat3, "");
			// 
			// vLabCat3
			// 
			vLabCat3.BackColor = SystemColors.Control;
			vLabCat3.ForeColor = SystemColors.WindowText;
			vLabCat3.Location = new Point(3, 1);
			vLabCat3.Name = "vLabCat3";
			vLabCat3.Size = new Size(74, 20);
			vLabCat3.TabIndex = 0;
			vLabCat3.Text = "Catégorie 3";
			vLabCat3.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabCat3, "");
			// 
			// avCat3
			// 
			avCat3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avCat3.BackColor = SystemColors.Control;
			avCat3.FormSize = new Size(0, 0);
			avCat3.IgnoreRef = "";
			avCat3.Location = new Point(95, 1);
			avCat3.Name = "avCat3";
			avCat3.Size = new Size(209, 21);
			avCat3.TabIndex = 1;
			avCat3.TableToUse = AvRechFile.table.categorie3;
			vToolTip.SetToolTip(avCat3, "");
			avCat3.DataValidated += new EventHandler(avCat3_DataValidated);
			// 
			// vPanelCat2
			// 
			vPanelCat2.BackColor = SystemColors.Control;
			vPanelCat2.Controls.Add(vLabCat2);
			vPanelCat2.Controls.Add(avCat2);
			vPanelCat2.Dock = DockStyle.Top;
			vPanelCat2.Location = new Point(0, 104);
			vPanelCat2.Name = "vPanelCat2";
			vPanelCat2.Size = new Size(308, 26);
			vPanelCat2.TabIndex = 4;
			vToolTip.SetToolTip(vPanelCat2, "");
			// 
			// vLabCat2
			// 
			vLabCat2.BackColor = SystemColors.Control;
			vLabCat2.ForeColor = SystemColors.WindowText;
			vLabCat2.Location = new Point(3, 1);
			vLabCat2.Name = "vLabCat2";
			vLabCat2.Size = new Size(74, 20);
			vLabCat2.TabIndex = 0;
			vLabCat2.Text = "Catégorie 2";
			vLabCat2.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabCat2, "");
			// 
			// avCat2
			// 
			avCat2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avCat2.BackColor = SystemColors.Control;
			avCat2.FormSize = new Size(0, 0);
			avCat2.IgnoreRef = "";
			avCat2.Location = new Point(95, 0);
			avCat2.Name = "avCat2";
			avCat2.Size = new Size(209, 21);
			avCat2.TabIndex = 1;
			avCat2.TableToUse = AvRechFile.table.categorie2;
			vToolTip.SetToolTip(avCat2, "");
			avCat2.DataValidated += new EventHandler(avCat2_DataValidated);
			// 
			// vPanelCat1
			// 
			vPanelCat1.BackColor = SystemColors.Control;
			vPanelCat1.Controls.Add(vLabCat1);
			vPanelCat1.Controls.Add(avCat1);
			vPanelCat1.Controls.Add(schemaTextBox3);
			vPanelCat1.Dock = DockStyle.Top;
			vPanelCat1.Location = new Point(0, 78);
			vPanelCat1.Name = "vPanelCat1";
			vPanelCat1.Size = new Size(308, 26);
			vPanelCat1.TabIndex = 3;
			vToolTip.SetToolTip(vPanelCat1, "");
			// 
			// vLabCat1
			// 
			vLabCat1.BackColor = SystemColors.Control;
			vLabCat1.ForeColor = SystemColors.WindowText;
			vLabCat1.Location = new Point(3, 1);
			vLabCat1.Name = "vLabCat1";
			vLabCat1.Size = new Size(74, 20);
			vLabCat1.TabIndex = 1;
			vLabCat1.Text = "Catégorie 1";
			vLabCat1.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabCat1, "");
			// 
			// avCat1
			// 
			avCat1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avCat1.BackColor = SystemColors.Control;
			avCat1.FormSize = new Size(0, 0);
			avCat1.IgnoreRef = "";
			avCat1.Location = new Point(95, 1);
			avCat1.Name = "avCat1";
			avCat1.Size = new Size(209, 21);
			avCat1.TabIndex = 2;
			avCat1.TableToUse = AvRechFile.table.categorie1;
			vToolTip.SetToolTip(avCat1, "");
			avCat1.DataValidated += new EventHandler(avCat1_DataValidated);
			// 
			// schemaTextBox3
			// 
			schemaTextBox3.ForceColor = false;
			schemaTextBox3.Location = new Point(97, -53);
			schemaTextBox3.Name = "schemaTextBox3";
			schemaTextBox3.Size = new Size(209, 20);
			schemaTextBox3.TabIndex = 0;
			vToolTip.SetToolTip(schemaTextBox3, "");
			// 
			// vPanelMarque
			// 
			vPanelMarque.BackColor = SystemColors.Control;
			vPanelMarque.Controls.Add(avMarque);
			vPanelMarque.Controls.Add(vLabel5);
			vPanelMarque.Dock = DockStyle.Top;
			vPanelMarque.Location = new Point(0, 52);
			vPanelMarque.Name = "vPanelMarque";
			vPanelMarque.Size = new Size(308, 26);
			vPanelMarque.TabIndex = 2;
			vToolTip.SetToolTip(vPanelMarque, "");
			// 
			// avMarque
			// 
			avMarque.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avMarque.BackColor = SystemColors.Control;
			avMarque.FormSize = new Size(0, 0);
			avMarque.IgnoreRef = "";
			avMarque.Location = new Point(95, 0);
			avMarque.Name = "avMarque";
			avMarque.Size = new Size(209, 21);
			avMarque.TabIndex = 1;
			avMarque.TableToUse = AvRechFile.table.marque;
			vToolTip.SetToolTip(avMarque, "");
			avMarque.DataValidated += new EventHandler(avMarque_DataValidated);
			// 
			// vLabel5
			// 
			vLabel5.BackColor = SystemColors.Control;
			vLabel5.ForeColor = SystemColors.WindowText;
			vLabel5.Location = new Point(3, 1);
			vLabel5.Name = "vLabel5";
			vLabel5.Size = new Size(74, 20);
			vLabel5.TabIndex = 0;
			vLabel5.Text = "Marque";
			vLabel5.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabel5, "");
			// 
			// vPanelRFS
			// 
			vPanelRFS.BackColor = SystemColors.Control;
			vPanelRFS.Controls.Add(avSousFamille);
			vPanelRFS.Controls.Add(vLabel3);
			vPanelRFS.Dock = DockStyle.Top;
			vPanelRFS.Location = new Point(0, 26);
			vPanelRFS.Name = "vPanelRFS";
			vPanelRFS.Size = new Size(308, 26);
			vPanelRFS.TabIndex = 1;
			vToolTip.SetToolTip(vPanelRFS, "");
			// 
			// avSousFamille
			// 
			avSousFamille.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			avSousFamille.BackColor = SystemColors.Control;
			avSousFamille.FormSize = new Size(0, 0);
			avSousFamille.IgnoreRef = "";
			avSousFamille.Location = new Point(95, 0);
			avSousFamille.Name = "avSousFamille";
			avSousFamille.Size = new Size(209, 21);
			avSousFamille.TabIndex = 0;
			avSousFamille.TableToUse = AvRechFile.table.sous_famille;
			vToolTip.SetToolTip(avSousFamille, "");
			avSousFamille.DataValidated += new EventHandler(avSousFamille_DataValidated);
			// 
			// vLabel3
			// 
			vLabel3.BackColor = SystemColors.Control;
			vLabel3.ForeColor = SystemColors.WindowText;
			vLabel3.Location = new Point(3, 1);
			vLabel3.Name = "vLabel3";
			vLabel3.Size = new Size(74, 20);
			vLabel3.TabIndex = 1;
			vLabel3.Text = "Sous-Famille";
			vLabel3.TextAlign = ContentAlignment.MiddleLeft;
			vToolTip.SetToolTip(vLabel3, "");
			// 
			// vPanelLibMod
			// 
			vPanelLibMod.BackColor = SystemColors.Control;
			vPanelLibMod.Controls.Add(vLabel2);
			vPanelLibMod.Controls.Add(vLibelleModele);
			vPanelLibMod.Dock = DockStyle.Top;
			vPanelLibMod.Location = new Point(0, 0);
			vPanelLibMod.Name = "vPanelLibMod";
			vPanelLibMod.Size = new Size(308, 26);
			vPanelLibMod.TabIndex = 0;
			vToolTip.SetToolTip(vPanelLibMod, "");
			// 
			// vLabel2
			// 
			vLabel2.AutoSize = true;
			vLabel2.BackColor = SystemColors.Control;
			vLabel2.ForeColor = SystemColors.WindowText;
			vLabel2.Location = new Point(3, 3);
			vLabel2.Name = "vLabel2";
			vLabel2.Size = new Size(74, 13);
			vLabel2.TabIndex = 0;
			vLabel2.Text = "Libellé modèle";
			vToolTip.SetToolTip(vLabel2, "");
			// 
			// vLibelleModele
			// 
			vLibelleModele.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			vLibelleModele.FileSchema = fileModele;
			vLibelleModele.ForceColor = false;
			vLibelleModele.Location = new Point(95, 0);
			vLibelleModele.Name = "vLibelleModele";
			vLibelleModele.Size = new Size(209, 20);
			vLibelleModele.TabIndex = 1;
			vToolTip.SetToolTip(vLibelleModele, "");
			vLibelleModele.DataChanged += new EventHandler(vLibelleModele_DataChanged);
			// 
			// fileModele
			// 
			fileModele.Table = "modele";
			// 
			// listePrix
			// 
			listePrix.ActiveLecture = false;
			listePrix.AllowDrop = true;
			listePrix.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
			listePrix.BackColor_ligne2 = SystemColors.Window;
			listePrix.BCreer = null;
			listePrix.BModifier = null;
			listePrix.BSelect = null;
			listePrix.BSupprimer = null;
			listePrix.ColorDisable = SystemColors.GrayText;
			listePrix.ColorFondTotal = SystemColors.Window;
			listePrix.ColorGrille = Color.LightGray;
			listePrix.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
			listePrix.ColorSelectContour = SystemColors.Highlight;
			listePrix.ColorSelectFond = Color.FromArgb(189, 219, 248);
			listePrix.ColorTotal = SystemColors.WindowText;
			listePrix.Columns.AddRange(new BColumnHeader[] { bTaille, bPa, bMulti, bPV });
			listePrix.Dock = DockStyle.Fill;
			listePrix.ForeColor_ligne1 = SystemColors.WindowText;
			listePrix.ForeColor_ligne2 = SystemColors.WindowText;
			listePrix.Location = new Point(0, 0);
			listePrix.MonoLecture = true;
			listePrix.Name = "listePrix";
			listePrix.Quarantaine = false;
			listePrix.SaisieBox = true;
			listePrix.SelectNiveauTree = 0;
			listePrix.Size = new Size(308, 415);
			listePrix.TabIndex = 0;
			listePrix.TailleHeader = 20;
			listePrix.Tailleligne = 18;
			listePrix.TailleSupHeader = 20;
			listePrix.Text = "listePrix";
			vToolTip.SetToolTip(listePrix, "");
			listePrix.TreeColumn = null;
			listePrix.TypeFormSaisie = "";
			listePrix.ValideChampSaisie += new BListView.PEdit(listePrix_ValideChampSaisie);
			// 
			// bTaille
			// 
			bTaille.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTaille.ColForeColor = Color.Black;
			bTaille.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTaille.ForeColor = SystemColors.ControlText;
			bTaille.FormatChamp = ColumnCasing.Majuscule;
			bTaille.IconPackImg = null;
			bTaille.ListView = listePrix;
			bTaille.MargeColumn = new Rectangle(0, 0, 0, 0);
			bTaille.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bTaille.Text = "Tailles";
			bTaille.Width = 60;
			// 
			// bPa
			// 
			bPa.AutoTrie = false;
			bPa.ColAlign = ContentAlignment.MiddleRight;
			bPa.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPa.ColForeColor = Color.Black;
			bPa.ColonneEdit = true;
			bPa.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPa.ForeColor = SystemColors.ControlText;
			bPa.FormatChamp = ColumnCasing.Monetaire;
			bPa.IconPackImg = null;
			bPa.InfoToolTip = "Prix d'achats hors taxe";
			bPa.ListView = listePrix;
			bPa.MargeColumn = new Rectangle(0, 0, 0, 0);
			bPa.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPa.Text = "P.A.";
			bPa.TypeSaisie = 1;
			bPa.Width = 90;
			// 
			// bMulti
			// 
			bMulti.AutoTrie = false;
			bMulti.ColAlign = ContentAlignment.MiddleRight;
			bMulti.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bMulti.ColForeColor = Color.Black;
			bMulti.ColonneEdit = true;
			bMulti.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bMulti.ForeColor = SystemColors.ControlText;
			bMulti.FormatChamp = ColumnCasing.Monetaire;
			bMulti.IconPackImg = null;
			bMulti.ListView = listePrix;
			bMulti.MargeColumn = new Rectangle(0, 0, 0, 0);
			bMulti.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bMulti.Text = "Multiplicateur";
			bMulti.TypeSaisie = 1;
			bMulti.Width = 48;
			// 
			// bPV
			// 
			bPV.AutoTrie = false;
			bPV.ColAlign = ContentAlignment.MiddleRight;
			bPV.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPV.ColForeColor = Color.Black;
			bPV.ColonneEdit = true;
			bPV.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPV.ForeColor = SystemColors.ControlText;
			bPV.FormatChamp = ColumnCasing.Monetaire;
			bPV.IconPackImg = null;
			bPV.InfoToolTip = "Prix de ventes toutes taxes comprises";
			bPV.ListView = listePrix;
			bPV.MargeColumn = new Rectangle(0, 0, 0, 0);
			bPV.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			bPV.Text = "P.V.";
			bPV.TypeSaisie = 1;
			bPV.Width = 90;
			// 
			// vImportation
			// 
			vImportation.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			vImportation.IconSize = 32;
			vImportation.ImageAlign = ContentAlignment.MiddleLeft;
			vImportation.ImageFromIconPack = "import";
			vImportation.Location = new Point(457, 560);
			vImportation.MultiLineLabel = true;
			vImportation.Name = "vImportation";
			vImportation.Size = new Size(94, 23);
			vImportation.TabIndex = 1;
			vImportation.Text = "&Importation";
			vToolTip.SetToolTip(vImportation, "");
			vImportation.UseVisualStyleBackColor = true;
			vImportation.Click += new EventHandler(vImportation_Click);
			// 
			// ImportManuel
			// 
			AcceptButton = vImportation;
			AutoScaleMode = AutoScaleMode.None;
			CancelButton = vClose;
			ClientSize = new Size(644, 595);
			Controls.Add(vImportation);
			Controls.Add(vSplitContainer1);
			Controls.Add(vClose);
			Name = "ImportManuel";
			Text = "Importation manuelle des modèles";
			vToolTip.SetToolTip(this, "");
			vSplitContainer1.Panel1.ResumeLayout(false);
			vSplitContainer1.Panel2.ResumeLayout(false);
			vSplitContainer1.ResumeLayout(false);
			vSplitContainer2.Panel1.ResumeLayout(false);
			vSplitContainer2.Panel2.ResumeLayout(false);
			vSplitContainer2.ResumeLayout(false);
			vPanelModele.ResumeLayout(false);
			vPanelN4.ResumeLayout(false);
			vPanelN3.ResumeLayout(false);
			vPanelN2.ResumeLayout(false);
			vPanelN1.ResumeLayout(false);
			vPanelLibCrit.ResumeLayout(false);
			vPanelLibCrit.PerformLayout();
			vPanelSaison.ResumeLayout(false);
			vPanelCol.ResumeLayout(false);
			vPanelCat4.ResumeLayout(false);
			vPanelCat3.ResumeLayout(false);
			vPanelCat2.ResumeLayout(false);
			vPanelCat1.ResumeLayout(false);
			vPanelCat1.PerformLayout();
			vPanelMarque.ResumeLayout(false);
			vPanelRFS.ResumeLayout(false);
			vPanelLibMod.ResumeLayout(false);
			vPanelLibMod.PerformLayout();
			ResumeLayout(false);
		}
	}
}
