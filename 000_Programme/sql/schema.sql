-- Base du programme (PostgreSQL 15) : les tables, colonnes et fonctions que le code lit ou écrit.

-- Tâches automatisées : paramètres (XML de leur contrôle) et dernière exécution sans erreur
create table tachecron (
    no_tache bigserial primary key,
    titre text not null unique,
    parametres text not null default '',
    derniere_sans_erreur timestamp
);

-- 004 Exportation EDI : articles, ventes, mouvements, réceptions, compteurs de passage
create sequence noedi maxvalue 99999999999999 cycle;
create aggregate array_accum(anycompatible) (sfunc = array_append, stype = anycompatiblearray, initcond = '{}');

create table societe (
    no_societe bigserial primary key,
    nom text not null default ''
);
create table magasin (
    no_magasin bigserial primary key,
    code_magasin int not null default 0,
    nom text not null default '',
    ville text not null default '',
    no_societe bigint
);
create table marque (
    no_marque bigserial primary key,
    nom text not null default ''
);
create table lienfourmarque (
    no_marque bigint not null,
    no_fournisseur bigint not null
);
create table niveau2 (
    no_niveau2 bigserial primary key,
    libelle text not null default ''
);
create table modele (
    no_modele bigserial primary key,
    code_modele text not null default '',
    libelle text not null default '',
    no_marque bigint,
    quarantaine int not null default 0
);
create table critmod (
    no_critmod bigserial primary key,
    no_modele bigint,
    no_niveau2 bigint,
    quarantaine int not null default 0
);
create table libtaille (
    no_libtaille bigserial primary key,
    libelle text not null default ''
);
create table code (
    no_code bigserial primary key,
    code text not null,
    type int not null default 1
);
create table critcode (
    no_critmod bigint not null,
    no_libtaille bigint not null,
    no_code bigint not null
);
create table article (
    no_article bigserial primary key,
    no_critmod bigint,
    no_libtaille bigint,
    no_magasin bigint,
    stock int not null default 0,
    pva numeric not null default 0
);
create table entvte (
    no_entvte bigserial primary key,
    no_magasin bigint,
    date_vte date,
    caisse int not null default 0,
    cloture boolean not null default false,
    flag int not null default 0
);
create table ligvte (
    no_ligvte bigserial primary key,
    no_entvte bigint,
    t_dateinsert timestamp not null default now()
);
create table detvte (
    no_detvte bigserial primary key,
    no_ligvte bigint,
    no_article bigint,
    no_critmod bigint,
    date_vte date,
    qt_vte int not null default 0,
    pvt numeric not null default 0,
    taxe1 numeric not null default 0,
    remise numeric not null default 0,
    pv numeric not null default 0,
    pamp numeric not null default 0,
    n_debit int not null default 0
);
create table compterpassage (
    no_magasin bigint,
    date date,
    sens int not null default 0,
    passage int not null default 0
);
create table mvtmagasin (
    no_mvtmagasin bigserial primary key,
    datevaleur date
);
create table mvtlig (
    no_mvtlig bigserial primary key,
    no_mvtmagasin bigint
);
create table mvtdet (
    no_mvtlig bigint,
    no_article bigint,
    qt_mvt int not null default 0,
    t_sens int not null default 1
);
create table entcde (
    no_entcde bigserial primary key,
    tag text not null default '',
    annulation boolean not null default false,
    flag2 int not null default 0
);
create table entmvt (
    no_entmvt bigserial primary key,
    no_entcde bigint,
    no_magasin bigint,
    no_fournisseur bigint,
    date_ent date,
    annulation boolean not null default false,
    maj int not null default 0
);
create table ligmvt (
    no_ligmvt bigserial primary key,
    no_entmvt bigint,
    code_ligne int not null default 0
);
create table detmvt (
    no_ligmvt bigint,
    no_article bigint,
    qt_liv int not null default 0,
    t_flag_type int not null default 0
);

-- 005 Splio : clients, cartes, bons, abonnements, magasins, ventes, produits (tâches S1 à S5), fusion des clients
create table if not exists internaldatas (data_name text primary key);
alter table internaldatas add column if not exists data_value text;
create table if not exists pays (no_pays bigserial primary key);
alter table pays add column if not exists pays text not null default '',
    add column if not exists codeiso text not null default '',
    add column if not exists iso_3166a2 text not null default '';
create table if not exists adresses (no_adresses bigserial primary key);
alter table adresses add column if not exists adresse1 text not null default '',
    add column if not exists adresse2 text not null default '',
    add column if not exists adresse3 text not null default '',
    add column if not exists code_postal text not null default '',
    add column if not exists ville text not null default '',
    add column if not exists no_pays bigint,
    add column if not exists t_lastmaj timestamp not null default now();
create table if not exists familleclient (no_familleclient bigserial primary key);
alter table familleclient add column if not exists no_magasin bigint,
    add column if not exists date_create timestamp not null default now(),
    add column if not exists t_lastmaj timestamp not null default now();
create table if not exists membre (no_membre bigserial primary key);
alter table membre add column if not exists no_familleclient bigint,
    add column if not exists no_adresses bigint,
    add column if not exists mail text not null default '',
    add column if not exists tel1 text not null default '',
    add column if not exists tel2 text not null default '',
    add column if not exists nom text not null default '',
    add column if not exists prenom text not null default '',
    add column if not exists aa1 int not null default 0,
    add column if not exists mm1 int not null default 0,
    add column if not exists jj1 int not null default 0,
    add column if not exists sexe int not null default 0,
    add column if not exists ident text not null default '',
    add column if not exists chef boolean not null default false,
    add column if not exists modifanniversaire date,
    add column if not exists quarantaine int not null default 0,
    add column if not exists t_lastmodif timestamp not null default now(),
    add column if not exists t_lastmaj timestamp not null default now();
create table if not exists carte (no_carte bigserial primary key);
alter table carte add column if not exists no_membre bigint,
    add column if not exists vente numeric not null default 0,
    add column if not exists n_passage int not null default 0,
    add column if not exists n_point int not null default 0,
    add column if not exists quarantaine int not null default 0,
    add column if not exists t_lastmodif timestamp not null default now();
create table if not exists bon (no_bon bigserial primary key);
alter table bon add column if not exists no_membre bigint,
    add column if not exists no_code bigint,
    add column if not exists montant numeric,
    add column if not exists type_bon int not null default 1,
    add column if not exists libelle text not null default '',
    add column if not exists date_emis date,
    add column if not exists date_validite date,
    add column if not exists date_retour date,
    add column if not exists n_retour int not null default 0,
    add column if not exists quarantaine int not null default 0;
create table if not exists cachemembre (no_membre bigint not null);
alter table cachemembre add column if not exists prefix text not null,
    add column if not exists cle text not null;
create table if not exists mappage (nomtable text not null);
alter table mappage add column if not exists vno_interne bigint not null,
    add column if not exists no_interne bigint,
    add column if not exists t_lastmodif timestamp not null default now();
create table if not exists clidiffusion (no_clidiffusion bigint primary key);
alter table clidiffusion add column if not exists libelle text not null default '';
insert into clidiffusion values (32768, 'Courriel'), (49152, 'SMS') on conflict do nothing;
create table if not exists clidiffusionlien (no_clidiffusionlien bigserial primary key);
alter table clidiffusionlien add column if not exists no_membre bigint,
    add column if not exists no_clidiffusion bigint,
    add column if not exists dateentrer timestamp not null default now(),
    add column if not exists t_lastmodif timestamp not null default now();
create table if not exists modreg (no_ligvte bigint);
alter table modreg add column if not exists no_reglement bigint,
    add column if not exists rg numeric not null default 0;
create table if not exists reglement (no_reglement bigserial primary key);
alter table reglement add column if not exists type_reg text not null default '';
create table if not exists rev_user (no_rev_user bigserial primary key);
alter table rev_user add column if not exists nom text not null default '',
    add column if not exists prenom text not null default '';
create table if not exists collection (no_collection bigserial primary key);
alter table collection add column if not exists libelle text not null default '';
create table if not exists niveau1 (no_niveau1 bigserial primary key, libelle text not null default '');
create table if not exists niveau3 (no_niveau3 bigserial primary key, libelle text not null default '');
create table if not exists niveau4 (no_niveau4 bigserial primary key, libelle text not null default '');
create table if not exists classification (no_classification bigserial primary key);
alter table classification add column if not exists no_classificationlien bigint,
    add column if not exists libelle text not null default '',
    add column if not exists t_coderef text not null default '';
create table if not exists urlproduit (no_critmod bigint);
alter table urlproduit add column if not exists no_magasin bigint,
    add column if not exists url text not null default '',
    add column if not exists typeurl int not null default 0,
    add column if not exists index int not null default 0;
create table if not exists listesequencephoto (no_sequencephoto bigint);
alter table listesequencephoto add column if not exists no_photo bigint,
    add column if not exists index int not null default 0;
alter table societe add column if not exists siret text not null default '',
    add column if not exists code_naf text not null default '',
    add column if not exists t_lastmodif timestamp not null default now();
alter table magasin add column if not exists adresse1 text not null default '',
    add column if not exists adresse2 text not null default '',
    add column if not exists adresse3 text not null default '',
    add column if not exists code_postal text not null default '',
    add column if not exists no_pays bigint,
    add column if not exists exterieur boolean not null default false,
    add column if not exists longitude numeric,
    add column if not exists latitude numeric,
    add column if not exists mail1 text not null default '',
    add column if not exists tel1 text not null default '',
    add column if not exists quarantaine int not null default 0,
    add column if not exists jourouverture int not null default 0,
    add column if not exists horaires text not null default '',
    add column if not exists lundi_hd text, add column if not exists lundi_hf text,
    add column if not exists mardi_hd text, add column if not exists mardi_hf text,
    add column if not exists mercredi_hd text, add column if not exists mercredi_hf text,
    add column if not exists jeudi_hd text, add column if not exists jeudi_hf text,
    add column if not exists vendredi_hd text, add column if not exists vendredi_hf text,
    add column if not exists samedi_hd text, add column if not exists samedi_hf text,
    add column if not exists dimanche_hd text, add column if not exists dimanche_hf text,
    add column if not exists t_lastmodif timestamp not null default now();
alter table modele add column if not exists no_classification bigint,
    add column if not exists coderef text not null default '',
    add column if not exists propriete1 text not null default '',
    add column if not exists propriete2 text not null default '',
    add column if not exists propriete8 text not null default '',
    add column if not exists propriete9 text not null default '',
    add column if not exists propriete10 text not null default '',
    add column if not exists propriete11 text not null default '',
    add column if not exists propriete12 text not null default '',
    add column if not exists t_lastmaj timestamp not null default now();
alter table critmod add column if not exists coderef text not null default '',
    add column if not exists libelle text not null default '',
    add column if not exists no_sequencephoto bigint,
    add column if not exists no_niveau1 bigint,
    add column if not exists no_niveau3 bigint,
    add column if not exists no_niveau4 bigint,
    add column if not exists t_lastmaj timestamp not null default now();
alter table critcode add column if not exists no_dispotaille bigint;
alter table article add column if not exists no_dispotaille bigint,
    add column if not exists pa numeric not null default 0,
    add column if not exists t_dateinsert timestamp not null default now(),
    add column if not exists t_lastmodif timestamp not null default now();
alter table ligvte add column if not exists no_carte bigint,
    add column if not exists pvtttc numeric not null default 0,
    add column if not exists pvtht numeric not null default 0,
    add column if not exists remisettc numeric not null default 0,
    add column if not exists nomlogiciel text not null default '',
    add column if not exists typeventeinternet int not null default 0,
    add column if not exists annulation boolean not null default false,
    add column if not exists heureutc timestamp,
    add column if not exists no_rev_user bigint,
    add column if not exists t_lastmodif timestamp not null default now();
alter table detvte add column if not exists pvtttc numeric not null default 0,
    add column if not exists tva numeric not null default 0,
    add column if not exists remiseartttc numeric not null default 0,
    add column if not exists typeensemble text not null default '',
    add column if not exists heure timestamp,
    add column if not exists t_lastmodif timestamp not null default now();
-- référence d'un produit : celle du modèle suivie de celle de sa couleur
create or replace function coderef(text, text) returns text language sql immutable as
    $$ select coalesce($1, '') || coalesce($2, '') $$;
-- classification d'un modèle, de la racine à son nœud : code puis libellé de chaque niveau
create or replace function getsclassification(bigint) returns text[] language sql stable as $$
    with recursive c(no_classification, no_classificationlien, t_coderef, libelle, profondeur) as (
        select no_classification, no_classificationlien, t_coderef, libelle, 0 from classification where no_classification = $1
        union all
        select p.no_classification, p.no_classificationlien, p.t_coderef, p.libelle, c.profondeur + 1
        from classification p join c on p.no_classification = c.no_classificationlien)
    select coalesce(array_agg(v order by profondeur desc, o), '{}') from c, lateral (values (1, t_coderef), (2, libelle)) as x(o, v) $$;
-- 008 Alimentation, alertes de la caisse (HTMLAlerte) : vente en cours, carte du membre, son type, ses cadeaux, ses comptes
alter table magasin add column if not exists exterieur boolean not null default false;
alter table entvte add column if not exists modeecole boolean not null default false;
alter table ligvte add column if not exists no_carte bigint;
alter table ligvte add column if not exists encours boolean not null default false;
alter table ligvte add column if not exists montantfid numeric not null default 0;
alter table ligvte add column if not exists fidactive boolean not null default false;
alter table ligvte add column if not exists boncadeaux text not null default '';
create table if not exists modreg (no_ligvte bigint);
alter table modreg add column if not exists rg numeric not null default 0;
alter table modreg add column if not exists erreur text not null default '';
create table if not exists membre (no_membre bigserial primary key);
alter table membre add column if not exists mail text not null default '';
alter table membre add column if not exists tel1 text not null default '';
alter table membre add column if not exists tel2 text not null default '';
alter table membre add column if not exists jj1 int not null default 0;
alter table membre add column if not exists mm1 int not null default 0;
alter table membre add column if not exists jj2 int not null default 0;
alter table membre add column if not exists mm2 int not null default 0;
alter table membre add column if not exists jj3 int not null default 0;
alter table membre add column if not exists mm3 int not null default 0;
create table if not exists typecarte (no_typecarte bigserial primary key);
alter table typecarte add column if not exists libelle text not null default '';
alter table typecarte add column if not exists point boolean not null default false;
alter table typecarte add column if not exists fidelite boolean not null default false;
alter table typecarte add column if not exists cadeau boolean not null default false;
alter table typecarte add column if not exists minpoint int not null default 0;
alter table typecarte add column if not exists actioncarte int not null default 0;
create table if not exists carte (no_carte bigserial primary key);
alter table carte add column if not exists no_membre bigint;
alter table carte add column if not exists no_typecarte bigint;
alter table carte add column if not exists n_point int not null default 0;
alter table carte add column if not exists date_validite date;
alter table carte add column if not exists quarantaine int not null default 0;
create table typecartemagasin (
    no_typecarte bigint not null,
    no_magasin bigint not null
);
create table cadeautypecarte (
    no_cadeautypecarte bigserial primary key,
    no_typecarte bigint not null,
    libelle text not null default '',
    point int not null default 0,
    montant numeric,
    pourcentage numeric,
    cheque boolean not null default false
);
-- comptes en cours d'un membre : type 0 crédit, 1 chèque différé ; restant : ce qui reste dû
create table compteclient (
    no_compteclient bigserial primary key,
    no_membre bigint not null,
    type int not null default 0,
    montant numeric not null default 0,
    restant numeric not null default 0
);

-- 001 Mailing : les mailings, les clients visés par leurs SMS (téléphone portable tel1), les monnaies des bons
create table mailing (
    no_mailing bigserial primary key,
    libelle text not null default '',
    sms_message text not null default '',
    bons text not null default ''
);
create table if not exists membre (
    no_membre bigserial primary key
);
alter table membre add column if not exists nom text not null default '';
alter table membre add column if not exists prenom text not null default '';
alter table membre add column if not exists tel1 text not null default '';
alter table membre add column if not exists quarantaine int not null default 0;
create table if not exists monnaies (
    no_monnaies bigserial primary key
);
alter table monnaies add column if not exists code text not null default '';
alter table monnaies add column if not exists libelle text not null default '';
insert into monnaies (no_monnaies, code, libelle) values (1, 'EUR', 'Euro') on conflict do nothing;
select setval(pg_get_serial_sequence('monnaies', 'no_monnaies'), (select max(no_monnaies) from monnaies));

-- 006 Referencier : profils d'importation (param_referencier.donneexml : XML de mellaNia.Common.OptionImp), fournisseurs,
-- mappages des codes des fournisseurs (ref_<x> : code_<x> du fournisseur -> no_<x> local) et leurs tables locales
create table if not exists fournisseur (no_fournisseur bigserial primary key);
alter table fournisseur add column if not exists nom text not null default '';
create table if not exists param_referencier (no_param_referencier bigserial primary key);
alter table param_referencier add column if not exists libelle text not null default '';
alter table param_referencier add column if not exists no_fournisseur bigint;
alter table param_referencier add column if not exists donneexml text not null default '';
create table if not exists lienfourmarque (no_marque bigint not null, no_fournisseur bigint not null);
alter table marque add column if not exists quarantaine int not null default 0;
create table if not exists categorie1 (no_categorie1 bigserial primary key);
alter table categorie1 add column if not exists libelle text not null default '';
create table if not exists categorie2 (no_categorie2 bigserial primary key);
alter table categorie2 add column if not exists libelle text not null default '';
create table if not exists categorie3 (no_categorie3 bigserial primary key);
alter table categorie3 add column if not exists libelle text not null default '';
create table if not exists categorie4 (no_categorie4 bigserial primary key);
alter table categorie4 add column if not exists libelle text not null default '';
create table if not exists niveau1 (no_niveau1 bigserial primary key);
alter table niveau1 add column if not exists libelle text not null default '';
create table if not exists niveau2 (no_niveau2 bigserial primary key);
alter table niveau2 add column if not exists libelle text not null default '';
create table if not exists niveau3 (no_niveau3 bigserial primary key);
alter table niveau3 add column if not exists libelle text not null default '';
create table if not exists niveau4 (no_niveau4 bigserial primary key);
alter table niveau4 add column if not exists libelle text not null default '';
create table if not exists collection (no_collection bigserial primary key);
alter table collection add column if not exists libelle text not null default '';
create table if not exists magasin (no_magasin bigserial primary key);
alter table magasin add column if not exists nom text not null default '';
create table if not exists marque (no_marque bigserial primary key);
alter table marque add column if not exists nom text not null default '';
create table if not exists saison (no_saison bigserial primary key);
alter table saison add column if not exists libelle text not null default '';
create table if not exists sous_famille (no_sous_famille bigserial primary key);
alter table sous_famille add column if not exists libelle text not null default '';
create table if not exists ref_categorie1 (no_ref_categorie1 bigserial primary key, no_param_referencier bigint, code_categorie1 text not null default '', no_categorie1 bigint);
create table if not exists ref_categorie2 (no_ref_categorie2 bigserial primary key, no_param_referencier bigint, code_categorie2 text not null default '', no_categorie2 bigint);
create table if not exists ref_categorie3 (no_ref_categorie3 bigserial primary key, no_param_referencier bigint, code_categorie3 text not null default '', no_categorie3 bigint);
create table if not exists ref_categorie4 (no_ref_categorie4 bigserial primary key, no_param_referencier bigint, code_categorie4 text not null default '', no_categorie4 bigint);
create table if not exists ref_niveau1 (no_ref_niveau1 bigserial primary key, no_param_referencier bigint, code_niveau1 text not null default '', no_niveau1 bigint);
create table if not exists ref_niveau2 (no_ref_niveau2 bigserial primary key, no_param_referencier bigint, code_niveau2 text not null default '', no_niveau2 bigint);
create table if not exists ref_niveau3 (no_ref_niveau3 bigserial primary key, no_param_referencier bigint, code_niveau3 text not null default '', no_niveau3 bigint);
create table if not exists ref_niveau4 (no_ref_niveau4 bigserial primary key, no_param_referencier bigint, code_niveau4 text not null default '', no_niveau4 bigint);
create table if not exists ref_collection (no_ref_collection bigserial primary key, no_param_referencier bigint, code_collection text not null default '', no_collection bigint);
create table if not exists ref_magasin (no_ref_magasin bigserial primary key, no_param_referencier bigint, code_magasin text not null default '', no_magasin bigint);
create table if not exists ref_marque (no_ref_marque bigserial primary key, no_param_referencier bigint, code_marque text not null default '', no_marque bigint);
create table if not exists ref_saison (no_ref_saison bigserial primary key, no_param_referencier bigint, code_saison text not null default '', no_saison bigint);
create table if not exists ref_sous_famille (no_ref_sous_famille bigserial primary key, no_param_referencier bigint, code_sous_famille text not null default '', no_sous_famille bigint);

-- 004/006 Import des modèles (IModeleNew, ImportManuel) : modèles, déclinaisons, tailles et grilles, codes, articles,
-- nomenclature (sous-familles, catégories, niveaux, collections, saisons), taxes, photos, disponibilités, modèles en attente
create or replace function polaris_unaccent(text) returns text as $$
    select translate(lower($1), 'àâäáãéèêëíìîïóòôöõúùûüçñÿ', 'aaaaaeeeeiiiiooooouuuucny')
$$ language sql immutable;
create or replace function coderef(int, int) returns int as $$ select coalesce($2, $1) $$ language sql immutable;
create sequence if not exists nogencod;

alter table collection add column if not exists date_debut date;
alter table sous_famille add column if not exists no_groupe_taxe bigint, add column if not exists no_etiquette bigint;
insert into niveau1 (no_niveau1, libelle) values (16384, '') on conflict do nothing;
insert into niveau2 (no_niveau2, libelle) values (16384, '') on conflict do nothing;
insert into niveau3 (no_niveau3, libelle) values (16384, '') on conflict do nothing;
insert into niveau4 (no_niveau4, libelle) values (16384, '') on conflict do nothing;
insert into categorie1 (no_categorie1, libelle) values (16384, '') on conflict do nothing;
insert into categorie2 (no_categorie2, libelle) values (16384, '') on conflict do nothing;
insert into categorie3 (no_categorie3, libelle) values (16384, '') on conflict do nothing;
insert into categorie4 (no_categorie4, libelle) values (16384, '') on conflict do nothing;
insert into collection (no_collection, libelle) values (16384, '') on conflict do nothing;
insert into saison (no_saison, libelle) values (16384, '') on conflict do nothing;
insert into sous_famille (no_sous_famille, libelle) values (16384, '') on conflict do nothing;
create table if not exists classification (
    no_classification bigint primary key,
    t_coderef text not null default '',
    no_grille_taille bigint
);
insert into classification (no_classification) values (16384) on conflict do nothing;
alter table classification add column if not exists no_grille_taille bigint;
create table if not exists grille_taille (
    no_grille_taille bigserial primary key,
    libelle text not null default '',
    quarantaine int not null default 0,
    groupeclassification text not null default ''
);
alter table libtaille
    add column if not exists ordre int not null default 0,
    add column if not exists no_grille_taille bigint,
    add column if not exists quarantaine int not null default 0;
alter table modele
    add column if not exists no_sous_famille bigint not null default 16384,
    add column if not exists no_categorie1 bigint not null default 16384,
    add column if not exists no_categorie2 bigint not null default 16384,
    add column if not exists no_categorie3 bigint not null default 16384,
    add column if not exists no_categorie4 bigint not null default 16384,
    add column if not exists no_grille_taille bigint,
    add column if not exists no_groupe_taxe bigint,
    add column if not exists no_etiquette bigint,
    add column if not exists encombrement int,
    add column if not exists poids int,
    add column if not exists volume int[],
    add column if not exists ecotaxeht numeric,
    add column if not exists zonage text not null default '',
    add column if not exists codedouane text not null default '',
    add column if not exists no_pays bigint,
    add column if not exists coderef int,
    add column if not exists propriete1 text,
    add column if not exists propriete2 text,
    add column if not exists propriete3 text,
    add column if not exists propriete4 text,
    add column if not exists propriete5 text,
    add column if not exists propriete6 text,
    add column if not exists propriete7 text,
    add column if not exists propriete8 text,
    add column if not exists propriete9 text,
    add column if not exists propriete10 text,
    add column if not exists propriete11 text,
    add column if not exists propriete12 text,
    add column if not exists propriete13 text,
    add column if not exists propriete14 text,
    add column if not exists propriete15 text,
    add column if not exists propriete16 text,
    add column if not exists propriete17 text,
    add column if not exists propriete18 text,
    add column if not exists propriete19 text,
    add column if not exists propriete20 text,
    add column if not exists propriete21 text,
    add column if not exists propriete22 text,
    add column if not exists propriete23 text,
    add column if not exists propriete24 text,
    add column if not exists propriete25 text,
    add column if not exists propriete26 text,
    add column if not exists propriete27 text,
    add column if not exists propriete28 text,
    add column if not exists propriete29 text,
    add column if not exists propriete30 text,
    add column if not exists propriete31 text,
    add column if not exists propriete32 text,
    add column if not exists propriete33 text,
    add column if not exists propriete34 text,
    add column if not exists propriete35 text,
    add column if not exists propriete36 text,
    add column if not exists propriete37 text,
    add column if not exists propriete38 text,
    add column if not exists propriete39 text,
    add column if not exists propriete40 text;
-- propriétés des modèles sans valeur : null (le bloc de 005 les avait voulues non nulles)
alter table modele alter column propriete1 drop not null, alter column propriete2 drop not null, alter column propriete8 drop not null,
    alter column propriete9 drop not null, alter column propriete10 drop not null, alter column propriete11 drop not null,
    alter column propriete12 drop not null;
alter table critmod alter column no_niveau2 set default 16384;
alter table critmod
    add column if not exists no_niveau1 bigint not null default 16384,
    add column if not exists no_niveau3 bigint not null default 16384,
    add column if not exists no_niveau4 bigint not null default 16384,
    add column if not exists no_saison bigint not null default 16384,
    add column if not exists no_collection bigint not null default 16384,
    add column if not exists libelle text not null default '',
    add column if not exists tag text not null default '',
    add column if not exists zonage text not null default '',
    add column if not exists pm boolean not null default false,
    add column if not exists vrac boolean not null default true,
    add column if not exists no_sequencephoto bigint,
    add column if not exists no_colisgrille bigint,
    add column if not exists coderef int,
    add column if not exists propriete1 text,
    add column if not exists propriete2 text,
    add column if not exists propriete3 text,
    add column if not exists propriete4 text,
    add column if not exists propriete5 text,
    add column if not exists propriete6 text,
    add column if not exists propriete7 text,
    add column if not exists propriete8 text,
    add column if not exists propriete9 text,
    add column if not exists propriete10 text,
    add column if not exists propriete11 text,
    add column if not exists propriete12 text,
    add column if not exists propriete13 text,
    add column if not exists propriete14 text,
    add column if not exists propriete15 text,
    add column if not exists propriete16 text,
    add column if not exists propriete17 text,
    add column if not exists propriete18 text,
    add column if not exists propriete19 text,
    add column if not exists propriete20 text;
alter table article
    add column if not exists pa_hc numeric not null default 0,
    add column if not exists pa numeric not null default 0,
    add column if not exists pamp numeric not null default 0,
    add column if not exists pvaht numeric not null default 0,
    add column if not exists qsm int not null default 0;
create table if not exists groupe_taxe (
    no_groupe_taxe bigserial primary key,
    libelle text not null default ''
);
create table if not exists taxe (
    no_taxe bigserial primary key,
    no_groupe_taxe bigint,
    ordre int not null default 1
);
create table if not exists tauxtaxe (
    no_tauxtaxe bigserial primary key,
    no_taxe bigint,
    taux numeric not null default 0,
    date_debut date,
    date_fin date
);
create table if not exists pays (no_pays bigserial primary key);
alter table pays add column if not exists pays text not null default '', add column if not exists province text not null default '';
create table if not exists colisgrille (
    no_colisgrille bigserial primary key,
    libelle text not null default ''
);
create table if not exists sequencephoto (no_sequencephoto bigserial primary key);
create table if not exists photo (
    no_photo bigserial primary key,
    md5 text not null default '',
    size int not null default 0,
    donnees bytea,
    typemedia int not null default 0
);
create table if not exists listesequencephoto (
    no_sequencephoto bigint not null,
    no_photo bigint not null,
    index int not null default 0
);
create table if not exists disponibilite (
    no_disponibilite bigserial primary key,
    no_critmod bigint not null,
    no_libtaille bigint not null,
    typedispo int not null default -1,
    datedispo date,
    stockfourn int not null default 0,
    typedispopack int not null default -1,
    datedispopack date,
    datemep date,
    vrac boolean not null default true,
    taillefour text not null default ''
);
create table if not exists monnaies (
    no_monnaies bigserial primary key,
    libelle text not null default '',
    parite numeric not null default 1
);
alter table monnaies add column if not exists parite numeric not null default 1;
alter table magasin add column if not exists no_monnaies bigint;
create table if not exists tmpmodele (
    no_tmpmodele bigserial primary key,
    modele text not null default '',
    dateinsert timestamp,
    datemodification timestamp,
    groupinsert text not null default '',
    no_fournisseur bigint,
    no_classification bigint,
    no_critmod bigint
);
create table if not exists ref_rfs_modele (
    no_ref_sous_famille bigint,
    no_modele bigint
);

-- 004/006 importations (fenêtre d'importation, imports des références) : fichiers déjà importés (ControleDuFichier,
-- AddControlFile), correspondances des codes tailles et grilles, libellé Polaris de chaque correspondance importée
create table if not exists controlefichier (
    no_controlefichier bigserial primary key,
    nom text not null,
    typeimport text not null,
    no_param_referencier bigint,
    dateimport timestamp not null default now()
);
create table if not exists ref_taille (
    no_ref_taille bigserial primary key,
    no_param_referencier bigint,
    code_taille text not null default '',
    libtaille text not null default '',
    code_grille text not null default ''
);
create table if not exists ref_grille_taille (no_ref_grille_taille bigserial primary key, no_param_referencier bigint, code_grille_taille text not null default '', no_grille_taille bigint);
alter table ref_categorie1 add column if not exists libelle text not null default '';
alter table ref_categorie2 add column if not exists libelle text not null default '';
alter table ref_categorie3 add column if not exists libelle text not null default '';
alter table ref_categorie4 add column if not exists libelle text not null default '';
alter table ref_niveau1 add column if not exists libelle text not null default '';
alter table ref_niveau2 add column if not exists libelle text not null default '';
alter table ref_niveau3 add column if not exists libelle text not null default '';
alter table ref_niveau4 add column if not exists libelle text not null default '';
alter table ref_collection add column if not exists libelle text not null default '';
alter table ref_magasin add column if not exists libelle text not null default '';
alter table ref_marque add column if not exists libelle text not null default '';
alter table ref_saison add column if not exists libelle text not null default '';
alter table ref_sous_famille add column if not exists libelle text not null default '';
alter table ref_grille_taille add column if not exists libelle text not null default '';
alter table entcde add column if not exists acquittement boolean not null default false;

-- 004 importations des clients, des soldes et des inventaires (IClient, ISolde, IInventaireBarres) : familles, membres,
-- adresses, cartes et listes de diffusion des clients ; plans de solde, leurs magasins et prix ; inventaires par codes barres
create table if not exists familleclient (no_familleclient bigserial primary key);
alter table familleclient add column if not exists no_magasin bigint,
    add column if not exists date_create timestamp not null default now(),
    add column if not exists t_lastmaj timestamp not null default now();
create table if not exists adresses (no_adresses bigserial primary key);
alter table adresses add column if not exists adresse1 text not null default '',
    add column if not exists adresse2 text not null default '',
    add column if not exists adresse3 text not null default '',
    add column if not exists code_postal text not null default '',
    add column if not exists ville text not null default '',
    add column if not exists no_pays bigint,
    add column if not exists tel1 text not null default '',
    add column if not exists fax text not null default '',
    add column if not exists t_lastmaj timestamp not null default now();
create table if not exists membre (no_membre bigserial primary key);
alter table membre add column if not exists no_familleclient bigint,
    add column if not exists no_adresses bigint,
    add column if not exists nom text not null default '',
    add column if not exists prenom text not null default '',
    add column if not exists ident text not null default '',
    add column if not exists sexe int not null default 0,
    add column if not exists memo text not null default '',
    add column if not exists mail text not null default '',
    add column if not exists tel1 text not null default '',
    add column if not exists tel2 text not null default '',
    add column if not exists jj1 int not null default 0, add column if not exists mm1 int not null default 0, add column if not exists aa1 int not null default 0,
    add column if not exists jj2 int not null default 0, add column if not exists mm2 int not null default 0, add column if not exists aa2 int not null default 0,
    add column if not exists jj3 int not null default 0, add column if not exists mm3 int not null default 0, add column if not exists aa3 int not null default 0,
    add column if not exists crit1 int not null default 0, add column if not exists crit2 int not null default 0, add column if not exists crit3 int not null default 0,
    add column if not exists motdepasse text not null default '',
    add column if not exists raisonsociale text not null default '',
    add column if not exists tva_intra text not null default '',
    add column if not exists code_naf text not null default '',
    add column if not exists siret text not null default '',
    add column if not exists chef boolean not null default false,
    add column if not exists comptedepart numeric,
    add column if not exists quarantaine int not null default 0,
    add column if not exists t_lastmodif timestamp not null default now();
create table if not exists typecarte (no_typecarte bigserial primary key);
alter table typecarte add column if not exists libelle text not null default '';
create table if not exists carte (no_carte bigserial primary key);
alter table carte add column if not exists no_membre bigint,
    add column if not exists no_typecarte bigint,
    add column if not exists code text not null default '',
    add column if not exists date_emit date,
    add column if not exists date_validite date,
    add column if not exists n_point int not null default 0,
    add column if not exists n_article int not null default 0,
    add column if not exists vente numeric not null default 0,
    add column if not exists montant_cadeaux numeric not null default 0,
    add column if not exists n_passage int not null default 0,
    add column if not exists total_article int not null default 0,
    add column if not exists total_passage int not null default 0,
    add column if not exists total_vente numeric not null default 0,
    add column if not exists p_remise numeric not null default 0,
    add column if not exists quarantaine int not null default 0,
    add column if not exists t_lastmodif timestamp not null default now();
-- listes de diffusion : courrier, courriel, SMS, téléphone
create table if not exists clidiffusion (no_clidiffusion bigint primary key);
alter table clidiffusion add column if not exists libelle text not null default '';
insert into clidiffusion (no_clidiffusion, libelle) values (16384, 'Courrier'), (32768, 'Courriel'), (49152, 'SMS'), (81920, 'Téléphone') on conflict do nothing;
create table if not exists clidiffusionlien (no_clidiffusionlien bigserial primary key);
alter table clidiffusionlien add column if not exists no_membre bigint,
    add column if not exists no_clidiffusion bigint,
    add column if not exists dateentrer timestamp not null default now(),
    add column if not exists t_lastmodif timestamp not null default now();
create table if not exists soldeentete (
    no_soldeentete bigserial primary key,
    libelle text not null default '',
    code text not null default '',
    datedebut timestamp,
    datefin timestamp,
    ndemarque int not null default 1,
    promotion boolean not null default false,
    internet boolean not null default false,
    magasin boolean not null default true,
    arrondi text not null default ''
);
create table if not exists soldemagasin (
    no_soldeentete bigint not null,
    no_magasin bigint not null,
    actif boolean not null default true
);
create table if not exists soldeligne (
    no_soldeligne bigserial primary key,
    no_soldeentete bigint not null,
    no_critmod bigint,
    no_article bigint not null,
    demarque int not null default 1,
    pvs numeric,
    p numeric
);
create table if not exists entinvbar (
    no_entinvbar bigserial primary key,
    libelle text not null default '',
    no_inventaire bigint,
    no_magasin bigint,
    dateinv timestamp
);
create table if not exists invcode (
    no_invcode bigserial primary key,
    no_entinvbar bigint not null,
    code text not null default '',
    qte int not null default 0
);

-- 004/006 importations des mouvements (ICommande, IReception, IRecCde, ITransfert, IPrix, IVente…) : commandes et leurs
-- lignes, réceptions (entmvt), mouvements entre magasins (mvtmagasin), changements de prix, ventes importées
alter table entcde add column if not exists no_magasin bigint;
alter table entcde add column if not exists no_fournisseur bigint;
alter table entcde add column if not exists date_cde date;
alter table entcde add column if not exists date_liv date;
alter table entcde add column if not exists coef_pa numeric(9,3) not null default 1;
alter table entcde add column if not exists typecde int not null default 0;
alter table entcde add column if not exists no_monnaies bigint;
create table if not exists detcde (
    no_detcde bigserial primary key,
    no_entcde bigint,
    no_article bigint,
    qt_cde int not null default 0,
    qt_liv int not null default 0,
    pa numeric not null default 0,
    pv numeric not null default 0
);
alter table entmvt add column if not exists coef_pa numeric(9,3) not null default 1;
alter table entmvt add column if not exists frais numeric(12,2) not null default 0;
alter table entmvt add column if not exists no_monnaies bigint;
alter table detmvt add column if not exists pa numeric not null default 0;
alter table mvtmagasin add column if not exists no_magasin_e bigint;
alter table mvtmagasin add column if not exists no_magasin_r bigint;
alter table mvtmagasin add column if not exists typemvt int not null default 0;
alter table mvtmagasin add column if not exists coef_pa numeric not null default 1;
alter table mvtdet add column if not exists pa numeric not null default 0;
alter table entvte add column if not exists no_vendeur bigint;
create table if not exists changementprix (
    no_changementprix bigserial primary key,
    no_article bigint,
    date_application date,
    pv numeric not null default 0
);
create table if not exists site_internet (no_site_internet bigserial primary key);
alter table site_internet add column if not exists nom text not null default '';
create table if not exists descriptionweb (
    no_descriptionweb bigserial primary key,
    no_modele bigint,
    no_site_internet bigint,
    libelle text not null default '',
    description text not null default ''
);
create table if not exists chequecadeau (
    no_chequecadeau bigserial primary key,
    numero text not null default '',
    montant numeric not null default 0,
    date_validite date,
    no_magasin bigint
);
create table if not exists reservation (
    no_reservation bigserial primary key,
    no_article bigint,
    qte int not null default 0,
    nomclient text not null default '',
    date_reservation date
);
