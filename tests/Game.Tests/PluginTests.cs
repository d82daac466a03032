/*
 * Runs plug-in code, and the game code built on it, on the engine's simulated frames without a
 * GameHost: parsing the server list from JSON, grid layout of page dots, cascaded tweens,
 * time-group pauses, object pools and the LZMA range decoder. Each test builds its objects,
 * advances time with Engine.Frame or Engine.Run, and then reads the results. The decoder test
 * makes its own input with Encode, which mirrors the LZMA encoder, so a list of bits turns into
 * bytes that decode back to the same bits.
 */
using System.Collections.Generic;
using System.IO;
using SevenZip.Compression.RangeCoder;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>First-commit code running on the plug-in replacements (SimpleJSON, NGUI, TimeWarp, 7-Zip).</summary>
public class PluginTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the engine is reset before every test.
    /// </summary>
    public PluginTests() { Engine.Reset(); }

    [Fact]
    public void ServerListReplyIsParsedSortedAndGroupedByArea()
    {
        JSONNode reply = JSON.Parse("{\"serverData\":[" +
            "{\"serverId\":2,\"zone\":3,\"name\":\"b\",\"ip\":\"127.0.0.1\",\"port\":9001,\"status\":1,\"type\":0}," +
            "{\"serverId\":5,\"zone\":12,\"name\":\"e\",\"ip\":\"127.0.0.1\",\"port\":9002,\"status\":0,\"type\":0}," +
            "{\"serverId\":3,\"zone\":3,\"name\":\"c\",\"ip\":\"127.0.0.1\",\"port\":9003,\"status\":1,\"type\":0}]}");
        // Both zone 3 servers fall in one area and zone 12 in another, giving two areas, the
        // second holding only server e. Status 0 gives accessible false and status 1 gives true.
        ServerListData list = ServerDataParser.parseServerListData(reply);
        Assert.Equal(3, list.gameServers.Count);
        Assert.Equal(2, list.zoneList.Count);
        Assert.Single(list.zoneList[1]);
        GameServer five = list.zoneList[1][0];
        Assert.Equal("e", five.servername);
        Assert.Equal(9002, five.port);
        Assert.False(five.accessible);
        Assert.True(list.zoneList[0].TrueForAll(s => s.accessible && s.ipAddress == "127.0.0.1"));
        // Zone 10 maps to area 0 and zone 11 to area 1.
        Assert.Equal(0, ServerDataParser.getAreaIdByZoneId(10));
        Assert.Equal(1, ServerDataParser.getAreaIdByZoneId(11));
    }

    [Fact]
    public void PageTipsAreLaidOutByTheGridAndOnlyActiveOnesCount()
    {
        PagePoint point = null;
        Engine.BuildScene(() => point = new GameObject("Pages").AddComponent<PagePoint>());
        point.PageGrid.cellWidth = 20f;
        // Page 1 of 3 gives three dots, and the frame lets the grid place them at cellWidth steps
        // of 0, 20 and 40. The dot at index 1 gets one sprite name and dot 0 the other.
        point.SetPageTip(1, 3);
        Engine.Frame(0.02f);
        List<Transform> dots = new List<Transform>();
        foreach (Transform t in point.PageGrid.transform) dots.Add(t);
        Assert.Equal(3, dots.Count);
        Assert.Equal(new[] { 0f, 20f, 40f }, dots.ConvertAll(t => t.localPosition.x).ToArray());
        Assert.Equal("tongyong_yemian02", dots[1].GetComponent<UISprite>().spriteName);
        Assert.Equal("tongyong_yemian01", dots[0].GetComponent<UISprite>().spriteName);

        // With a count of 2 the third dot is hidden, and page 5 leaves dot 1 on the first sprite
        // name.
        point.SetPageTip(5, 2);
        Assert.False(dots[2].gameObject.activeSelf);
        Assert.Equal("tongyong_yemian01", dots[1].GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void CascadedPositionTweensRunOverFramesAndFinish()
    {
        TweenPositionCtr ctr = new GameObject("Cascade").AddComponent<TweenPositionCtr>();
        ctr.mTweenPositionList = new List<TweenPosition>();
        int finished = 0;
        for (int i = 0; i < 2; i++)
        {
            TweenPosition tp = new GameObject("Item" + i).AddComponent<TweenPosition>();
            tp.from = Vector3.zero;
            tp.to = new Vector3(100f, 0f, 0f);
            // Each tween starts disabled so that only the controller starts it, and each one
            // counts its finish.
            tp.enabled = false;
            EventDelegate.Add(tp.onFinished, () => finished++);
            ctr.mTweenPositionList.Add(tp);
        }
        ctr.mDelayTime = 0.5f;
        // With a duration of 0.2 and a delay of 0.5, the first tween has finished after 0.3
        // seconds while the second has not moved yet; 0.6 more seconds, 0.9 in all, finish the
        // second.
        ctr.setDuration(0.2f);
        ctr.PlayForward();
        Engine.Run(0.3f, 0.05f);
        Assert.Equal(100f, ctr.mTweenPositionList[0].transform.localPosition.x, 2);
        Assert.Equal(0f, ctr.mTweenPositionList[1].transform.localPosition.x, 2);
        Assert.Equal(1, finished);
        Engine.Run(0.6f, 0.05f);
        Assert.Equal(100f, ctr.mTweenPositionList[1].transform.localPosition.x, 2);
        Assert.Equal(2, finished);
    }

    [Fact]
    public void DelayedCallsWaitWhileTheirTimeGroupIsPaused()
    {
        GameObject hero = new GameObject("Hero");
        SWP_TimedGameObject timed = hero.AddComponent<SWP_TimedGameObject>();
        SWP_TimeGroupController group = new GameObject("Group").AddComponent<SWP_TimeGroupController>();
        // The call is tied to hero, whose timed component belongs to group, so pausing group holds
        // the call back.
        timed.TimeGroupController = group;
        int calls = 0;
        EventWithNoArgs call = () => calls++;
        TimedDelayCall.startCalling(hero, 0.2f, call);
        group.pauseList(new List<SWP_InternalTimedGameObject> { timed });
        // The call stays held for 0.5 seconds, longer than its 0.2 delay; after the resume, 0.3
        // seconds bring exactly one call.
        Engine.Run(0.5f, 0.05f);
        Assert.Equal(0, calls);
        group.resumeList(new List<SWP_InternalTimedGameObject> { timed });
        Engine.Run(0.3f, 0.05f);
        Assert.Equal(1, calls);

        // A repeat with no delay, a 0.1 interval and 3 repeats adds three calls within 0.5
        // seconds, taking the count from 1 to 4.
        TimedDelayCall.startCallingRepeat(hero, 0f, call, 0.1f, 3);
        Engine.Run(0.5f, 0.05f);
        Assert.Equal(4, calls);
    }

    [Fact]
    public void PreloadedObjectsComeFromTheirPoolAndAreReused()
    {
        PreloadManager preload = Singleton<PreloadManager>.Instance;
        // The first preload of a path returns true and a repeat returns false, while a path never
        // preloaded spawns null.
        Assert.True(preload.preloadOne("GameUnits/Treasures/Chest", 2));
        Assert.False(preload.preloadOne("GameUnits/Treasures/Chest", 2));
        Assert.Null(preload.spawnOne("GameUnits/Treasures/Other"));
        int before = Engine.AllGameObjects().Count;
        // The two preloaded instances are handed out without creating objects, and only the third
        // spawn adds one.
        Transform first = preload.spawnOne("GameUnits/Treasures/Chest");
        Transform second = preload.spawnOne("GameUnits/Treasures/Chest");
        Assert.Equal(before, Engine.AllGameObjects().Count);
        Assert.True(first.gameObject.activeSelf && second.gameObject.activeSelf && first != second);
        Transform third = preload.spawnOne("GameUnits/Treasures/Chest");
        Assert.Equal(before + 1, Engine.AllGameObjects().Count);
        // Despawning deactivates the instance, and the next spawn returns that same instance.
        PathologicalGames.PoolManager.Pools["P0_"].Despawn(first);
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, preload.spawnOne("GameUnits/Treasures/Chest"));
        preload.clearAllPreloads();
    }

    /// <summary>Range-codes bits with the LZMA bit model, to make input for the decoder.</summary>
    static byte[] Encode(uint[] probs, IList<KeyValuePair<uint, uint>> bits)
    {
        // low is 64-bit, so a carry out of 32 bits shows in bit 32. cache holds the last byte not
        // yet written, because a later carry can still reach it, and cacheSize counts that byte
        // plus the 0xFF bytes queued behind it.
        MemoryStream o = new MemoryStream();
        ulong low = 0; uint range = 0xFFFFFFFF, cacheSize = 1; byte cache = 0;
        void ShiftLow()
        {
            // Bytes are written only once no later carry can change them: either the top byte of
            // low is below 0xFF, or the carry has already happened. The cached byte then takes the
            // carry, and queued 0xFF bytes become 0x00 with a carry or stay 0xFF without one.
            if ((uint)low < 0xFF000000 || (uint)(low >> 32) == 1)
            {
                byte temp = cache;
                do { o.WriteByte((byte)(temp + (low >> 32))); temp = 0xFF; } while (--cacheSize != 0);
                cache = (byte)((uint)low >> 24);
            }
            cacheSize++;
            low = (uint)low << 8;
        }
        foreach (KeyValuePair<uint, uint> b in bits)
        {
            // bound splits range by the chance of a 0 out of 2048, which is 11 bits. At the start,
            // with a full range and prob 1024, bound is 0x1FFFFF * 1024 = 0x7FFFFC00, about half
            // of range.
            uint bound = (range >> 11) * probs[b.Key];
            // A 0 keeps the lower part and raises the prob by 1/32 of its gap to 2048 (1024 ->
            // 1056), while a 1 moves low past bound and lowers the prob by 1/32 (1024 -> 992).
            // These are the decoder's own updates, so encoder and decoder stay in step.
            if (b.Value == 0) { range = bound; probs[b.Key] += (2048 - probs[b.Key]) >> 5; }
            else { low += bound; range -= bound; probs[b.Key] -= probs[b.Key] >> 5; }
            // range is kept at 2^24 or more by shifting out one byte at a time.
            while (range < (1u << 24)) { range <<= 8; ShiftLow(); }
        }
        // Five shifts flush low and the cache; the first byte written is the initial cache of 0,
        // which the decoder's Init reads along with four more.
        for (int i = 0; i < 5; i++) ShiftLow();
        return o.ToArray();
    }

    [Fact]
    public void BitTreesDecodeSymbolsMostAndLeastSignificantBitFirst()
    {
        uint[] probs = new uint[16];
        for (int i = 0; i < 16; i++) probs[i] = 1024;
        // symbol 6 (110) walks nodes 1 -> 3 -> 7; reversed, 6 is read from bits 0,1,1 along 1 -> 2 -> 5
        var bits = new List<KeyValuePair<uint, uint>> {
            new KeyValuePair<uint, uint>(1, 1), new KeyValuePair<uint, uint>(3, 1), new KeyValuePair<uint, uint>(7, 0) };
        // The reverse tree's nodes sit 8 higher in probs, so they start at 1024 as a fresh tree's
        // Init does and not at the forward tree's adapted nodes 1, 3 and 7.
        bits.Add(new KeyValuePair<uint, uint>(9, 0)); bits.Add(new KeyValuePair<uint, uint>(10, 1)); bits.Add(new KeyValuePair<uint, uint>(13, 1));
        byte[] stream = Encode(probs, bits);

        Decoder decoder = new Decoder();
        decoder.Init(new MemoryStream(stream));
        BitTreeDecoder forward = new BitTreeDecoder(3);
        forward.Init();
        // Forward decoding starts at node 1 and doubles plus the bit at each step, 1 -> 3 -> 7 ->
        // 14, and 14 minus 8 gives 6.
        Assert.Equal(6u, forward.Decode(decoder));
        BitTreeDecoder reverse = new BitTreeDecoder(3);
        reverse.Init();
        // The reverse tree reads the next three bits from the same decoder, low bit first.
        Assert.Equal(6u, reverse.ReverseDecode(decoder));
    }
}
