/*
 * Checks ResourceUtil's culture handling: a product culture built from the UI culture and kept,
 * resource lookup by type, formatting in the product or invariant culture, and invariant parsing.
 * The constructor builds the product culture while the UI culture is de-DE, then switches to
 * invariant. Results that still come out German show that the first culture was kept. Dispose
 * restores the thread's cultures.
 */
using System;
using System.Globalization;
using System.Threading;
using Autodesk.AutoCAD.Internal;
using Xunit;

public class ResourceUtilTests : IDisposable
{
    /// <summary>
    /// Kept so that Dispose can undo the culture changes made on this shared thread.
    /// </summary>
    private CultureInfo culture_ = Thread.CurrentThread.CurrentCulture;
    private CultureInfo uiCulture_ = Thread.CurrentThread.CurrentUICulture;

    public ResourceUtilTests()
    {
        // The host's stand-in runs the product in the UI culture that the product culture is
        // first built from.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
        // Must run while the UI culture is de-DE, since the culture built here is kept for later
        // calls.
        ResourceUtil.GetCultureInfo();
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = culture_;
        Thread.CurrentThread.CurrentUICulture = uiCulture_;
    }

    [Fact]
    public void TheProductCultureIsBuiltOnceAndKept()
    {
        Assert.Equal("de-DE", ResourceUtil.GetCultureInfo().Name);
        // The same instance on each call shows that the culture is cached, not just rebuilt equal.
        Assert.Same(ResourceUtil.GetCultureInfo(), ResourceUtil.GetCultureInfo());
    }

    [Fact]
    public void StringsComeFromTheTypesResourcesInTheProductCulture()
    {
        Assert.Equal("Hallo", ResourceUtil.GetString(typeof(ResourceUtilTests), "Greeting"));
        // A missing key gives null instead of an exception.
        Assert.Null(ResourceUtil.GetString(typeof(ResourceUtilTests), "Missing"));
    }

    [Fact]
    public void ArgumentsAreFormattedInTheProductOrTheInvariantCulture()
    {
        Assert.Equal("Length 1,5", ResourceUtil.FormatByLocale(typeof(ResourceUtilTests), "Length", 1.5));
        Assert.Equal("1,5", ResourceUtil.FormatByLocale("{0}", 1.5));
        Assert.Equal("1.5", ResourceUtil.FormatInvariant("{0}", 1.5));
        // Unlike GetString, FormatByLocale throws ArgumentNullException when its format key is
        // missing.
        Assert.Throws<ArgumentNullException>(() => ResourceUtil.FormatByLocale(typeof(ResourceUtilTests), "Missing", 1.5));
    }

    [Fact]
    public void TextParsesWithInvariantRulesWhateverTheLocale()
    {
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(1.5, ResourceUtil.StringToDouble("1.5"));
        // Under invariant rules a comma is not a decimal separator, so "1,5" fails even with de-DE
        // current.
        Assert.Throws<FormatException>(() => ResourceUtil.StringToDouble("1,5"));
    }
}

public class DebugUtilTests
{
    [Fact]
    public void ChecksReturnTheConditionAndNeverStopTheCaller()
    {
        Assert.True(DebugUtil.Verify(true));
        Assert.False(DebugUtil.Verify(false));
        Assert.False(DebugUtil.Verify(false, "t"));
        // A false Assert must return normally, or this test would stop here.
        DebugUtil.Assert(false);
        DebugUtil.Assert(false, "m");
        DebugUtil.Assert(false, "m", "d");
    }
}
