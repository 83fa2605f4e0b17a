/*
 * Checks three platform-plugin paths with the engine reset before and after each test: the Android
 * sign-in scene flow, SID rewriting in NWRequest, and credit purchases handed to GoogleIAB.
 */
using System;
using System.Text;
using NetworkLayer;
using UnityEngine;
using Xunit;

public class PluginsTests : IDisposable
{
    public PluginsTests()
    {
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void AndroidSignInMovesFromGameCenterSceneToAdapter()
    {
        // Scenes are registered as factories. Loading GCenter creates the GameCenterConnect
        // component, which moves on to Adapter within three frames without asking to quit.
        EngineHost.RegisterScene("GCenter", () => new GameObject("GameCenter").AddComponent<GameCenterConnect>());
        EngineHost.RegisterScene("Adapter", () => new GameObject("Adapter"));
        Application.LoadLevel("GCenter");
        EngineHost.Step(3);

        Assert.Equal("Adapter", Application.loadedLevelName);
        Assert.False(EngineHost.QuitRequested);
    }

    [Fact]
    public void ChangeSIDRewritesOnlyFormsThatCarryOne()
    {
        NWRequest withSID = new NWRequest("POST", "http://127.0.0.1/map", "{\"SID\":\"old\",\"planetId\":5}");
        NWRequest withoutSID = new NWRequest("POST", "http://127.0.0.1/map", "{\"planetId\":5}");

        withSID.ChangeSID("new");
        withoutSID.ChangeSID("new");

        // The JSON body is re-encoded as form fields in their JSON order, with the SID value
        // replaced. A body without SID gets no SID field added.
        Assert.Equal("SID=new&planetId=5", Encoding.UTF8.GetString(withSID.RequestData.RequestWWWForm.data));
        Assert.Contains("\"SID\":\"new\"", withSID.RequestData.RequestDataForm);
        Assert.Equal("planetId=5", Encoding.UTF8.GetString(withoutSID.RequestData.RequestWWWForm.data));
    }

    [Fact]
    public void AndroidCreditPurchaseGoesToTheStoreNotToTheServerGrant()
    {
        ShopManager shop = new GameObject("Shop").AddComponent<ShopManager>();
        EngineHost.Step();

        // The purchase is recorded on GoogleIAB as unpaid, and coroutineGo stays false on the
        // shop.
        shop.BuyCredits("space_pack_3", 2400);
        EngineHost.Step();

        Assert.Equal("space_pack_3", GoogleIAB.Instance().lastPurchase);
        Assert.False(GoogleIAB.Instance().lastPurchasePaid);
        Assert.False(shop.coroutineGo);
    }
}
