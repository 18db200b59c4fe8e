// Part of the Office stand-ins: the system clipboard as the Excel and PowerPoint stand-ins share it
// (what Excel copies, PowerPoint pastes). Not a type of the real Office libraries.
namespace Microsoft.Office.Core
{
    /// <summary>What was last copied by a stand-in (an Excel chart or range).</summary>
    public static class OfficeClipboard
    {
        public static object Content { get; set; }
    }
}
