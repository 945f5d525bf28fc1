namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    public static class Utility
    {
        /// <summary>
        /// The culture name that the string tables (StringResources.&lt;culture&gt;.xaml) are named by.
        /// </summary>
        public static string GetLanguageString(Languages language)
        {
            switch (language)
            {
                case Languages.German:
                    return "de-DE";
                default:
                    return "en-US";
            }
        }
    }
}
