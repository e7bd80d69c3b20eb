using GIS4Mobile;

namespace MIGIS4Mobile
{
    /// <summary>
    /// A theme's MapInfo table, opened from m_FileName under Name through its own wrapper.
    /// </summary>
    public class MIFeatureTable : G4MFeatureTable
    {
        public string m_FileName = "";
        public MapinfoWrap _mapInfoApp;

        public override bool Open(SyncLog sync)
        {
            if (MIcode.OpenTable(_mapInfoApp, m_FileName, Name, false) == 1)
                return true;
            ErrorMsg = _mapInfoApp.LastErrorMessage;
            return false;
        }
    }
}
