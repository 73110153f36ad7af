namespace NetworkLayer.Comm
{
    /// <summary>
    /// Licence du démon telle que les tâches la voient : son nom
    /// </summary>
    public class VNWLicence
    {
        public string Name = "";
    }
}
