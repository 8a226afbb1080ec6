/*
 * Drives the example Host through its typed commands and checks the printed screen, Player.objects
 * and the saved screenshot file against exact names, positions and scales. Each test starts from a
 * new Host, whose constructor resets the player, so no objects carry over; Open adds the tap that
 * loads LanteRix. Glide positions follow from whole frames of 1/64 s: "wait t" runs ceil(64 t)
 * frames, and every command that is carried out adds one frame of its own.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

// The stand-ins' state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md through the example's own scene and commands, then the branches they rest on.</summary>
public class JobTests
{
    static Host Open()
    {
        var host = new Host();
        // The tap's own frame opens LanteRix, so the returned host is already in that scene.
        host.Run("tap");
        return host;
    }

    [Fact]
    public void LoadingScreenOpensLanteRixOnlyOnTap()
    {
        var host = new Host();
        // A full second of 64 frames passes without leaving Loading; only the tap opens the next
        // scene.
        Assert.StartsWith("Scene Loading\nLoadingScreen ", host.Run("wait 1"));
        string screen = host.Run("tap");
        Assert.StartsWith("Scene LanteRix\n", screen);
        Assert.DoesNotContain("LoadingScreen", screen);
    }

    [Fact]
    public void MarkerPlacesModelByNameAndLeavesItBeforeTheCamera()
    {
        var host = Open();
        Assert.Contains("ImageTarget1/1_jiewangbuyu(Clone) pos(-0.038, 0.05, 0) rot(0, 180, 0) scale(0.37, 0.37, 0.37)", host.Run("show 1"));
        // After the loss, the same clone hangs under ARCamera/ModelParent with other values.
        Assert.Contains("ARCamera/ModelParent/1_jiewangbuyu(Clone) pos(-0.33, -0.6, 6) rot(0, 180, 0) scale(1.7, 1.7, 1.7)", host.Run("hide 1"));
        string screen = host.Run("show 2");
        Assert.Contains("ImageTarget2/2_xunyangshengchu(Clone) pos(0.04, -0.14, 0) rot(0, 180, 0) scale(0.45, 0.45, 0.45)", screen);
        // Finding a second marker removes the first marker's model entirely.
        Assert.DoesNotContain("1_jiewangbuyu", screen);
    }

    [Fact]
    public void LossDoesNothingBeforeAnythingIsFoundOrForAnOlderMarker()
    {
        var host = Open();
        // A loss with nothing found yet adds no clone.
        Assert.DoesNotContain("(Clone)", host.Run("hide 3"));
        host.Run("show 1");
        host.Run("show 2");
        string screen = host.Run("hide 1");
        Assert.Contains("ImageTarget2/2_xunyangshengchu(Clone) pos(0.04, -0.14, 0)", screen);
        Assert.DoesNotContain("1_jiewangbuyu", screen);
    }

    [Fact]
    public void SameMarkerFoundAgainReusesItsInstanceAndExtendedTrackingCountsAsFound()
    {
        var host = Open();
        host.Run("show 1");
        host.Run("hide 1");
        // Called directly because Run only reports TRACKED and NOT_FOUND.
        GameObject.FindObjectsOfType<TrackableBehaviour>().First(t => t.name == "ImageTarget1")
            .OnTrackerUpdate(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.Contains("ImageTarget1/1_jiewangbuyu(Clone) pos(-0.038, 0.05, 0)", host.Screen());
        // Exactly one clone, so finding the marker again did not instantiate a second.
        Assert.Single(Player.objects, g => g.name == "1_jiewangbuyu(Clone)");
    }

    [Fact]
    public void NameOutsideTheSevenTakesTheDefaultPlacement()
    {
        var host = Open();
        // Renaming the prefab before its first use makes the clone "Renamed(Clone)", a name
        // outside the seven.
        GameObject.FindObjectsOfType<MyTrackableEventHandler>().First(h => h.name == "ImageTarget4").prefab.name = "Renamed";
        Assert.Contains("ImageTarget4/Renamed(Clone) pos(0.02, 0, 0) rot(0, 180, 0) scale(0.4, 0.4, 0.4)", host.Run("show 4"));
        Assert.Contains("ARCamera/ModelParent/Renamed(Clone) pos(0, -0.12, 0) rot(0, 180, 0) scale(0.25, 0.25, 0.25)", host.Run("hide 4"));
    }

    [Fact]
    public void MarkerPlacesModelBySettingsAndRemovesTheOthers()
    {
        var host = Open();
        Assert.Contains("ImageTarget8/8_famingbagua(Clone) pos(0.02, 0, 0) rot(0, 180, 0) scale(0.4, 0.4, 0.4)", host.Run("show 8"));
        string screen = host.Run("show 9");
        Assert.Contains("ImageTarget9/9_model(Clone) pos(0.02, 0, 0) rot(0, 180, 0) scale(0.35, 0.35, 0.35)", screen);
        // Destroyed objects leave Player.objects, so this shows model 8 was destroyed, not just
        // hidden.
        Assert.DoesNotContain(Player.objects, g => g.name == "8_famingbagua(Clone)");
        Assert.Contains("ARCamera/ModelParent/9_model(Clone) pos(0, -0.12, 6) rot(0, 180, 0) scale(0.2, 0.2, 0.2)", host.Run("hide 9"));
    }

    [Fact]
    public void ParticlesRescaleWithTheModelOnceItIsLost()
    {
        var host = Open();
        Assert.Contains("ImageTarget8/8_famingbagua(Clone)/Particles/BaGua pos(0, 0, 0) rot(0, 0, 0) scale(1, 1, 1)", host.Run("show 8"));
        string screen = host.Run("hide 8");
        Assert.Contains("8_famingbagua(Clone)/Particles/BaGua pos(0, 0, 0) rot(0, 0, 0) scale(0.75, 0.75, 0.75)", screen);
        Assert.Contains("8_famingbagua(Clone)/Particles/Sky/Sun pos(0, 0, 0) rot(0, 0, 0) scale(0.08, 0.08, 0.08)", screen);
        Assert.Contains("8_famingbagua(Clone)/Particles/8_famingbagua/Water pos(-0.2225, 0.042, 0.52) rot(0, 0, 0) scale(0.3, 0.3, 0.3)", screen);
        host.Run("show 9");
        Assert.Contains("9_model(Clone)/Particles/5_zhaoxingliyue/Water pos(-0.41, 0.26, 0.67) rot(0, 0, 0) scale(0.2, 0.2, 0.2)", host.Run("hide 9"));
    }

    [Fact]
    public void StripWithThreeStopsSnapsToTheNextStopOrBack()
    {
        var host = Open();
        // Both swipes end at the -1920 stop: the first starts from 0, the second from -1920.
        Assert.Contains("Canvas/StripA pos(-1920, 0, 0)", host.Run("swipe A -1000"));
        Assert.Contains("Canvas/StripA pos(-1920, 0, 0)", host.Run("swipe A -2500"));
    }

    [Fact]
    public void StripWithThreeStopsSnapsBothWaysAndToBothEnds()
    {
        var host = Open();
        // Each pair is a swipe target and the stop it should snap to, run in order, each swipe
        // starting where the last one ended.
        foreach (var (to, stop) in new[] { (-2900, -3840), (-5000, -3840), (-3000, -3840), (-2800, -1920), (-1500, -1920), (-900, 0), (-900, 0), (500, 0) })
        {
            Assert.Contains($"Canvas/StripA pos({stop}, 0, 0)", host.Run($"swipe A {to}"));
        }
    }

    [Fact]
    public void StripWithAnyStopsGlidesToTheNextOrBack()
    {
        var host = Open();
        // The swipe's one frame moves 46.875 past -700, which equals moveSpeed 3000 times 1/64;
        // the 64 frames of "wait 1" then reach -1920.
        Assert.Contains("Canvas/StripB pos(-746.875, 0, 0)", host.Run("swipe B -700"));
        Assert.Contains("Canvas/StripB pos(-1920, 0, 0)", host.Run("wait 1"));
        host.Run("swipe B -2200");
        Assert.Contains("Canvas/StripB pos(-1920, 0, 0)", host.Run("wait 1"));
    }

    [Fact]
    public void StripWithAnyStopsSnapsBesideAnEndAfterASwipePastIt()
    {
        var host = Open();
        Assert.Contains("Canvas/StripB pos(-5760, 0, 0)", host.Run("swipe B -9000"));
        host.Run("swipe B -5000");
        Assert.Contains("Canvas/StripB pos(-3840, 0, 0)", host.Run("wait 1"));
        Assert.Contains("Canvas/StripB pos(0, 0, 0)", host.Run("swipe B 100"));
        host.Run("swipe B -700");
        Assert.Contains("Canvas/StripB pos(-1920, 0, 0)", host.Run("wait 1"));
    }

    [Fact]
    public void StripWithAnyStopsGlidesOnToAnEndWhenAPressStopsTheGlideShortOfIt()
    {
        var host = Open();
        host.Run("swipe B -9000");
        host.Run("swipe B -5000");
        host.Run("wait 1");
        host.Run("swipe B -4500");
        // Eight frames, the swipe's one and the seven of "wait 0.1", at 46.875 each: -4500 - 375 =
        // -4875.
        Assert.Contains("Canvas/StripB pos(-4875, 0, 0)", host.Run("wait 0.1"));
        host.Run("swipe B -4900");
        Assert.Contains("Canvas/StripB pos(-5760, 0, 0)", host.Run("wait 1"));
        host.Run("swipe B 100");
        host.Run("swipe B -700");
        host.Run("wait 1");
        host.Run("swipe B -1300");
        // The same eight frames in the other direction: -1300 + 375 = -925.
        Assert.Contains("Canvas/StripB pos(-925, 0, 0)", host.Run("wait 0.1"));
        host.Run("swipe B -900");
        Assert.Contains("Canvas/StripB pos(0, 0, 0)", host.Run("wait 1"));
    }

    [Fact]
    public void ScreenshotHoldsTheLogoAndNoButtonsWhichReturnAfterHalfASecond()
    {
        var host = Open();
        Directory.CreateDirectory("Camera");
        // The folder is made first because File.Delete throws on a missing folder but not on a
        // missing file; the read below then shows that this shot wrote the file.
        File.Delete("Camera/MyScreenShot.txt");
        string screen = host.Run("shot");
        // The shot's single frame falls well inside the clip's 0.3 s.
        Assert.Contains("Playing paizhao", screen);
        Assert.Contains("Canvas/Logo ", screen);
        Assert.DoesNotContain("Canvas/Exit", screen);
        string[] saved = File.ReadAllLines("Camera/MyScreenShot.txt");
        Assert.Contains("Logo", saved);
        Assert.DoesNotContain("Exit", saved);
        Assert.DoesNotContain("CaptureScreenShot", saved);
        // 32 frames, half a second.
        screen = host.Run("wait 0.5");
        Assert.Contains("Canvas/Exit ", screen);
        Assert.Contains("Canvas/CaptureScreenShot ", screen);
        Assert.DoesNotContain("Canvas/Logo", screen);
    }

    [Fact]
    public void ExitQuits()
    {
        var host = Open();
        host.Run("quit");
        // The flag is set only by the quitting event that Host's static constructor subscribes to.
        Assert.True(host.quit);
    }
}
