/*
 * Runs the shared helpers directly. EventCenter keeps one delegate type per event and throws on a
 * mismatch. DataMgr stores and clears typed values. Tool.IsNumber accepts digits only, and
 * AESEncryption turns text into whole 16-byte blocks and back.
 */
using System;
using System.Text;
using Xunit;

/// <summary>The rules under every job: events, saved data, digit checks and the AES helper.</summary>
public class CoreRuleTests
{
    [Fact]
    public void EventCenterRefusesMismatchedDelegates()
    {
        CallBack plain = () => { };
        // Once block has a no-argument listener, adding an int listener or broadcasting with an
        // int throws. Removing the same listener twice throws, while a broadcast to an event with
        // no listeners does not.
        EventCenter.AddListener(EventType.block, plain);
        Assert.Throws<Exception>(() => EventCenter.AddListener<int>(EventType.block, n => { }));
        Assert.Throws<Exception>(() => EventCenter.Broadcast(EventType.block, 1));
        EventCenter.RemoveListener(EventType.block, plain);
        Assert.Throws<Exception>(() => EventCenter.RemoveListener(EventType.block, plain));
        EventCenter.Broadcast(EventType.block);
    }

    [Fact]
    public void EventCenterCallsListenersWithTheirArguments()
    {
        int sum = 0;
        // A sum of 5 proves the listener ran once with both arguments and not after its removal.
        CallBack<int, int> add = (a, b) => sum += a + b;
        EventCenter.AddListener(EventType.ChangeBo, add);
        EventCenter.Broadcast(EventType.ChangeBo, 2, 3);
        EventCenter.RemoveListener(EventType.ChangeBo, add);
        EventCenter.Broadcast(EventType.ChangeBo, 2, 3);
        Assert.Equal(5, sum);
    }

    [Fact]
    public void DataMgrKeepsIntFloatStringNumAndClearsAll()
    {
        RuleSetup.Fresh();
        DataMgr.Instance.Set("i", 7);
        DataMgr.Instance.Set("f", 1.5f);
        DataMgr.Instance.Set("s", "text");
        DataMgr.Instance.Set("n", new Num(42));
        Assert.Equal(7, DataMgr.Instance.Get<int>("i"));
        Assert.Equal(1.5f, DataMgr.Instance.Get<float>("f"));
        Assert.Equal("text", DataMgr.Instance.Get<string>("s"));
        Assert.Equal("42", DataMgr.Instance.Get<Num>("n").value);
        // A cleared key reads as the type's default: 0 for int and, after ClearAll, "" for string.
        DataMgr.Instance.Clear("i");
        Assert.Equal(0, DataMgr.Instance.Get<int>("i"));
        DataMgr.Instance.ClearAll();
        Assert.Equal("", DataMgr.Instance.Get<string>("s"));
    }

    [Fact]
    public void IsNumberTakesDigitsOnly()
    {
        Assert.True(Tool.IsNumber("60"));
        // The empty string, a sign and a letter are each rejected.
        Assert.False(Tool.IsNumber(""));
        Assert.False(Tool.IsNumber("-1"));
        Assert.False(Tool.IsNumber("1a"));
    }

    [Fact]
    public void AesRoundTripGivesTheTextBack()
    {
        string key = "0123456789abcdef";
        // The key is 16 characters long. The cipher length is a multiple of the 16-byte block even
        // for the empty text, and decrypting gives back the UTF-8 text.
        foreach (string text in new[] { "hello", "萌龙合成 exactly 16", "" })
        {
            byte[] cipher = AESEncryption.AESEncrypt(text, key);
            Assert.Equal(0, cipher.Length % 16);
            Assert.Equal(text, Encoding.UTF8.GetString(AESEncryption.AESDecrypt(cipher, key)));
        }
    }
}
