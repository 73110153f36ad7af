namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Unité d'une dimension donnée au modèle (enregistrée en centimètres)
    /// </summary>
    public enum UniteMettre
    {
        CM = 1,
        M = 100,
    }
}
