using System.Collections.Generic;

namespace mellaNia.NextGenEDI
{
    /// <summary>
    /// Répertoire UN/EDIFACT D96A (EANCOM) réduit aux messages PRICAT, ORDERS, ORDRSP et DESADV :
    /// structure des messages, segments, composites, éléments et listes de codes des qualifiants.
    /// Un segment absent des définitions est analysé élément par élément sans nom.
    /// </summary>
    internal static class RepertoireD96A
    {
        #region Messages
        /// <summary>
        /// Structure : « CODE STATUT RÉPÉTITIONS », un point par niveau de groupe ; le premier segment d'un groupe le déclenche
        /// </summary>
        public static readonly Dictionary<string, string[]> Messages = new Dictionary<string, string[]>
        {
            { "ORDERS", new[] { "Bon de commande", "UNH M 1;BGM M 1;DTM M 35;PAI C 1;ALI C 5;IMD C 999;FTX C 99;SG1 C 9999;.RFF M 1;.DTM C 5;SG2 C 99;.NAD M 1;.LOC C 99;.FII C 5;.SG3 C 10;..RFF M 1;..DTM C 5;.SG4 C 5;..DOC M 1;..DTM C 5;.SG5 C 5;..CTA M 1;..COM C 5;SG6 C 5;.TAX M 1;.MOA C 1;.LOC C 5;SG7 C 99;.CUX M 1;.DTM C 5;SG8 C 10;.PAT M 1;.DTM C 5;.PCD C 1;.MOA C 1;SG9 C 10;.TDT M 1;.SG10 C 10;..LOC M 1;..DTM C 5;SG11 C 5;.TOD M 1;.LOC C 2;SG12 C 99;.PAC M 1;.MEA C 5;.SG13 C 5;..PCI M 1;..RFF C 1;..DTM C 5;..GIN C 10;SG18 C 25;.ALC M 1;.ALI C 5;.DTM C 5;.SG19 C 1;..QTY M 1;..RNG C 1;.SG20 C 1;..PCD M 1;..RNG C 1;.SG21 C 2;..MOA M 1;..RNG C 1;SG25 C 200000;.LIN M 1;.PIA C 25;.IMD C 99;.MEA C 99;.QTY C 99;.PCD C 5;.ALI C 5;.DTM C 35;.MOA C 99;.GIN C 127;.QVR C 1;.FTX C 99;.SG27 C 25;..PRI M 1;..CUX C 1;..APR C 1;..RNG C 1;..DTM C 5;.SG28 C 10;..RFF M 1;..DTM C 5;.SG29 C 10;..PAC M 1;..MEA C 10;..QTY C 5;..DTM C 5;.SG32 C 9999;..LOC M 1;..QTY C 1;..DTM C 5;.SG33 C 10;..TAX M 1;..MOA C 1;..LOC C 5;.SG34 C 999;..NAD M 1;..LOC C 5;.SG38 C 99;..ALC M 1;..ALI C 5;..DTM C 5;..SG39 C 1;...QTY M 1;...RNG C 1;..SG40 C 1;...PCD M 1;...RNG C 1;..SG41 C 2;...MOA M 1;...RNG C 1;UNS M 1;MOA C 12;CNT C 10;SG52 C 10;.ALC M 1;.ALI C 1;.MOA C 2;UNT M 1" } },
            { "ORDRSP", new[] { "Réponse à une commande", "UNH M 1;BGM M 1;DTM M 35;PAI C 1;ALI C 5;IMD C 999;FTX C 99;SG1 C 9999;.RFF M 1;.DTM C 5;SG3 C 99;.NAD M 1;.LOC C 25;.SG4 C 10;..RFF M 1;..DTM C 5;.SG6 C 5;..CTA M 1;..COM C 5;SG7 C 5;.TAX M 1;.MOA C 1;.LOC C 5;SG8 C 5;.CUX M 1;.DTM C 5;SG12 C 5;.TOD M 1;.LOC C 2;SG26 C 200000;.LIN M 1;.PIA C 25;.IMD C 99;.MEA C 99;.QTY C 99;.PCD C 5;.ALI C 5;.DTM C 35;.MOA C 10;.GIN C 127;.QVR C 1;.FTX C 99;.SG30 C 25;..PRI M 1;..CUX C 1;..APR C 1;..RNG C 1;..DTM C 5;.SG31 C 10;..RFF M 1;..DTM C 5;.SG36 C 10;..TAX M 1;..MOA C 1;..LOC C 5;.SG37 C 999;..NAD M 1;..LOC C 5;.SG41 C 99;..ALC M 1;..ALI C 5;..DTM C 5;.SG51 C 100;..SCC M 1;..FTX C 5;..RFF C 5;UNS M 1;MOA C 12;CNT C 10;UNT M 1" } },
            { "DESADV", new[] { "Avis d'expédition", "UNH M 1;BGM M 1;DTM M 10;ALI C 5;MEA C 5;MOA C 5;SG1 C 10;.RFF M 1;.DTM C 1;SG2 C 99;.NAD M 1;.LOC C 10;.SG3 C 10;..RFF M 1;..DTM C 1;.SG4 C 10;..CTA M 1;..COM C 5;SG5 C 10;.TOD M 1;.LOC C 5;SG6 C 10;.TDT M 1;.PCD C 10;.SG7 C 10;..LOC M 1;..DTM C 5;SG10 C 9999;.CPS M 1;.FTX C 5;.SG11 C 9999;..PAC M 1;..MEA C 10;..QTY C 10;..SG13 C 1000;...PCI M 1;...RFF C 1;...DTM C 5;...GIN C 10;.SG17 C 9999;..LIN M 1;..PIA C 10;..IMD C 25;..MEA C 10;..QTY C 10;..ALI C 10;..GIN C 100;..DTM C 10;..FTX C 5;..SG18 C 10;...RFF M 1;...DTM C 1;..SG20 C 10;...PCI M 1;...DTM C 5;...GIN C 10;..SG22 C 100;...LOC M 1;...QTY C 1;..SG24 C 10;...QVR M 1;...DTM C 5;CNT C 5;UNT M 1" } },
            { "PRICAT", new[] { "Catalogue de prix et de ventes", "UNH M 1;BGM M 1;DTM M 35;FTX C 99;SG1 C 99;.RFF M 1;.DTM C 5;SG2 C 99;.NAD M 1;.LOC C 25;.SG3 C 10;..RFF M 1;..DTM C 5;.SG4 C 5;..CTA M 1;..COM C 5;SG6 C 5;.CUX M 1;.DTM C 5;SG17 C 200000;.PGI M 1;.DTM C 5;.FTX C 99;.SG36 C 200000;..LIN M 1;..PIA C 25;..IMD C 99;..MEA C 99;..QTY C 10;..ALI C 5;..DTM C 99;..FTX C 99;..SG37 C 10;...RFF M 1;...DTM C 5;..SG40 C 99;...PRI M 1;...CUX C 1;...DTM C 5;..SG43 C 99;...PAC M 1;...MEA C 10;...QTY C 5;CNT C 10;UNT M 1" } },
        };
        #endregion

        #region Segments
        /// <summary>
        /// Segments : « TAG|Nom|Nom UN|éléments » ; élément simple « code:statut:format », composite « Ccode:statut(code:statut:format,…) »
        /// </summary>
        public static readonly string[] Segments =
        {
            "UNB|En-tête d'échange|Interchange header|S001:M(0001:M:a4,0002:M:n1);S002:M(0004:M:an..35,0007:C:an..4,0008:C:an..14);S003:M(0010:M:an..35,0007:C:an..4,0014:C:an..14);S004:M(0017:M:n6,0019:M:n4);0020:M:an..14;S005:C(0022:M:an..14,0025:C:an2);0026:C:an..14;0029:C:a1;0031:C:n1;0032:C:an..35;0035:C:n1",
            "UNZ|Fin d'échange|Interchange trailer|0036:M:n..6;0020:M:an..14",
            "UNH|En-tête de message|Message header|0062:M:an..14;S009:M(0065:M:an..6,0052:M:an..3,0054:M:an..3,0051:M:an..2,0057:C:an..6);0068:C:an..35;S010:C(0070:M:n..2,0073:C:a1)",
            "UNT|Fin de message|Message trailer|0074:M:n..6;0062:M:an..14",
            "UNS|Séparation des sections|Section control|0081:M:a1",
            "BGM|Début de message|Beginning of message|C002:C(1001:C:an..3,1131:C:an..3,3055:C:an..3,1000:C:an..35);1004:C:an..35;1225:C:an..3;4343:C:an..3",
            "DTM|Date, heure, période|Date/time/period|C507:M(2005:M:an..3,2380:C:an..35,2379:C:an..3)",
            "FTX|Texte libre|Free text|4451:M:an..3;4453:C:an..3;C107:C(4441:M:an..17,1131:C:an..3,3055:C:an..3);C108:C(4440:M:an..70,4440:C:an..70,4440:C:an..70,4440:C:an..70,4440:C:an..70);3453:C:an..3",
            "RFF|Référence|Reference|C506:M(1153:M:an..3,1154:C:an..35,1156:C:an..6,4000:C:an..35)",
            "NAD|Nom et adresse|Name and address|3035:M:an..3;C082:C(3039:M:an..35,1131:C:an..3,3055:C:an..3);C058:C(3124:M:an..35,3124:C:an..35);C080:C(3036:M:an..35,3036:C:an..35,3045:C:an..3);C059:C(3042:M:an..35,3042:C:an..35);3164:C:an..35;3229:C:an..9;3251:C:an..9;3207:C:an..3",
            "LOC|Lieu|Place/location identification|3227:M:an..3;C517:C(3225:C:an..25,1131:C:an..3,3055:C:an..3,3224:C:an..70)",
            "CTA|Contact|Contact information|3139:C:an..3;C056:C(3413:C:an..17,3412:C:an..35)",
            "COM|Moyen de communication|Communication contact|C076:M(3148:M:an..512,3155:M:an..3)",
            "CUX|Devises|Currencies|C504:C(6347:M:an..3,6345:C:an..3,6343:C:an..3,6348:C:n..4);C504:C(6347:M:an..3,6345:C:an..3,6343:C:an..3,6348:C:n..4);5402:C:n..12;6341:C:an..3",
            "TAX|Taxe|Duty/tax/fee details|5283:M:an..3;C241:C(5153:C:an..3,1131:C:an..3,3055:C:an..3,5152:C:an..35);C533:C(5289:M:an..6,1131:C:an..3,3055:C:an..3);5286:C:an..15;C243:C(5279:C:an..7,1131:C:an..3,3055:C:an..3,5278:C:an..17);5305:C:an..3;3446:C:an..20",
            "MOA|Montant|Monetary amount|C516:M(5025:M:an..3,5004:C:n..18,6345:C:an..3,6343:C:an..3,4405:C:an..3)",
            "PCD|Pourcentage|Percentage details|C501:M(5245:M:an..3,5482:M:n..10,5249:C:an..3,1131:C:an..3,3055:C:an..3)",
            "QTY|Quantité|Quantity|C186:M(6063:M:an..3,6060:M:n..15,6411:C:an..3)",
            "MEA|Mesure|Measurements|6311:M:an..3;C502:C(6313:C:an..3,6321:C:an..3,6155:C:an..17,6154:C:an..70);C174:C(6411:M:an..3,6314:C:n..18,6162:C:n..18,6152:C:n..18,6432:C:n..2)",
            "PAC|Emballage|Package|7224:C:n..8;C531:C(7075:C:an..3,7233:C:an..3,7073:C:an..3);C202:C(7065:C:an..17,1131:C:an..3,3055:C:an..3,7064:C:an..35)",
            "PCI|Marquage de colis|Package identification|4233:C:an..3;C210:C(7102:M:an..35,7102:C:an..35);8275:C:an..3;C827:C(7511:M:an..3,1131:C:an..3,3055:C:an..3)",
            "GIN|Numéros d'identification|Goods identity number|7405:M:an..3;C208:M(7402:M:an..35,7402:C:an..35);C208:C(7402:M:an..35,7402:C:an..35)",
            "ALC|Remise ou charge|Allowance or charge|5463:M:an..3;C552:C(1230:C:an..35,5189:C:an..3);4471:C:an..3;1227:C:an..3;C214:C(7161:C:an..3,1131:C:an..3,3055:C:an..3,7160:C:an..35)",
            "TDT|Transport|Details of transport|8051:M:an..3;8028:C:an..17;C220:C(8067:C:an..3,8066:C:an..17);C228:C(8179:C:an..8,8178:C:an..17)",
            "TOD|Conditions de livraison|Terms of delivery|4055:C:an..3;4215:C:an..3;C100:C(4053:C:an..3,1131:C:an..3,3055:C:an..3,4052:C:an..70)",
            "PAT|Conditions de paiement|Payment terms basis|4279:M:an..3;C110:C(4277:M:an..17,1131:C:an..3,3055:C:an..3,4276:C:an..35);C112:C(2475:M:an..3,2009:C:an..3,2151:C:an..3,2152:C:n..3)",
            "ALI|Informations complémentaires|Additional information|3239:C:an..3;9213:C:an..3;4183:C:an..3",
            "LIN|Ligne d'article|Line item|1082:C:an..6;1229:C:an..3;C212:C(7140:C:an..35,7143:C:an..3,1131:C:an..3,3055:C:an..3);C829:C(5495:M:an..3,1082:C:an..6);1222:C:n..2;7083:C:an..3",
            "PIA|Identification complémentaire de l'article|Additional product id|4347:M:an..3;C212:M(7140:C:an..35,7143:C:an..3,1131:C:an..3,3055:C:an..3);C212:C(7140:C:an..35,7143:C:an..3,1131:C:an..3,3055:C:an..3)",
            "IMD|Description de l'article|Item description|7077:C:an..3;C272:C(7081:C:an..3,1131:C:an..3,3055:C:an..3);C273:C(7009:C:an..17,1131:C:an..3,3055:C:an..3,7008:C:an..35,7008:C:an..35,3453:C:an..3);7383:C:an..3",
            "PRI|Prix|Price details|C509:C(5125:M:an..3,5118:C:n..15,5375:C:an..3,5387:C:an..3,5284:C:n..9,6411:C:an..3);5213:C:an..3",
            "QVR|Écart de quantité|Quantity variances|C279:C(6064:M:n..15,6063:C:an..3);4221:C:an..3;C960:C(4295:C:an..3,1131:C:an..3,3055:C:an..3,4294:C:an..35)",
            "CNT|Total de contrôle|Control total|C270:M(6069:M:an..3,6066:M:n..18,6411:C:an..3)",
            "PGI|Groupe de produits|Product group information|C288:M(5379:M:an..3,1131:C:an..3,3055:C:an..3);C289:C(5389:C:an..25,1131:C:an..3,3055:C:an..3,5388:C:an..35)",
            "CPS|Séquence d'emballage|Consignment packing sequence|7164:M:an..12;7166:C:an..12;7075:C:an..3",
        };
        #endregion

        #region Composites et éléments
        /// <summary>
        /// Composites : « code|nom »
        /// </summary>
        public static readonly string[] Composites =
        {
            "S001|Identifiant de syntaxe", "S002|Émetteur de l'échange", "S003|Destinataire de l'échange", "S004|Date et heure de préparation",
            "S005|Mot de passe du destinataire", "S009|Identifiant du message", "S010|Statut du transfert", "C002|Nom du document/message",
            "C507|Date/heure/période", "C107|Code du texte", "C108|Texte libre", "C506|Référence", "C082|Identification du partenaire",
            "C058|Nom et adresse", "C080|Nom du partenaire", "C059|Rue", "C517|Identification du lieu", "C056|Contact", "C076|Communication",
            "C504|Devise", "C241|Type de taxe", "C533|Compte de taxe", "C243|Détail de la taxe", "C516|Montant", "C501|Pourcentage",
            "C186|Quantité", "C502|Détail de la mesure", "C174|Valeur et plage", "C531|Détail de l'emballage", "C202|Type d'emballage",
            "C210|Marques et étiquettes", "C827|Type de marquage", "C208|Plage de numéros", "C552|Remise/charge", "C214|Remise/charge spéciale",
            "C220|Mode de transport", "C228|Moyen de transport", "C100|Conditions de livraison", "C110|Conditions de paiement",
            "C112|Période des conditions de paiement", "C212|Numéro d'article", "C829|Sous-ligne", "C272|Caractéristique de l'article",
            "C273|Description de l'article", "C509|Prix", "C279|Écart de quantité", "C960|Motif de modification", "C270|Contrôle",
            "C288|Groupe de produits", "C289|Nom du groupe de produits",
        };

        /// <summary>
        /// Éléments : « code|nom » ; « * » devant le nom : qualifiant (distingue les occurrences d'un segment, non exporté)
        /// </summary>
        public static readonly string[] Elements =
        {
            "0001|Identifiant de syntaxe", "0002|Version de syntaxe", "0004|Identification de l'émetteur", "0007|Qualifiant d'identification",
            "0008|Adresse de routage", "0010|Identification du destinataire", "0014|Adresse de routage", "0017|Date", "0019|Heure",
            "0020|Référence de contrôle de l'échange", "0022|Mot de passe", "0025|Qualifiant du mot de passe", "0026|Référence de l'application",
            "0029|Priorité", "0031|Demande d'accusé de réception", "0032|Identifiant de l'accord", "0035|Indicateur de test",
            "0036|Nombre de messages", "0051|Agence de contrôle", "0052|Version du message", "0054|Révision du message",
            "0057|Code attribué par l'association", "0062|Référence du message", "0065|*Type de message", "0068|Référence d'accès commun",
            "0070|Numéro de transfert", "0073|Premier et dernier transfert", "0074|Nombre de segments du message", "0081|*Identification de section",
            "1000|Nom du document", "1001|*Nom du document (code)", "1004|Numéro du document", "1082|Numéro de ligne", "1131|Liste de codes",
            "1153|*Qualifiant de référence", "1154|Numéro de référence", "1156|Numéro de ligne de la référence", "1222|Niveau de configuration",
            "1225|Fonction du message", "1227|Ordre de calcul", "1229|Action demandée", "1230|Numéro de la remise/charge", "2005|*Qualifiant de date",
            "2009|Relation de temps", "2151|Type de période", "2152|Nombre de périodes", "2379|Format de la date", "2380|Date/heure/période",
            "2475|Référence de temps", "3035|*Rôle du partenaire", "3036|Nom du partenaire", "3039|Identifiant du partenaire", "3042|Rue et numéro",
            "3045|Format du nom", "3055|Agence responsable", "3124|Ligne de nom et adresse", "3139|*Fonction du contact", "3148|Numéro de communication",
            "3155|*Canal de communication", "3164|Ville", "3207|Pays", "3224|Nom du lieu", "3225|Identification du lieu", "3227|*Qualifiant de lieu",
            "3229|Région", "3239|Pays d'origine", "3251|Code postal", "3412|Nom du contact", "3413|Identifiant du contact", "3446|Numéro de TVA",
            "3453|Langue", "4000|Version de la référence", "4052|Conditions de livraison", "4053|Conditions de livraison (code)",
            "4055|Fonction des conditions de livraison", "4183|Condition spéciale", "4215|Paiement du transport", "4221|Motif de l'écart",
            "4233|*Instructions de marquage", "4276|Conditions de paiement", "4277|Conditions de paiement (code)", "4279|Type de conditions de paiement",
            "4294|Motif de modification", "4295|Motif de modification (code)", "4343|Type de réponse", "4347|*Fonction de l'identifiant",
            "4405|Statut", "4440|Texte libre", "4441|Texte codé", "4451|*Sujet du texte", "4453|Fonction du texte", "4471|Règlement",
            "5004|Montant", "5118|Prix", "5125|*Qualifiant de prix", "5152|Type de taxe", "5153|Type de taxe (code)", "5189|Remise/charge (code)",
            "5213|Sous-ligne de prix", "5245|*Qualifiant de pourcentage", "5249|Base du pourcentage", "5278|Taux de taxe", "5279|Base du taux de taxe",
            "5283|*Fonction de la taxe", "5284|Base de prix", "5286|Assiette de la taxe", "5289|Compte de taxe", "5305|Catégorie de taxe",
            "5375|Type de prix", "5379|*Groupe de produits (code)", "5387|Qualifiant du type de prix", "5388|Nom du groupe de produits",
            "5389|Groupe de produits", "5402|Taux de change", "5463|*Indicateur remise/charge", "5482|Pourcentage", "5495|Indicateur de sous-ligne",
            "6060|Quantité", "6063|*Qualifiant de quantité", "6064|Écart de quantité", "6066|Valeur de contrôle", "6069|*Qualifiant de contrôle",
            "6152|Valeur maximum", "6154|Attribut mesuré", "6155|Attribut mesuré (code)", "6162|Valeur minimum", "6311|*Qualifiant de mesure",
            "6313|Dimension mesurée", "6314|Valeur mesurée", "6321|Signification de la mesure", "6341|Marché des changes",
            "6343|Type de devise", "6345|Devise", "6347|*Qualifiant de devise", "6348|Base de taux", "6411|Unité de mesure", "6432|Chiffres significatifs",
            "7008|Description de l'article", "7009|Description de l'article (code)", "7064|Type d'emballage", "7065|Type d'emballage (code)",
            "7073|Conditions de l'emballage", "7075|Niveau d'emballage", "7077|*Type de description", "7081|*Caractéristique de l'article",
            "7083|Type de sous-ligne", "7102|Marques et étiquettes", "7140|Numéro d'article", "7143|*Type de numéro d'article",
            "7160|Remise/charge spéciale", "7161|Remise/charge spéciale (code)", "7164|Numéro de hiérarchie", "7166|Hiérarchie parente",
            "7224|Nombre de colis", "7233|Emballage (code)", "7383|Surface", "7402|Numéro d'identification", "7405|*Qualifiant d'identité",
            "7511|Type de marquage", "8028|Numéro de voyage", "8051|*Étape du transport", "8066|Mode de transport", "8067|Mode de transport (code)",
            "8178|Moyen de transport", "8179|Moyen de transport (code)", "8275|Conteneur", "9213|Type de régime douanier",
        };

        /// <summary>
        /// Listes de codes : « élément|code=nom|code=nom… »
        /// </summary>
        public static readonly string[] Codes =
        {
            "0081|D=Détail|S=Synthèse",
            "1001|9=Catalogue de prix et de ventes|220=Commande|231=Réponse à une commande|351=Avis d'expédition|105=Commande d'achat|402=Commande de réassort",
            "1153|ON=Numéro de commande|VN=Numéro de commande fournisseur|CT=Contrat|PL=Liste de prix|DQ=Bon de livraison|AAK=Avis d'expédition|IT=Code interne client|VA=Numéro de TVA|API=Identifiant supplémentaire|PD=Promotion",
            "1225|9=Original|5=Remplacement|1=Annulation|4=Modification|29=Accepté sans modification|27=Non accepté",
            "1229|1=Ajout|2=Suppression|3=Modification|5=Accepté sans modification|7=Non accepté",
            "2005|137=Date du document|2=Livraison demandée|63=Livraison au plus tard|64=Livraison au plus tôt|11=Expédition|17=Livraison estimée|35=Livraison réelle|171=Date de référence|194=Début|206=Fin|361=Date limite de vente",
            "2379|102=SSAAMMJJ|203=SSAAMMJJHHMM|718=SSAAMMJJ-SSAAMMJJ",
            "3035|BY=Acheteur|SU=Fournisseur|DP=Lieu de livraison|IV=Facturé à|SF=Expédié de|ST=Livré à|UC=Destinataire final|MF=Fabricant",
            "3139|OC=Service des commandes|PD=Achats|DL=Livraisons",
            "3155|TE=Téléphone|FX=Télécopie|EM=Courriel",
            "3227|7=Lieu de livraison|11=Lieu de déchargement|14=Emplacement",
            "4233|33E=Étiquette SSCC|ZZZ=Mutuellement défini",
            "4347|1=Identification supplémentaire|5=Identification du produit",
            "4451|AAI=Information générale|ZZZ=Mutuellement défini|PUR=Achats|DEL=Livraison",
            "5125|AAA=Prix net|AAB=Prix brut|AAE=Prix d'information|INF=Prix de vente conseillé",
            "5245|1=Remise|3=Majoration",
            "5283|7=Taxe",
            "5379|1=Catégorie de produits|4=Collection",
            "5463|A=Remise|C=Charge",
            "6063|21=Quantité commandée|12=Quantité expédiée|46=Quantité livrée|59=Unités consommateur|1=Quantité individuelle|53=Quantité minimum de commande|113=Quantité à livrer|192=Quantité gratuite",
            "6069|1=Total des quantités|2=Nombre de lignes",
            "6311|PD=Dimensions physiques|AAE=Mesure",
            "6347|2=Devise de référence|4=Devise de la commande",
            "6411|PCE=Pièce|KGM=Kilogramme|MTR=Mètre|LTR=Litre",
            "7077|F=Texte libre|C=Code|B=Code et texte",
            "7081|35=Couleur|98=Taille|79=Autre caractéristique|BRN=Marque|DSC=Description",
            "7143|EN=Code EAN|SRV=Code EAN.UCC|SA=Référence du fournisseur|IN=Référence de l'acheteur|BP=Référence de l'acheteur",
            "7405|BJ=SSCC|ML=Numéro de lot",
            "8051|20=Transport principal",
        };
        #endregion
    }
}
