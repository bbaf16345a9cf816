/*
 * Runs the game end to end with simulated input and time, and checks the console output or the
 * current screen text. The first test runs Program.Main on the example tap file with Console input
 * and output redirected, then reads the captured output one screen at a time. The second test
 * moves through the title by hand, using TestHost taps and EngineHost.Run. Both tests change
 * process-wide state, the Console streams and an environment variable, and put it back in finally
 * blocks so that later tests start from the defaults.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests
{
    // A new player's run of the README's example, read off its output.
    [Fact]
    public void NewPlayerTapsFromTheTitleToTheLobby()
    {
        TestHost.Boot();
        UnityEngine.EngineHost.Reset();
        StringWriter output = new StringWriter();
        TextWriter oldOut = Console.Out;
        TextReader oldIn = Console.In;
        Console.SetOut(output);
        // Main reads its taps from Console.In, so each line of the example file stands in for one
        // of the player's taps.
        Console.SetIn(new StringReader(File.ReadAllText(Path.Combine(TestHost.Repo, "example", "taps.txt"))));
        // The finally block restores the console even if Main throws, so later tests do not keep
        // writing into this test's buffer.
        try { Program.Main(); }
        finally { Console.SetOut(oldOut); Console.SetIn(oldIn); }
        // Text before the first marker lands in element 0, so screens[1] is the first screen:
        // "boot> screen A> screen B" splits into "boot", " A", " B".
        string[] screens = output.ToString().Split("> screen");

        Assert.Contains("Logo1", screens[1]);
        Assert.Contains("TitleName", screens[2]);
        Assert.Contains("LoginUI", screens[3]);
        Assert.Contains("Tables loaded from", screens[3]);
        Assert.Contains("login: account 1", screens[3]);
        Assert.Contains("Training Center", screens[4]);
        Assert.Contains("Money: 0", screens[5]);
        Assert.DoesNotContain("LoginUI", screens[5]);
        // This check covers the whole run, not one screen, and is case-sensitive.
        Assert.DoesNotContain("error", output.ToString());
    }

    // The title's terms of use (Korean phones) with its localized popups and, once agreed, the promotion banner opening the store.
    [Fact]
    public void AgreedTermsShowThePromotionThatOpensTheStore()
    {
        // This is set before Boot so that the run starts in Korean and shows the terms of use; the
        // outer finally clears it for the other tests.
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Korean");
        try
        {
            TestHost.Boot();
            // These are simulated seconds, so the terms screen is checked right after 2.3 s of
            // game time.
            UnityEngine.EngineHost.Run(2.3f);
            Assert.Contains("TermOfUse", TestHost.Screen());
            TestHost.Tap("SplashManager", "AgreeLeft");
            TestHost.Tap("SplashManager", "AgreeRight");
            Assert.Contains("You agreed to receive notifications.", TestHost.Screen());
            TestHost.Tap("Popup", "OnOk");
            UnityEngine.EngineHost.Run(2f);
            Assert.True(PlayerInfo.Instance.m_bTermsOfUseAgreed);
            Assert.DoesNotContain("TermOfUse", TestHost.Screen());
            Assert.Contains("CrossTexture", TestHost.Screen());
            Assert.DoesNotContain("LoginUI", TestHost.Screen());

            StringWriter output = new StringWriter();
            TextWriter oldOut = Console.Out;
            // Output is captured only around the banner tap, so the OpenURL check sees nothing
            // from the earlier screens.
            Console.SetOut(output);
            try { TestHost.Tap("SplashManager", "OnClickCrossPromotion"); }
            finally { Console.SetOut(oldOut); }
            Assert.Contains("[OpenURL] http://play.google.com/store/apps/details?id=com.example.boxing", output.ToString());
            Assert.Contains("LoginUI", TestHost.Screen());
        }
        finally { Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null); }
    }
}
