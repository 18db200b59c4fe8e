// Stands in for Microsoft.Office.Core.Permission (Office shared library): a document's information rights management settings.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a document's permission settings.</summary>
    public interface Permission
    {
        bool Enabled { get; set; }
        bool EnableTrustedBrowser { get; set; }
        bool PermissionFromPolicy { get; }
        string PolicyName { get; }
        string RequestPermissionURL { get; set; }
    }

    /// <summary>The in-memory permission settings: no restriction.</summary>
    public class PermissionClass : Permission
    {
        public bool Enabled { get; set; }
        public bool EnableTrustedBrowser { get; set; }
        public bool PermissionFromPolicy { get; set; }
        public string PolicyName { get; set; } = string.Empty;
        public string RequestPermissionURL { get; set; } = string.Empty;
    }
}
