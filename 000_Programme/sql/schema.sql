-- Base du programme (PostgreSQL 15) : les tables, colonnes et fonctions que le code lit ou écrit.

-- Tâches automatisées : paramètres (XML de leur contrôle) et dernière exécution sans erreur
create table tachecron (
    no_tache bigserial primary key,
    titre text not null unique,
    parametres text not null default '',
    derniere_sans_erreur timestamp
);
