/*
 * Tests that chart styles and the glossary survive an XML round trip and that copying a style
 * keeps the copy apart from the original. It also tests which colour and axis pattern a style
 * applies, and that a missing or broken styles file falls back to the built-in styles. Each file
 * test uses a path in a random temp folder.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using RalteTra.Glossary;
using RalteTra.Helpers;
using RalteTra.Standards;
using Xunit;
using Style = RalteTra.Standards.Style;

namespace RalteTra.Tests
{
    public class StyleTests
    {
        private static string TempFile(string name)
        {
            // Only builds the path, and the random folder is not created here.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), name);
        }

        [Fact]
        public void AStyleSurvivesItsXmlRoundTrip()
        {
            // The test sets values across fonts, scenarios, shapes, aliases and axis weight so
            // that each one is serialized.
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.Name = "Mine";
            style.labelsFontSettings.Font = new Font(FontFamily.GenericSansSerif, 10);
            style.labelsFontSettings.Size = 13;
            style.labelsFontSettings.IsItalic = true;
            style.labelsFontSettings.Color = Color.FromArgb(10, 20, 30);
            style.forecast.pattern = Scenario.Pattern.WideStripes;
            style.forecast.border = 1.5f;
            style.previousYear.linePattern = Scenario.LinePattern.RoundDot;
            style.target.markerShape = Scenario.Shape.Rhombus;
            style.deviationShape = DeviationShapes.HalfBlock;
            style.differenceDeviationShape = DifferenceDeviationShape.Block;
            style.actual.aliases.Add("Ist");
            style.axisWeight = 0.75f;

            var loaded = new Style(style.ToXML());

            Assert.Equal("Mine", loaded.Name);
            // The font is compared by name only, since that is what the round trip is expected to
            // keep.
            Assert.Equal(style.labelsFontSettings.Font.Name, loaded.labelsFontSettings.Font.Name);
            Assert.Equal(13, loaded.labelsFontSettings.Size);
            Assert.True(loaded.labelsFontSettings.IsItalic);
            // Colours are compared by ARGB because Color equality also compares how the colour was
            // created, not just its channels.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), loaded.labelsFontSettings.Color.ToArgb());
            Assert.Equal(Scenario.Pattern.WideStripes, loaded.forecast.pattern);
            Assert.Equal(1.5f, loaded.forecast.border);
            Assert.Equal(Scenario.LinePattern.RoundDot, loaded.previousYear.linePattern);
            Assert.Equal(Scenario.Shape.Rhombus, loaded.target.markerShape);
            // Only the target's marker was changed, so the reloaded style no longer has one marker
            // for all scenarios.
            Assert.False(loaded.AllScenariosUseSameMarker);
            Assert.Equal(DeviationShapes.HalfBlock, loaded.deviationShape);
            Assert.Equal(DifferenceDeviationShape.Block, loaded.differenceDeviationShape);
            Assert.Equal(style.actual.aliases, loaded.actual.aliases);
            Assert.Equal(0.75f, loaded.axisWeight);
            // Comparing the full XML text catches any serialized value that the loader drops or
            // alters.
            Assert.Equal(style.ToXML().ToString(), loaded.ToXML().ToString());
        }

        [Fact]
        public void ACopyIsEditedSeparately()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            // CopyStyle renames the copy. The changes below show its alias list and font settings
            // are separate objects from the original's.
            var copy = style.CopyStyle("Copy");

            copy.actual.aliases.Add("Ist");
            copy.labelsFontSettings.Size = 20;

            Assert.Equal("Copy", copy.Name);
            Assert.Equal("Default", style.Name);
            Assert.DoesNotContain("Ist", style.actual.aliases);
            Assert.NotEqual(20, style.labelsFontSettings.Size);
        }

        [Fact]
        public void ScenarioColoursAreUsedOnlyWhereTheStyleSaysSo()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.useScenariosForFillColor = false;
            style.useCustomSemanticAxisStyle = true;
            style.actual.semanticAxisPattern = Scenario.LinePattern.DashLine;

            // With scenario fill turned off, the actual fill falls back to the neutral colour.
            Assert.Equal(style.neutralColor, style.ActualFillColor);
            // With the custom semantic axis style on, the scenario's semanticAxisPattern is used.
            // Otherwise its ordinary linePattern is used.
            Assert.Equal(Scenario.LinePattern.DashLine, style.GetSemanticAxisPattern(style.actual));

            style.useScenariosForFillColor = true;
            style.useCustomSemanticAxisStyle = false;

            Assert.Equal(style.actual.color, style.ActualFillColor);
            Assert.Equal(style.actual.linePattern, style.GetSemanticAxisPattern(style.actual));
        }

        [Fact]
        public void WithoutAStylesFileTheBuiltInStylesAreLoaded()
        {
            // The file does not exist, so the built-in styles are returned with Default first.
            var styles = StyleHelpers.LoadStyleFile(TempFile("Styles.xml"));

            Assert.NotEmpty(styles);
            Assert.Equal("Default", styles[0].Name);
            Assert.True(StyleHelpers.IsDefaultStyle("Default"));
            Assert.False(StyleHelpers.IsDefaultStyle("Mine"));
        }

        [Fact]
        public void AnUnreadableStylesFileAlsoGivesTheBuiltInStyles()
        {
            var path = TempFile("Styles.xml");
            // The folder is created here because TempFile does not create it.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // An unclosed root element cannot be parsed.
            File.WriteAllText(path, "<Styles>");

            // Single asserts that the fallback here is exactly one style, named Default.
            Assert.Equal("Default", StyleHelpers.LoadStyleFile(path).Single().Name);
        }

        [Fact]
        public void TheGlossarySurvivesItsXmlRoundTrip()
        {
            var path = TempFile("Glossary.xml");
            var term = new GlossaryTerm
            {
                sortOrder = 1,
                term = "EBIT",
                alias = "Operating profit",
                primaryColor = Color.FromArgb(10, 20, 30),
                secondaryColor = Color.FromArgb(200, 100, 50),
                description = "Earnings before interest and taxes"
            };
            var segment = new GlossarySegment { sortOrder = 1, alias = "Profit", glossaryTerms = new System.Collections.Generic.List<GlossaryTerm> { term } };
            // The folder does not exist yet, so saving must create it for the load to succeed.
            GlossaryHelpers.SaveGlossary(new Glossary.Glossary(new System.Collections.Generic.List<GlossarySegment> { segment }), path);

            var loaded = GlossaryHelpers.LoadGlossary(path);

            var loadedSegment = loaded.glossarySegments.Single();
            var loadedTerm = loadedSegment.glossaryTerms.Single();
            Assert.Equal("Profit", loadedSegment.alias);
            Assert.Equal("EBIT", loadedTerm.term);
            Assert.Equal("Operating profit", loadedTerm.alias);
            Assert.Equal(term.primaryColor.ToArgb(), loadedTerm.primaryColor.ToArgb());
            Assert.Equal(term.secondaryColor.ToArgb(), loadedTerm.secondaryColor.ToArgb());
            Assert.Equal(term.description, loadedTerm.description);
            // The lookup ignores case and returns the loaded term object itself, not an equal
            // copy.
            Assert.Same(loadedTerm, loaded.GetTermFromName("ebit"));
        }
    }
}
