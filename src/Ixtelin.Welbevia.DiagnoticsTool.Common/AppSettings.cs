namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// The settings the tool keeps between runs; callers write and read them as AppSetting.txt in
    /// JSON. The static Instance is not part of that file.
    /// </summary>
    public class AppSettings
    {
        public static AppSettings Instance { get; } = new AppSettings();

        public string CurrentAppCulture { get; set; } = "en-US";
        public string LanguageName { get; set; } = "English";
        public int CurrentStepNo { get; set; } = 1;
        public string StrCurrentStepNo { get; set; } = "Step1";
        public bool IsAppRestart { get; set; }
    }
}
