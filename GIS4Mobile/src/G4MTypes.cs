namespace GIS4Mobile
{
    public enum myLogType { Main, Err }

    public class myField
    {
        public string Name;
    }

    public class SyncLog
    {
        public string Theme;
    }

    /// <summary>
    /// A theme's table in the GIS. The GIS side fills the members and opens it for a sync.
    /// </summary>
    public abstract class G4MFeatureTable
    {
        public string Name;
        public SyncLog sync;
        public int decimalsForGML;
        /// <summary>
        /// "" unless Open failed.
        /// </summary>
        public string ErrorMsg = "";

        public abstract bool Open(SyncLog sync);
    }
}
