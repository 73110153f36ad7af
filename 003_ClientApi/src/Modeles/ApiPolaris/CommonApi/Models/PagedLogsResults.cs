using System.Collections.Generic;

namespace ApiPolaris.CommonApi.Models
{
    /// <summary>
    /// Une page du journal de l'application
    /// </summary>
    public class PagedLogsResults
    {
        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }

        public List<string> Lines { get; set; }
    }
}
