using aktool;

namespace Tests.aktool
{
    /// <summary>
    /// Each test starts without a main form or document left by another one.
    /// </summary>
    public abstract class ClearedProgramState
    {
        protected ClearedProgramState()
        {
            AKToolForm.Form = null;
            AKToolForm.Document = null;
        }
    }
}
