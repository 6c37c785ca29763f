/*
 * Checks the engine-level scripts: ConvertHelper's parsing with fallbacks, IAPPair's reading of an
 * order string, and CarPointBehaviour's sizing by distance from the main camera. Each test starts
 * a fresh game and moves time on with EngineHost.RunFrames, so component updates run.
 */
using UnityEngine;
using Xunit;

// The foundation scripts (engine types only), run through the engine stand-in.
public class EngineFoundationTests : System.IDisposable
{
    private readonly string mDataPath;

    public EngineFoundationTests()
    {
        mDataPath = TestGame.Begin();
    }

    public void Dispose()
    {
        TestGame.End(mDataPath);
    }

    [Fact]
    public void ConvertHelperParsesAndFallsBackOnBadStrings()
    {
        // A hex prefix is read, but trailing letters make the whole string fail and return the
        // fallback. In an array, an empty cell takes the fallback, so "1,,3" with 9 gives 1, 9, 3.
        Assert.Equal(255, ConvertHelper.StringToInt("0xFF", 0));
        Assert.Equal(7, ConvertHelper.StringToInt("12a", 7));
        Assert.Equal(new[] { 1, 9, 3 }, ConvertHelper.StringToIntArray("1,,3", 9, ','));

        Vector3 v = ConvertHelper.StringToVector3(ConvertHelper.Vector3ToString(new Vector3(1.5f, -2f, 3f)), Vector3.zero);
        Assert.Equal(new Vector3(1.5f, -2f, 3f), v);
        Assert.Equal(Vector3.one, ConvertHelper.StringToVector3("1,2", Vector3.one));

        // Channels are bytes divided by 255, so 51 becomes 0.2, and alpha comes out as 1. A
        // two-part string with a value above 255 gives back the fallback.
        Color c = ConvertHelper.StringToColorByte("255,0,51", Color.clear);
        Assert.Equal(new Color(1f, 0f, 0.2f, 1f), c);
        Assert.Equal(Color.clear, ConvertHelper.StringToColorByte("255,300", Color.clear));
    }

    [Fact]
    public void IAPPairReadsAnOrderAndRejectsMalformedOrFailedOnes()
    {
        // The order id is the text before '@' and the trade id the text after it. Without '@' the
        // order id stays empty and the pair is invalid. A trade id equal to DEFAULT_FAILED_CODE is
        // also invalid.
        IAPPair good = new IAPPair("ORD123@TRADE456");
        Assert.Equal("ORD123", good.mOrderId);
        Assert.Equal("TRADE456", good.mTradeId);
        Assert.True(good.IsVaild());

        IAPPair malformed = new IAPPair("ORD123");
        Assert.Equal(string.Empty, malformed.mOrderId);
        Assert.False(malformed.IsVaild());

        Assert.False(new IAPPair("ORD123@" + IAPPair.DEFAULT_FAILED_CODE).IsVaild());
    }

    [Fact]
    public void CarPointMarkerGrowsWithDistanceFromTheMainCamera()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject marker = new GameObject("CarPoint");
        marker.AddComponent<CarPointBehaviour>();

        marker.transform.position = new Vector3(0f, 0f, 75f);
        EngineHost.RunFrames(2);
        // At 75 units the scale is 1.9 on every axis, and at 400 units it is 2.8.
        Assert.Equal(new Vector3(1.9f, 1.9f, 1.9f), marker.transform.localScale);

        marker.transform.position = new Vector3(0f, 0f, 400f);
        EngineHost.RunFrames(1);
        Assert.Equal(new Vector3(2.8f, 2.8f, 2.8f), marker.transform.localScale);

        // The camera goes at the end of the frame; without it the marker keeps its size.
        Object.Destroy(cam);
        EngineHost.RunFrames(1);
        marker.transform.position = Vector3.zero;
        EngineHost.RunFrames(1);
        Assert.Equal(new Vector3(2.8f, 2.8f, 2.8f), marker.transform.localScale);
    }
}
