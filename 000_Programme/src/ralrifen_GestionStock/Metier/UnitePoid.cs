namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Unité d'un poids donné au modèle (enregistré en grammes)
    /// </summary>
    public enum UnitePoid
    {
        GR = 1,
        KG = 1000,
    }
}
