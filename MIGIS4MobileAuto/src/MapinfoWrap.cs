namespace MIGIS4Mobile
{
    /// <summary>
    /// Passes MapInfo commands to the owner of the MapInfo object, which answers DoCmd and EvalCmd
    /// and copies MapInfo's error state into LastErrorCode and LastErrorMessage.
    /// </summary>
    public class MapinfoWrap
    {
        public delegate void DoCmdHandler(string sCmd);
        public delegate string EvalCmdHandler(string sCmd);

        public event DoCmdHandler DoCmd;
        public event EvalCmdHandler EvalCmd;

        public int LastErrorCode = 0;
        public string LastErrorMessage = "";

        public void Do(string sCmd)
        {
            DoCmd(sCmd);
        }

        public string Eval(string sCmd)
        {
            return EvalCmd(sCmd);
        }
    }
}
