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

-- 004/006 importations des mouvements (ICommande, IReception, IRecCde, ITransfert, IPrix, IVente…) : commandes et leurs
-- lignes, réceptions (entmvt), mouvements entre magasins (mvtmagasin), changements de prix, ventes importées
alter table entcde add column if not exists no_magasin bigint;
alter table entcde add column if not exists no_fournisseur bigint;
alter table entcde add column if not exists date_cde date;
alter table entcde add column if not exists date_liv date;
alter table entcde add column if not exists coef_pa numeric not null default 1;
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
alter table entmvt add column if not exists coef_pa numeric not null default 1;
alter table entmvt add column if not exists frais numeric not null default 0;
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
