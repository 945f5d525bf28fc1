/*
 * Writes "Active Step 7" to the log whenever this view model is constructed.
 */
using Ixtelin.Welbevia.DiagnoticsTool.Common;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step7.ViewModels
{
    public class Step7ViewModel
    {
        public Step7ViewModel()
        {
            ExceptionLogging.WriteLogText("Active Step 7");
        }
    }

}
