// Stand-in for the maker's account library (Ixtelin.AccountManager), whose feedback server can't be
// had: a report is stored as a file under the tool's base directory instead of being sent.
using System;
using System.IO;
using Newtonsoft.Json;

namespace Ixtelin.AccountManager
{
    public class ActionService
    {
        /// <summary>The device a report is about.</summary>
        public class IxtelinDevice
        {
        }
    }

    public class FeedbackData
    {
        public enum FeedbackCategory
        {
            BUGREPORT
        }

        public FeedbackCategory Category { get; set; }
        public string Description { get; set; }
        public ActionService.IxtelinDevice Device { get; set; }
        public string Email { get; set; }
        public bool IncludeLogs { get; set; }
        public string Title { get; set; }
        public string ServiceCode { get; set; }
    }

    public class Feedback
    {
        private readonly FeedbackData _data;

        public Feedback(FeedbackData data)
        {
            _data = data;
        }

        /// <summary>
        /// Stores the report as Feedback\&lt;id&gt;.json and returns its id, or an empty string when
        /// it could not be stored.
        /// </summary>
        public string Submit()
        {
            try
            {
                var id = Guid.NewGuid().ToString("N");
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Feedback");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, id + ".json"), JsonConvert.SerializeObject(_data, Formatting.Indented));
                return id;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
