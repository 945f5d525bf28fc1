/*
 * Checks two things for every Languages value. First, its Description maps back to the same value.
 * Second, each listed assembly embeds a compiled string table for that language's culture. The
 * tables are looked up among the keys of the assembly's "<name>.g.resources" resource, where WPF
 * stores compiled XAML as BAML under lowercased paths.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Ixtelin.Troubleshoort.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Xunit;

namespace Ixtelin.Welbevia.DiagnoticsTool.Tests
{
    public class LanguageTableTests
    {
        // The host loads its own table at start; a language change loads one from each of the others.
        private static readonly string[] AssembliesWithTables =
        {
            "Device Detection Troubleshoot Tool.exe",
            "Ixtelin.Welbevia.DiagnoticsTool.Step1.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.Step2.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.Step3.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.Step4.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.Step6.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.Step7.dll",
            "Ixtelin.Welbevia.DiagnoticsTool.StepNavigation.dll"
        };

        [Fact]
        public void EveryLanguageMapsBackFromItsDescriptionAndHasItsTables()
        {
            foreach (Languages language in Enum.GetValues(typeof(Languages)))
            {
                Assert.Equal(language, MyStringDescription.GetValueFromDescription<Languages>(MyStringDescription.ToDescriptionString(language)));
                // For German this gives "strings/stringresources.de-de.baml". ToLowerInvariant is
                // needed because WPF lowercases these resource keys, so "de-DE" would never match.
                var table = "strings/stringresources." + Utility.GetLanguageString(language).ToLowerInvariant() + ".baml";
                foreach (var file in AssembliesWithTables)
                {
                    // The assemblies are loaded from the test's base directory, so the tool's
                    // built exe and step DLLs must sit beside the tests.
                    var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
                    // An assembly without the g.resources stream makes GetManifestResourceStream
                    // return null. ResourceReader then throws, and the test fails there rather
                    // than at the assert.
                    using (var resources = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
                    {
                        Assert.Contains(table, resources.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
                    }
                }
            }
        }
    }
}
