using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// What the game does, played on the example's scene "_MainScene" with input held frame by frame.
public class GameTests
{
    private readonly GameManager game;
    private readonly PlayerMovement player;

    public GameTests()
    {
        Time.timeScale = 1;
        Random.InitState(1);
        if (SoundManager.instance != null)
            foreach (AudioSource source in SoundManager.instance.GetComponents<AudioSource>()) source.Stop();
        MainScene.Load();
        Play(0.02f);
        game = Find<GameManager>();
        player = Find<PlayerMovement>();
    }

    [Fact]
    public void Fire1InTheTutorialStartsTheCountdown()
    {
        Assert.Equal("Do Not Push", game.monitor.text);
        Press("Fire1");
        Assert.False(game.titlePanel.activeSelf);
        Assert.Same(game.schwartz, game.schwarzTV.material);
        Assert.True(Sound("Sfx_Button").isPlaying && Sound("Music_Elevator").isPlaying);
        Play(0.6f);
        Assert.InRange(game.doors.transform.position.z, 4.9f, 5.3f);
        Assert.All(Object.FindObjectsOfType<Room>(), room => Assert.True(room.enabled && room.roomLight.color.Equals(Color.red)));
        Assert.False(Sound("Music_Elevator").isPlaying || Sound("Amb_WhiteNoise").isPlaying);
        Assert.True(Sound("GameMusic").isPlaying && Sound("Amb_Whistles").isPlaying && Sound("Amb_BrokenMachine").isPlaying);
        Play(0.5f);
        Assert.Equal("19", game.monitor.text);
    }

    [Fact]
    public void TheStartButtonStartsTheGameOnce()
    {
        int presses = Sound("Sfx_Button").plays;
        WalkTo(Find<StartButton>());
        Press("Fire1");
        Assert.Equal(presses + 1, Sound("Sfx_Button").plays);
        Play(1.1f);
        Assert.Equal("19", game.monitor.text);
    }

    [Fact]
    public void AStartButtonPressAfterTheTutorialDoesNothing()
    {
        Press("Fire1");
        Play(1.1f);
        WalkTo(Find<StartButton>());
        int presses = Sound("Sfx_Button").plays;
        Press("Fire1");
        Play(1);
        Assert.Equal(presses, Sound("Sfx_Button").plays);
        Assert.Equal("18", game.monitor.text);
    }

    [Fact]
    public void PFreezesTimeAndPAgainResumesInTheStateItLeft()
    {
        Press("P");
        Press("Fire1");
        Assert.True(game.titlePanel.activeSelf);
        Press("P");
        Press("Fire1");
        Assert.False(game.titlePanel.activeSelf);
        Play(1);
        Press("P");
        float time = Time.time;
        string shown = game.monitor.text;
        Play(1, "Right");
        Assert.Equal(time, Time.time);
        Assert.Equal(shown, game.monitor.text);
        Assert.Equal(Vector3.zero, player.transform.position);
        Press("P");
        Play(1, "Right");
        Assert.NotEqual(shown, game.monitor.text);
        Assert.True(player.transform.position.x > 4);
    }

    [Fact]
    public void TimeRunningOutFadesToWhiteAndReloadsTheScene()
    {
        SoundManager sounds = SoundManager.instance;
        string[] layout = Layout();
        int singularity = Sound("Sfx_Singularity").plays;
        Press("Fire1");
        Play(20.6f);
        Assert.True(game.whitescreen.gameObject.activeSelf);
        Play(1);
        Assert.Equal(1f, game.whitescreen.color.a);
        Assert.Equal(singularity + 1, Sound("Sfx_Singularity").plays);
        Play(1);
        GameManager reloaded = Find<GameManager>();
        Assert.NotSame(game, reloaded);
        Assert.Equal("Do Not Push", reloaded.monitor.text);
        Assert.True(Sound("Sfx_Restart").isPlaying);
        Assert.NotEqual(layout, Layout());
        Assert.Same(sounds, SoundManager.instance);
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
    }

    [Fact]
    public void RoomsSolvedDuringTheFadeDoNotWin()
    {
        Press("Fire1");
        Play(20.8f);
        foreach (Room room in Object.FindObjectsOfType<Room>()) room.SolveRoom();
        Play(0.1f);
        Assert.DoesNotContain("YouWin", player.animator.triggers);
        Assert.NotEqual("Time Restored", game.monitor.text);
    }

    [Fact]
    public void TheFifthRoomSolvedInTimeWins()
    {
        Press("Fire1");
        TakeFuse();
        WalkTo(Find<FuseHolder>());
        Press("Fire1");
        Push(Find<Lever>(), true);
        PressButtons(Solution());
        Assert.DoesNotContain("YouWin", player.animator.triggers);
        HoldValve(5.1f);
        Play(0.02f);
        Assert.Equal("Time Restored", game.monitor.text);
        Assert.Contains("YouWin", player.animator.triggers);
    }

    [Fact]
    public void EachLoadPutsTheFiveRoomsOnTheGridAroundTheElevator()
    {
        string[] grid = { "(-4.00, 0.00, 0.00)", "(-4.00, 4.00, 0.00)", "(0.00, 4.00, 0.00)", "(4.00, 4.00, 0.00)", "(4.00, 0.00, 0.00)" };
        Assert.Equal(grid.OrderBy(p => p), Layout().OrderBy(p => p));
        Assert.Equal(Find<Lever>().room.transform.position, Find<Lever>().transform.position);
    }

    [Fact]
    public void ABrokenRoomBlinksRedAndASolvedOneStaysWhite()
    {
        // the Fire1 that pushes the lever also starts the game, so its room is solved before the rooms break
        Push(Find<Lever>(), true);
        Play(1.2f);
        Room room = Find<Lever>().room;
        Assert.False(room.IsSolved);
        Assert.Equal(Color.red, room.roomLight.color);
        float[] seen = Enumerable.Range(0, 100).Select(i => { Play(0.02f); return room.roomLight.intensity; }).ToArray();
        Assert.Equal(new[] { room.low, room.high }, seen.Distinct().OrderBy(x => x));
        Assert.InRange(Enumerable.Range(1, 99).Count(i => seen[i] != seen[i - 1]), 3, 4);
        int raised = 0;
        room.RoomSolvedEvent.AddListener(() => raised++);
        room.SolveRoom();
        float steady = room.roomLight.intensity;
        Play(1);
        Assert.Equal(1, raised);
        Assert.Equal(steady, room.roomLight.intensity);
        Assert.Equal(Color.white, room.roomLight.color);
        Assert.Equal(Color.white, room.transform.GetChild(0).GetComponent<Renderer>().material.colors["Light_mat_color"]);
    }

    [Fact]
    public void TheButtonsPressedInTheRoomsOrderSolveIt()
    {
        PressButtons(Solution());
        Assert.True(Find<ButtonSequence>().room.IsSolved);
    }

    [Fact]
    public void AWrongOrderMakesTheButtonsPressableAgainAndFlashesThem()
    {
        PressButtons(Solution().Reverse().ToArray());
        Assert.False(Find<ButtonSequence>().room.IsSolved);
        Light[] lights = Object.FindObjectsOfType<Button>().Select(b => b.GetComponentInChildren<Light>()).ToArray();
        Assert.All(lights, light => Assert.True(light.enabled && light.intensity == 50));
        Play(0.6f);
        Assert.All(lights, light => Assert.True(!light.enabled && light.intensity == 0));
        PressButtons(Solution());
        Assert.True(Find<ButtonSequence>().room.IsSolved);
    }

    [Fact]
    public void AButtonLightsWhileThePlayerStandsAtItAndHoldsItsPressedColour()
    {
        Button button = Button(1);
        Light light = button.GetComponentInChildren<Light>();
        WalkTo(button);
        Assert.True(light.enabled);
        Play(0.3f, "Left");
        Assert.False(light.enabled);
        WalkTo(button);
        Press("Fire1");
        Play(0.3f, "Left");
        Assert.True(light.enabled);
        Assert.Equal(button.lightButton.pressedColor, light.color);
    }

    [Fact]
    public void PushingTheLeverToItsSideSolvesTheRoom()
    {
        Lever lever = Find<Lever>();
        Press("Fire1");
        Play(0.6f);
        Push(lever, true);
        Play(1.1f);
        Assert.True(lever.room.IsSolved);
        Assert.Equal(lever.solution == 0 ? 50 : -50, lever.shaft.eulerAngles.z, 3);
    }

    [Fact]
    public void TheWrongSideSwingsTheShaftLocksTheLeverThenSwingsItBack()
    {
        Lever lever = Find<Lever>();
        Push(lever, false);
        Play(1.1f);
        Assert.Equal(lever.solution == 0 ? -50 : 50, lever.shaft.eulerAngles.z, 3);
        Push(lever, true);
        Assert.False(lever.room.IsSolved);
        Play(1.5f);
        Assert.Equal(0, lever.shaft.eulerAngles.z, 3);
        Push(lever, true);
        Assert.True(lever.room.IsSolved);
    }

    [Fact]
    public void HoldingTheValveForItsTimeTurnsTheWheelAndSolvesTheRoom()
    {
        Valve valve = Find<Valve>();
        HoldValve(2);
        Assert.InRange(valve.valve.eulerAngles.z, 110, 130);
        Assert.False(valve.room.IsSolved);
        Play(3.1f, "Fire1");
        Assert.True(valve.room.IsSolved);
    }

    [Fact]
    public void LettingTheValveGoEarlyResetsItAndFreesThePlayer()
    {
        Valve valve = Find<Valve>();
        HoldValve(4);
        Play(0.02f);
        Assert.Equal(Vector3.zero, valve.valve.eulerAngles);
        Play(0.2f, "Right");
        Assert.NotEqual(valve.transform.position, player.transform.position);
        HoldValve(4);
        Assert.False(valve.room.IsSolved);
        Play(1.1f, "Fire1");
        Assert.True(valve.room.IsSolved);
    }

    [Fact]
    public void FiveToTenPullsTakeTheFuse()
    {
        Fuse fuse = Find<Fuse>();
        int pulls = TakeFuse();
        Assert.InRange(pulls, 5, 10);
        Assert.True(player.hasFuse && player.fuseMesh.activeSelf && !fuse.fuse.activeSelf);
        Assert.True(Sound("Sfx_Electric").isPlaying);
        Assert.True(fuse.room.IsSolved);
    }

    [Fact]
    public void ItemsRefuseAPlayerCarryingTheFuse()
    {
        TakeFuse();
        int buttonSounds = Sound("Sfx_Button").plays;
        foreach (ItemInteraction item in new ItemInteraction[] { Find<Valve>(), Find<Lever>(), Button(1) })
        {
            WalkTo(item);
            Press("Fire1");
            Assert.False(item.enabled);
        }
        Assert.Equal(buttonSounds, Sound("Sfx_Button").plays);
    }

    [Fact]
    public void TheFuseHolderTakesOnlyACarriedFuse()
    {
        FuseHolder holder = Find<FuseHolder>();
        WalkTo(holder);
        Press("Fire1");
        Assert.False(holder.placedFuseMesh.activeSelf || holder.room.IsSolved);
        TakeFuse();
        WalkTo(holder);
        Press("Fire1");
        Assert.True(holder.placedFuseMesh.activeSelf && holder.room.IsSolved);
        Assert.False(player.hasFuse || player.fuseMesh.activeSelf);
    }

    [Fact]
    public void ThePlayerMovesInteractsStaysFrozenInUseAndLeavesWithEscape()
    {
        Play(0.4f, "Left");
        Assert.Equal(-2, player.transform.position.x, 3);
        Valve valve = Find<Valve>();
        WalkTo(valve);
        Play(0.02f, "Fire1");
        Play(0.2f, "Fire1", "Right");
        Assert.True(valve.enabled);
        Assert.Equal(valve.transform.position, player.transform.position);
        Play(0.2f, "Fire1", "Right", "Escape");
        Assert.False(valve.enabled);
        Assert.True(player.transform.position.x > valve.transform.position.x + 0.5f);
    }

    [Fact]
    public void TheModelTurnsSmoothlyToFaceTheWayThePlayerWalks()
    {
        Transform model = player.transform.GetChild(0);
        Play(0.02f, "Right");
        Assert.InRange(model.eulerAngles.y, 1, 89);
        Play(1, "Right");
        Assert.Equal(90, model.eulerAngles.y, 0);
        Play(1, "Left");
        Assert.Equal(270, (model.eulerAngles.y + 360) % 360, 0);
    }

    [Fact]
    public void ATeleportPutsThePlayerAtItsDestinationFacingItsWayAndFreezesIt()
    {
        Teleport up = Find<Teleport>();
        for (int i = 0; i < 500 && player.transform.position.y == 0; i++) Play(0.02f, "Left");
        Vector3 destination = up.Destination.position;
        Assert.Equal(new Vector3(destination.x, destination.y + up.height, 0), player.transform.position);
        Assert.Equal(up.Destination.eulerAngles, player.transform.GetChild(0).eulerAngles);
        Play(up.duration - 0.04f, "Right");
        Assert.Equal(destination.x, player.transform.position.x);
        Play(0.1f, "Right");
        Assert.True(player.transform.position.x > destination.x);
    }

    [Fact]
    public void SoundsPlayAndStopByNameAndPlaySafeOnlyWhenSilent()
    {
        AudioSource lever = Sound("Sfx_Lever");
        int plays = lever.plays;
        SoundManager.instance.PlaySafe("Sfx_Lever");
        SoundManager.instance.PlaySafe("Sfx_Lever");
        Assert.True(lever.isPlaying);
        Assert.Equal(plays + 1, lever.plays);
        SoundManager.instance.Play("Sfx_Lever");
        Assert.Equal(plays + 2, lever.plays);
        SoundManager.instance.Stop("Sfx_Lever");
        Assert.False(lever.isPlaying);
    }

    [Fact]
    public void ArrangeRoomsPutsFiveDistinctRoomsOnTheGridAndNamesThemByTheirIndex()
    {
        Random.InitState(3);
        Transform[] rooms = Enumerable.Range(0, 6).Select(i => new GameObject("Room" + i).transform).ToArray();
        foreach (Transform room in rooms) room.position = new Vector3(9, 9, 9);
        RoomBuilder builder = new RoomBuilder(rooms);

        builder.ArrangeRooms();

        // cells [0,0], [0,2], [1,0], [1,1], [1,2] in the order they are filled; [0,1] stays empty
        Vector3[] cells = { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(-1, 1, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
        Assert.Equal(5, builder.selectedRoomIndexes.Distinct().Count());
        Assert.Equal(cells, builder.selectedRoomIndexes.Select(i => rooms[i].position));
        Assert.Single(rooms, room => room.position == new Vector3(9, 9, 9));
    }

    private static T Find<T>() => Object.FindObjectsOfType<T>()[0];

    private static void Play(float seconds, params string[] held) => MainScene.Play(seconds, held);

    // held for one frame, then let go for one
    private static void Press(params string[] held)
    {
        Play(0.02f, held);
        Play(0.02f);
    }

    private static AudioSource Sound(string name) => SoundManager.instance.GetComponents<AudioSource>().First(s => s.clip.name == name);

    private static string[] Layout() => Object.FindObjectsOfType<Room>().Select(r => r.transform.position.ToString()).ToArray();

    private static Button Button(int index) => Object.FindObjectsOfType<Button>().First(b => b.index == index);

    private static int[] Solution() =>
        (int[])typeof(ButtonSequence).GetField("sol", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<ButtonSequence>());

    // Walks to the item, by the teleport at the end of the floor when it stands on the other one.
    private void WalkTo(Component item)
    {
        for (int i = 0; i < 1000; i++)
        {
            Vector3 at = player.transform.position, goal = item.transform.position;
            if (at.y != goal.y) Play(0.02f, at.y == 0 ? "Left" : "Right");
            else if (System.Math.Abs(goal.x - at.x) > 0.05f) Play(0.02f, goal.x > at.x ? "Right" : "Left");
            else break;
        }
        Play(0.02f);
    }

    private int TakeFuse()
    {
        WalkTo(Find<Fuse>());
        Press("Fire1");
        int pulls = 0;
        for (; pulls < 11 && !player.hasFuse; pulls++) Press("Fire1");
        return pulls;
    }

    private void Push(Lever lever, bool toItsSide)
    {
        WalkTo(lever);
        Play(0.02f, "Fire1");
        Play(0.02f, "Fire1", (lever.solution == 0) == toItsSide ? "Right" : "Left");
        Play(0.02f);
    }

    // interacts with the valve, then holds Fire1 for the seconds given
    private void HoldValve(float seconds)
    {
        WalkTo(Find<Valve>());
        Play(0.02f, "Fire1");
        Play(seconds, "Fire1");
    }

    private void PressButtons(int[] order)
    {
        foreach (int index in order)
        {
            WalkTo(Button(index));
            Press("Fire1");
        }
    }
}
