namespace SysFramework.Tools
{
    /// <summary>
    /// Selects the checks SysUtil.CheckPrerequisite runs.
    /// </summary>
    public class Requisite
    {
        public bool AccessToFileSystem;
        public bool LotusNotes;
        public bool NLSXBE;
        public bool GoogleApps;
    }
}
