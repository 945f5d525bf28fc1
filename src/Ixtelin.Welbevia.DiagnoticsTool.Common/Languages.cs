using System.ComponentModel;

namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// The display languages; each description is the name shown in Step 1's picker.
    /// </summary>
    public enum Languages
    {
        [Description("English")]
        English,

        [Description("Deutsch")]
        German
    }
}
