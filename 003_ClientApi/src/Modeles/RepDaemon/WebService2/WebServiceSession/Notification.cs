using System;

namespace RepDaemon.WebService2.WebServiceSession
{
    /// <summary>
    /// Notification d'un utilisateur du démon
    /// </summary>
    public class Notification
    {
        public int Id { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }
    }
}
