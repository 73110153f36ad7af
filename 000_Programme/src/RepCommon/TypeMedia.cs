using System.ComponentModel;

namespace RepCommon
{
    /// <summary>
    /// Nature d'un média rattaché à un modèle
    /// </summary>
    public enum TypeMedia
    {
        [Description("Photo")] Photo,
        [Description("Vidéo")] Video,
    }
}
