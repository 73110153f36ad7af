/*
 * Builds the alert panel shown while a sale is being created. Generation reads the debit, its sale
 * day and its member card, and writes table rows through a MiniHtmlWriter for each condition it
 * finds. It returns the body lines, or an empty list when nothing applies. EventDate adds rows for
 * client dates close to the sale date, uses Ecart to find the nearest yearly occurrence, and
 * reports whether it wrote a row so Generation can keep its count. That count sets a rowspan that
 * is patched into the title cell after every row is written, and AddCSS supplies theme colours
 * keyed on element ids.
 */
using LoadResources;
using ralrifen_Clients;
using piu_Ventes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web;
using TemplateObjet;
using TemplateObjet.API;
using ImpressionDirect;
using RepGestionBase;
using LienSGBDM;
using Encoding = System.Text.Encoding;


namespace Ventes.HtmlFormat
{
    /// <summary>
    /// Holds no state between calls; every value comes from the MetierDebit passed to Generation or
    /// from the current user's parameters.
    /// </summary>
    internal class HTMLAlerte
    { 
        /// <summary>
        /// Appends one rule per id to the caller's list, with colours read from the current user's
        /// theme at call time. Alert colour 1 is used for jourdate events, credit, perimea and
        /// invalidea; colour 2 for week-range events; colour 3 for month-range events and the
        /// avoir, chdiff, acompte, arrhes, fidelisation and bMailErr ids.
        /// </summary>
        public void AddCSS(List<String> CSS)
        {   
            CSS.Add(String.Format(@"#dateeventmois {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format(@"#dateeventsemaine {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert2Html)));
            CSS.Add(String.Format("#dateeventjour {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert1Html)));
            // The title cell background is fixed red and does not follow the theme.
            CSS.Add("#tha_titre {background-color: #ff0000;}");
            CSS.Add(String.Format("#credit {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert1Html)));
            CSS.Add(String.Format("#avoir {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format("#chdiff {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format("#acompte {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format("#arrhes {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format("#perimea {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert1Html)));
            CSS.Add(String.Format("#invalidea {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert1Html)));
            CSS.Add(String.Format(@"#fidelisation {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
            CSS.Add(String.Format(@"#bMailErr {{color: {0};}}", TemplateObjet.API.HTML.CouleurToHtml(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurAlert3Html)));
        }

        /// <summary>
        /// Member names become element ids (lowercased) and class names (as written) in the
        /// generated HTML, so renaming a member changes the markup the CSS must match. The
        /// Description on Titre supplies the heading text.
        /// </summary>
        enum eAlerte
        {
            [Description("Alerte")]
            Titre,
            DateEventMois,
            DateEventSemaine,
            DateEventJour,
            Credit,
            Avoir,
            ChDiff,
            Acompte,
            Arrhes,
            InvalideA,
            PerimeA,
            FidelisationActive,
            [Description("Cadeaux")]
            bCadeaux,
            bMailOK,
            bMailErr
        }
       
      
        /// <summary>
        /// Returns the alert table lines for a debit in creation. It returns an empty list for a
        /// null debit, a debit not in creation, or when no alert row was written. nbrLien counts
        /// rows of the outer table and must rise exactly once per row, because it sets the title
        /// rowspan.
        /// </summary>
        public List<string> Generation(MetierDebit MetierDebit)
        {
            if (MetierDebit == null || !MetierDebit.IsCreation())
                return new List<string>();

            MetierJourneeVente metierJournee = MetierDebit.MetierJourneeVente;
            // membre is only dereferenced after an IsMembre test, so the card is read only when
            // the debit belongs to a member.
            MetierCarteClient membre = MetierDebit.MetierCarteClient;

            int posHtml = 0;
            int nbrLien = 0;
            
            MiniHtmlWriter html = new MiniHtmlWriter();
            html.Table();
            html.Tr();

            // posHtml is the Body index just before Th writes the title cell, so the opening tag
            // at that index can be swapped later for one carrying the rowspan. Writing anything to
            // Body between here and Th would shift that index.
            posHtml = html.Body.Count;
            html.Th("tha_"+eAlerte.Titre.ToString());
            html.AddBody("<blink>" + EnumDescription.ReturnDescription(eAlerte.Titre) + "</blink>");
            html.ThFin();
            html.TrFin();

            // Adds one row per payment line whose error text is not empty; TextErreurReglement is
            // called a second time to write the text.
            foreach (var item in MetierDebit.GetModRegs(false, null))
            {
                if (item.TextErreurReglement() != "")
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a id=""perimea"">");
                    html.AddBody(item.TextErreurReglement());
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
            }

            if(MetierDebit.MetierJourneeVente.ModeEcole.Value)
            {
                nbrLien++;
                html.Tr();
                html.Td();
                html.AddBody(@"<a id=""perimea"">");
                html.AddBody(LoadPack.Translate("Mode Ecole activé"));
                html.AddBody("</a>");
                html.TdFin();
                html.TrFin();
            }

            // The same GetLigVteExterieur test later suppresses the e-mail ticket warning, since
            // in this case the message says the receipt functions are disabled.
            if(MetierDebit.GetLigVteExterieur())
            {
                nbrLien++;
                html.Tr();
                html.Td();
                html.AddBody(@"<a id=""perimea"">");
                html.AddBody(LoadPack.Translate("Magasin défini comme magasin extérieur ou date de vente différée. L'encaissement d'un client présent physiquement n'est pas autorisé. \r\nLes fonctions suivantes sont désactivées: ticket de caisse, facture, afficheur, tiroir ... "));
                html.AddBody("</a>");
                html.TdFin();
                html.TrFin();
            }

            // Warns when the member still holds an active card of another type on the sale date.
            // The name is passed to Td rather than wrapped in an anchor, so this row has no link.
            if (MetierDebit.IsMembre() && membre.GetIsIndexChange(metierJournee.GetEntVteDateVte()))
            {
                nbrLien++;
                html.Tr();
                html.Td(eAlerte.PerimeA.ToString().ToLower());
                html.AddBody("<blink>" + LoadPack.Translate("Attention : le client a toujours une carte active d'un type différent.") + "</blink>");
                html.TdFin();
                html.TrFin();
            }

            if (MetierDebit.IsMembre())
            {
                // A new front-end context is built on each call only to read the ticket-by-mail
                // option.
                ContexteFrontEnd contexte = new ContexteFrontEnd(null);
                if (ParamIDirect.OptionIDirect.PortTicket.IsVirtuel || contexte.OptionsTicketMail)
                {
                    // Warns only when tickets can go by mail (virtual ticket port or mail option),
                    // the sale is not exterior and IsPostEMail is false. The MailActive: href is
                    // not a page address, so whatever displays the HTML has to act on it, as with
                    // rfactive:, rfdesactive: and codecadeaux: below.
                    if (!MetierDebit.GetLigVteExterieur() && !MetierDebit.IsPostEMail)
                    {
                        nbrLien++;
                        html.Tr();
                        html.Td();
                        html.AddBody(@"<a href=""MailActive:"" id=""" + eAlerte.bMailErr.ToString().ToLower() + @""">");
                        html.AddBody(LoadPack.Translate("Le client ne peut pas recevoir son ticket par e-mail<br/>(Cliquer ici pour modifier)"));
                        html.AddBody("</a>");
                        html.TdFin();
                        html.TrFin();
                    }
                }

                if (MetierDebit.IsErreurFid())
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#fidelisation"" id=""" + eAlerte.FidelisationActive.ToString().ToLower() + @""">");
                    html.AddBody(@"<blink>" + LoadPack.Translate("Erreur sur la fidélisation") + @"</blink>");
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }

                // A phone number containing the sequence ?! in either field raises the error row.
                if (membre.GetMembreTel1().IndexOf("?!") >= 0 || membre.GetMembreTel2().IndexOf("?!") >= 0)
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#carte"" id=""perimea"">");
                    html.AddBody(LoadPack.Translate("Erreur sur le numéro de téléphone portable"));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }

                // Flags the card only when its validity date is strictly before the sale date;
                // when there is no validity date, no check is made.
                if (membre.GetMetaCarteDateValidite() != null && membre.GetMetaCarteDateValidite() < metierJournee.GetEntVteDateVte())
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#carte"" id=""perimea"">");
                    html.AddBody(LoadPack.Translate("La carte fidélisation est périmée"));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }

                // Checks the card type against the sale's shop number.
                if (!membre.MetierTypeCarteClient.IsMagasin(metierJournee.GetEntVteNoMagasin()))
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#carte"" id=""invalidea"">");
                    html.AddBody(LoadPack.Translate("La carte de fidélisation n'est pas valide dans ce magasin"));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }

                // Each of the three member dates is checked on its own. The first label is the
                // translated birthday text, the other two come from the user's event names, and
                // date0 to date2 become the link anchors.
                if (EventDate(membre.GetMembreJJ1(), membre.GetMembreMM1(), metierJournee.GetEntVteDateVte(), LoadPack.Translate("Anniversaire"), html, "date0"))
                    nbrLien++;
                if (EventDate(membre.GetMembreJJ2(), membre.GetMembreMM2(), metierJournee.GetEntVteDateVte(), Parametre.CurrentUser.Params.LocalComportement.EvtClient1, html, "date1"))
                    nbrLien++;
                if (EventDate(membre.GetMembreJJ3(), membre.GetMembreMM3(), metierJournee.GetEntVteDateVte(), Parametre.CurrentUser.Params.LocalComportement.EvtClient2, html, "date2"))
                    nbrLien++;
                // nbrPoint1 is read once and used both for the fidelity chain and for filtering
                // gifts.
                int nbrPoint1 = MetierDebit.GetTotalPoint();
                decimal montantFid = 0;
                // The four fidelity cases form one else-if chain, so at most one fidelity row
                // appears. montantFid is filled by reference and shown in the shop's currency
                // format.
                if (MetierDebit.IsFidActive(ref montantFid))
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#fidelisation"" id=""" + eAlerte.FidelisationActive.ToString().ToLower() + @""">");
                    html.AddBody(LoadPack.StringFormat(metierJournee.GetNumberFormatInfo(), "La fidélisation est activée : {0:c}", montantFid));
                    html.AddBody("</a>");
                    html.AddBody(String.Format(@"<a href=""{0}"" id=""codebarre"">", "rfdesactive:"));
                    html.AddBody(LoadPack.Translate(@"(Désactiver la fidélisation)"));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                else if (MetierDebit.IsFidDesActive(ref montantFid))
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#fidelisation"" id=""" + eAlerte.FidelisationActive.ToString().ToLower() + @""">");
                    html.AddBody(LoadPack.Translate("La fidélisation est désactivée "));
                    html.AddBody("</a>");
                    html.AddBody(String.Format(@"<a href=""{0}"" id=""codebarre"">", "rfactive:"));
                    html.AddBody(LoadPack.StringFormat(metierJournee.GetNumberFormatInfo(), "(Activer la fidélisation de {0:c})",montantFid));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                else if (membre.MetierTypeCarteClient.GetOptionPoint() != null && nbrPoint1 >= MetierDebit.MinPoint)
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#fidelisation"" id=""" + eAlerte.FidelisationActive.ToString().ToLower() + @""">");
                    html.AddBody(@"<blink>" + LoadPack.Translate("Le client peut disposer d'avantages") + @"</blink>");
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                else if (membre.MetierTypeCarteClient.GetOptionFidelite() != null && nbrPoint1 >= MetierDebit.MinPoint
                    && membre.MetierTypeCarteClient.GetOptionFidelite().Cadeau)
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#fidelisation"" id=""" + eAlerte.FidelisationActive.ToString().ToLower() + @""">");
                    html.AddBody(@"<blink>" + LoadPack.Translate("Le client peut choisir un cadeaux") + @"</blink>");
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                if (MetierDebit.IsCarteValide())
                {
                    // Gifts are listed only for a valid card, and a gift is available when its
                    // Point cost is at most the points total. With 120 points and gifts at 100 and
                    // 150, nb is 1 and only the 100-point gift is listed.
                    List<MetierCarteClient.InfoCadeaux> lci = MetierDebit.GetCadeaux();

                    if (lci.Count > 0)
                    {
                        int nb = 0;
                        foreach (var cadeaux in lci)
                        {
                            if (cadeaux.Point <= nbrPoint1)
                            {
                                nb++;
                            }
                        }

                        // The nested gift table sits in one cell of the outer table, so it adds
                        // only one to nbrLien whatever its row count. It appears whenever a
                        // discount voucher exists, even if no gift is affordable.
                        if (MetierDebit.IsBonCadeaux() || nb > 0)
                        {
                            nbrLien++;
                            html.Tr();
                            html.Td();
                            html.Table();
                            html.Tr();
                            
                            html.ThClass("tr_" + eAlerte.bCadeaux.ToString() );
                            html.AddBody(LoadPack.Translate("Cadeau(x)"));
                            html.ThFin();
                            
                            html.ThClass("tr_" + eAlerte.bCadeaux.ToString() );
                            html.AddBody(LoadPack.Translate("Point(s)"));
                            html.ThFin();
                            
                            html.TrFin();

                            // The cancel row links a default InfoCadeaux serialised to JSON, and
                            // it is skipped when the card action is Nouvelle.
                            if (MetierDebit.IsBonCadeaux() && MetierDebit.MetierCarteClient.MetierTypeCarteClient.GetOptionCarte().ActionCarte != TypeCarte.Nouvelle)
                            {
                                html.Tr();
                                html.TdClass(eAlerte.bCadeaux.ToString());
                                html.AddBody(String.Format(@"<a href=""{0}"" id=""codebarre"">", "codecadeaux:" + System.Web.HttpUtility.UrlEncode(new MetierCarteClient.InfoCadeaux().ToJSON())));
                                html.AddBody(@"Annuler le bon de remise");
                                html.TdFin();
                                html.TrFin();
                            }
                            foreach (var cadeaux in lci)
                            {
                                if (cadeaux.Point <= nbrPoint1)
                                {
                                    html.Tr();
                                    html.TdClass(eAlerte.bCadeaux.ToString());
                                    // Each gift link carries that gift's JSON, URL-encoded so it
                                    // survives inside the href.
                                    html.AddBody(String.Format(@"<a href=""{0}"" id=""codebarre"">", "codecadeaux:" + System.Web.HttpUtility.UrlEncode(cadeaux.ToJSON())));

                                    // The label is chosen from amount first, then percentage, then
                                    // Libelle. cheque decides between an immediate discount and
                                    // creating a voucher.
                                    if (cadeaux.Montant != null)
                                    {
                                        if (!cadeaux.cheque)
                                        {
                                            html.AddBody(String.Format(metierJournee.GetNumberFormatInfo(), @"{0:c} de remise immédiate", cadeaux.Montant));
                                        }
                                        else
                                        {
                                            html.AddBody(String.Format(metierJournee.GetNumberFormatInfo(), @"Créer un bon de remise de {0:c}", cadeaux.Montant));
                                        }
                                    }
                                    else if (cadeaux.Pourcentage != null)
                                    {
                                        if (!cadeaux.cheque)
                                        {
                                            // Percentages use the current culture rather than the
                                            // shop's format info, and the p format multiplies by
                                            // 100, so a value of 0.1 displays as 10 percent.
                                            html.AddBody(String.Format(@"{0:p} de remise immédiate", cadeaux.Pourcentage));
                                        }
                                        else
                                        {
                                            html.AddBody(String.Format(@"Créer un bon de remise de {0:p}", cadeaux.Pourcentage));
                                        }
                                    }
                                    else
                                        html.AddBody(cadeaux.Libelle);
                                    html.AddBody(  "</a>");
                                    html.TdFin();
                                    html.TdClass(eAlerte.bCadeaux.ToString());
                                    // A negative cost is shown as Auto instead of a number. Such
                                    // gifts always pass the Point <= nbrPoint1 filter when the
                                    // points total is not negative.
                                    if (cadeaux.Point >= 0)
                                        html.AddBody(cadeaux.Point.ToString());
                                    else
                                        html.AddBody(LoadPack.Translate(@"Auto"));
                                    html.TdFin();
                                    html.TrFin();
                                }
                            }
                            html.TableFin();
                            html.TdFin();
                            html.TrFin();
                        }
                    }
                }
            }

            //Recherche pour le client des avoirs et des chèques différés
            if (MetierDebit.Comptes != null && MetierDebit.Comptes.Count > 0)
            {
                // This block applies whether or not the debit belongs to a member. Because the
                // translated text is used as the format string, translations must keep the {0:c}
                // placeholder, which numberInfo renders in the shop's currency.
                NumberFormatInfo numberInfo = metierJournee.GetNumberFormatInfo();
                if (MetierDebit.Comptes.TotalCredit > 0)
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#idcredit"" id=""credit"">");
                    html.AddBody(String.Format(numberInfo, LoadPack.Translate("Le client a un crédit de {0:c}"), MetierDebit.Comptes.TotalCredit));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                if (MetierDebit.Comptes.TotalCheDifRestant > 0)
                {
                    nbrLien++;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#idchdif"" id=""chdiff"">");
                    // An NBChequeDif above 1 selects the plural message; either way the amount
                    // shown is the remaining total.
                    if (MetierDebit.Comptes.NBChequeDif > 1)
                        html.AddBody(String.Format(numberInfo, LoadPack.Translate("Des chèques différés sont en cours pour un montant de {0:c}"), MetierDebit.Comptes.TotalCheDifRestant));
                    else
                        html.AddBody(String.Format(numberInfo, LoadPack.Translate("Un chèque différé est en cours pour un montant de {0:c}"), MetierDebit.Comptes.TotalCheDifRestant));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
            }

            // Closes the outer table before the title cell is patched.
            html.TableFin();

            // Replaces the plain title cell with one spanning the title row plus every alert row,
            // with a lowercased id matching the #tha_titre rule. With three alerts, nbrLien is 3
            // and rowspan is 4.
            if (nbrLien > 0)
                html.Body[posHtml] = string.Format(@"<th rowspan=""{1}"" id =""{0}"">", "tha_"+eAlerte.Titre.ToString().ToLower(), nbrLien + 1);
            
            // With no alerts the title is discarded and an empty list is returned, so no panel
            // appears.
            if (nbrLien > 0)
                return html.GenerationBody();
            else
                return new List<string>();
        }

        /// <summary>
        /// Writes at most one row for a client date and returns true when it does; a zero day or
        /// month means that part is unset. With both set, the distance to the nearest occurrence
        /// decides the row: 0 to 7 days ahead or behind uses the week id, 8 to 30 the month id, and
        /// anything farther writes nothing. With only the month set, a row appears in the sale
        /// month; a day without a month never writes.
        /// </summary>
        bool EventDate(int Jour, int Mois, DateTime date_vte, string Nom, MiniHtmlWriter html, string lien)
        {
            bool result = false;
            if (Jour != 0 && Mois != 0)
            {
                // An exact day and month match is handled first and shows the name with no day
                // count.
                if (Mois == date_vte.Month && Jour == date_vte.Day)
                {
                    result = true;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventJour.ToString().ToLower() + @""">");
                    html.AddBody(FormatString.Style(Nom));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
                else
                {
                    // 29 February becomes 28 so the date can be built in non-leap years. A sale on
                    // 28 February therefore gives a gap of 0 and a row reading "in 0 days".
                    if (Mois == 2 && Jour == 29)
                        Jour = 28;

                    TimeSpan ts;
                    try
                    {
                        // The DateTime built in Ecart throws when the day does not exist in that
                        // month, such as 31 April, and the retry with 30 covers that case. A date
                        // still invalid, such as 30 February, ends as TimeSpan.MinValue, whose
                        // Days is far below -30, so no row is written.
                        ts = Ecart(date_vte, Mois, Jour);
                    }
                    catch
                    {
                        if (Jour == 31)
                            Jour = 30;

                        try
                        {
                            ts = Ecart(date_vte, Mois, Jour);
                        }
                        catch
                        {
                            ts = TimeSpan.MinValue;
                        }
                    }

                    // The week tests come before the month tests, so a gap of 5 stops at the first
                    // branch. A sale on 2 March with an event on 10 March gives 8 days and falls
                    // through to the month branch.
                    if (ts.Days <= 7 && ts.Days >= 0)
                    {
                        result = true;
                        html.Tr();
                        html.Td();
                        html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventSemaine.ToString().ToLower() + @""">");

                        html.AddBody(LoadPack.StringFormat("{0} dans {1} jour(s)", FormatString.Style(Nom), ts.Days));
                        html.AddBody("</a>");
                        html.TdFin();
                        html.TrFin();
                    }
                    else if (ts.Days >= -7 && ts.Days <= 0)
                    {
                        result = true;
                        html.Tr();
                        html.Td();
                        html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventSemaine.ToString().ToLower() + @""">");

                        // Past events show the absolute gap, so -3 is written as 3 days ago.
                        html.AddBody(LoadPack.StringFormat("{0} est passé, il y a {1} jour(s)", FormatString.Style(Nom), Math.Abs(ts.Days)));
                        html.AddBody("</a>");
                        html.TdFin();
                        html.TrFin();
                    }
                    else if (ts.Days <= 30 && ts.Days >= 0)
                    {
                        result = true;
                        html.Tr();
                        html.Td();
                        html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventMois.ToString().ToLower() + @""">");

                        html.AddBody(LoadPack.StringFormat("{0} dans {1} jour(s)", FormatString.Style(Nom), ts.Days));
                        html.AddBody("</a>");
                        html.TdFin();
                        html.TrFin();
                    }
                    else if (ts.Days >= -30 && ts.Days <= 0)
                    {
                        result = true;
                        html.Tr();
                        html.Td();
                        html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventMois.ToString().ToLower() + @""">");

                        html.AddBody(LoadPack.StringFormat("{0} est passé, il y a {1} jour(s)", FormatString.Style(Nom), Math.Abs(ts.Days)));
                        html.AddBody("</a>");
                        html.TdFin();
                        html.TrFin();
                    }
                }
            }
            else if (Mois != 0)
            {
                // Month-only dates are reported only in the sale month itself, with no day count.
                if (Mois == date_vte.Month)
                {
                    result = true;
                    html.Tr();
                    html.Td();
                    html.AddBody(@"<a href=""#" + lien + @""" id=""" + eAlerte.DateEventMois.ToString().ToLower() + @""">");

                    html.AddBody(LoadPack.StringFormat("{0} proche", FormatString.Style(Nom)));
                    html.AddBody("</a>");
                    html.TdFin();
                    html.TrFin();
                }
            }
            return result;
        }

        /// <summary>
        /// Écart de la date de vente à l'évènement (jour, mois) le plus proche, qui peut tomber l'année d'avant ou d'après
        /// </summary>
        static TimeSpan Ecart(DateTime date_vte, int Mois, int Jour)
        {
            // Builds the event in the sale year; DateTime throws when the day does not exist in
            // that month, and EventDate catches it.
            DateTime evt = new DateTime(date_vte.Year, Mois, Jour);
            // A gap above 182 days means the nearest occurrence falls in another year. A sale on
            // 28 December with an event on 3 January gives -359 days, so the event moves to the
            // next year and the gap becomes 6.
            if ((evt - date_vte.Date).Days > 182)
                evt = evt.AddYears(-1);
            else if ((date_vte.Date - evt).Days > 182)
                evt = evt.AddYears(1);
            // Both sides are at midnight, so Days is a whole count of calendar days: positive
            // means upcoming, negative means past.
            return evt - date_vte.Date;
        }
    }
}
